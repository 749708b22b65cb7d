/*
 * Turns LitJson payloads into typed objects by reflection. Parse and Fill walk the keys of a JSON
 * object, FindMember matches each key to a member, ToValue converts the value to that member's
 * type, and SetMember stores it. ToValue picks a converter by target type and recurses through
 * ToArray and Fill for arrays, lists and nested classes. A conversion that throws is logged and
 * becomes null, and SetMember skips nulls for plain value types, so a bad value leaves the member
 * as it was. The class holds no mutable state, only the read-only tables below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fills reply objects from JSON by name: each key of a JSON object sets the property (any setter
	/// visibility) or field of that name; unknown keys are ignored and absent keys leave the member
	/// untouched. An IJsonInnerParsable object receives the whole payload in its InnerData property.
	/// It creates only new objects, so it may run on a worker thread.
	/// </summary>
	public static class PlatformJsonParser
	{
		/// <summary>
		/// DeclaredOnly because FindMember walks the base classes itself, so each level is searched
		/// once; NonPublic lets private setters be found, while fields are still limited to public
		/// ones further down.
		/// </summary>
		private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

		/// <summary>
		/// Tried in this order by TryParseExact; texts matching none of these fall through to the
		/// looser TryParse.
		/// </summary>
		private static readonly string[] DateFormats = new string[] {
			"yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ss.fffZ",
			"yyyy-MM-dd HH:mm", "yyyy-MM-dd"
		};

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Parses the text and fills the target with it. Throws on text that is not JSON.
		/// </summary>
		public static void Parse(string json, object target)
		{
			// Unlike ToValue, nothing here catches the exception from malformed text, so it
			// reaches the caller.
			Fill(target, JsonMapper.ToObject(json));
		}

		/// <summary>
		/// Fills the target from an already parsed payload.
		/// </summary>
		public static void Fill(object target, JsonData data)
		{
			if (target == null || data == null)
				return;
			Type type = target.GetType();
			// InnerData gets the whole payload before any key is applied, whether the payload is
			// an object, an array or a scalar.
			if (target is IJsonInnerParsable)
			{
				MemberInfo inner = FindMember(type, "InnerData");
				if (inner != null)
				{
					SetMember(target, inner, ToValue(data, MemberType(inner)));
				}
			}
			// For a non-object payload, the InnerData step above is the only thing filled.
			if (!data.IsObject)
				return;
			foreach (string key in data.Keys)
			{
				MemberInfo member = FindMember(type, key);
				if (member == null)
					continue;
				JsonData value = data[key];
				// A JSON null clears reference and nullable members; SetMember ignores it for
				// plain value types.
				if (value == null)
				{
					SetMember(target, member, null);
					continue;
				}
				SetMember(target, member, ToValue(value, MemberType(member)));
			}
		}

		/// <summary>
		/// Creates an object of the given type from the payload.
		/// </summary>
		public static T ToObject<T>(JsonData data)
		{
			object value = ToValue(data, typeof(T));
			if (value == null)
				return default(T);
			return (T)value;
		}

		/// <summary>
		/// Converts one JSON value to the given type; null when it cannot be converted.
		/// </summary>
		public static object ToValue(JsonData data, Type type)
		{
			if (data == null)
				return null;
			// A JsonData member receives the raw payload, unconverted.
			if (type == typeof(JsonData))
				return data;
			// An int? member is converted as int; the boxed int is stored into the nullable as is.
			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
				type = underlying;
			// Parse errors, unknown enum names and overflow from ChangeType all land in the catch.
			// For example, "abc" for an int member makes double.Parse throw, ToValue returns null,
			// and the member keeps its value.
			try
			{
				if (type == typeof(string))
					return ToText(data);
				if (type == typeof(object))
					return ToScalar(data);
				if (type == typeof(bool))
					return ToBool(data);
				if (type == typeof(DateTime))
					return ToDateTime(data);
				if (type.IsEnum)
					return ToEnum(data, type);
				if (type == typeof(int) || type == typeof(long) || type == typeof(decimal) || type == typeof(double)
				    || type == typeof(float) || type == typeof(short) || type == typeof(byte))
					return ToNumber(data, type);
				if (type.IsArray)
					return ToArray(data, type.GetElementType());
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					Array items = ToArray(data, type.GetGenericArguments()[0]);
					if (items == null)
						return null;
					IList list = (IList)Activator.CreateInstance(type);
					foreach (object item in items)
						list.Add(item);
					return list;
				}
				// A class is built from an object payload, or from any payload when it takes
				// InnerData; the true argument allows non-public constructors.
				if (type.IsClass && data.IsObject || type.IsClass && typeof(IJsonInnerParsable).IsAssignableFrom(type))
				{
					object result = Activator.CreateInstance(type, true);
					Fill(result, data);
					return result;
				}
			}
			catch (Exception e)
			{
				GameLogger.ErrorLog("json value for " + type.Name + ": " + e.Message);
			}
			return null;
		}

		private static string ToText(JsonData data)
		{
			if (data.IsString)
				return (string)data;
			if (data.IsObject || data.IsArray)
				return data.ToJson();
			// Numbers and booleans are written with the invariant culture, so true becomes "True".
			return Convert.ToString(ToScalar(data), CultureInfo.InvariantCulture);
		}

		private static object ToScalar(JsonData data)
		{
			if (data.IsString)
				return (string)data;
			if (data.IsInt)
				return (int)data;
			if (data.IsLong)
				return (long)data;
			if (data.IsDouble)
				return (double)data;
			if (data.IsBoolean)
				return (bool)data;
			return data;
		}

		private static object ToBool(JsonData data)
		{
			if (data.IsBoolean)
				return (bool)data;
			// Any non-zero number is true. Strings accept "1", "0", or true/false in any case, and
			// anything else gives null.
			if (data.IsInt)
				return (int)data != 0;
			if (data.IsLong)
				return (long)data != 0;
			if (data.IsString)
			{
				string text = ((string)data).Trim();
				if (text == "1")
					return true;
				if (text == "0")
					return false;
				bool result;
				if (bool.TryParse(text, out result))
					return result;
			}
			return null;
		}

		private static object ToNumber(JsonData data, Type type)
		{
			if (data.IsString)
			{
				string text = ((string)data).Trim();
				if (text.Length == 0)
					return null;
				// Decimal is parsed directly so it keeps digits that a pass through double would
				// round away.
				if (type == typeof(decimal))
					return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
				double d = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
				// ChangeType rounds to the nearest integer with ties to even, so "3.7" gives 4 and
				// "2.5" gives 2; values out of range throw OverflowException and end up as null.
				return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
			}
			if (data.IsInt)
				return Convert.ChangeType((int)data, type, CultureInfo.InvariantCulture);
			if (data.IsLong)
				return Convert.ChangeType((long)data, type, CultureInfo.InvariantCulture);
			if (data.IsDouble)
			{
				// A double outside decimal's range throws here, and the catch in ToValue turns
				// that into null.
				if (type == typeof(decimal))
					return (decimal)(double)data;
				return Convert.ChangeType((double)data, type, CultureInfo.InvariantCulture);
			}
			if (data.IsBoolean)
				return Convert.ChangeType((bool)data ? 1 : 0, type, CultureInfo.InvariantCulture);
			return null;
		}

		/// <summary>
		/// Strings are UTC date texts (or Unix seconds written as digits); numbers are Unix seconds.
		/// </summary>
		private static object ToDateTime(JsonData data)
		{
			if (data.IsString)
			{
				string text = ((string)data).Trim();
				long seconds;
				// Digit-only strings count as Unix seconds before any date format is tried: "60"
				// gives Epoch plus one minute.
				if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds))
					return Epoch.AddSeconds(seconds);
				DateTime result;
				// AssumeUniversal reads a text without a zone as UTC, AdjustToUniversal converts
				// one with an offset, and SpecifyKind marks the result as UTC.
				if (DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture,
				                           DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result))
					return DateTime.SpecifyKind(result, DateTimeKind.Utc);
				if (DateTime.TryParse(text, CultureInfo.InvariantCulture,
				                      DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out result))
					return DateTime.SpecifyKind(result, DateTimeKind.Utc);
				return null;
			}
			if (data.IsInt)
				return Epoch.AddSeconds((int)data);
			if (data.IsLong)
				return Epoch.AddSeconds((long)data);
			if (data.IsDouble)
				return Epoch.AddSeconds((double)data);
			return null;
		}

		private static object ToEnum(JsonData data, Type type)
		{
			if (data.IsString)
			{
				string text = (string)data;
				int number;
				// A numeric string is taken as is, even when no enum member has that value. Names
				// match in any case, and an unknown name throws and becomes null in ToValue.
				if (int.TryParse(text, out number))
					return Enum.ToObject(type, number);
				return Enum.Parse(type, text, true);
			}
			if (data.IsInt)
				return Enum.ToObject(type, (int)data);
			if (data.IsLong)
				return Enum.ToObject(type, (long)data);
			return null;
		}

		private static Array ToArray(JsonData data, Type elementType)
		{
			if (!data.IsArray)
				return null;
			// The result has as many elements as the JSON array, each converted on its own; a
			// non-array payload gives null, and so does a List member.
			Array result = Array.CreateInstance(elementType, data.Count);
			for (int i = 0; i < data.Count; i++)
			{
				result.SetValue(ToValue(data[i], elementType), i);
			}
			return result;
		}

		/// <summary>
		/// Exact name first, then the same name in any letter case. Walks the base classes so that a
		/// private setter declared on a base class is found too.
		/// </summary>
		private static MemberInfo FindMember(Type type, string name)
		{
			// The exact-case pass runs first, so when both "Id" and "id" exist, the exact name
			// wins.
			MemberInfo found = FindMember(type, name, StringComparison.Ordinal);
			if (found == null)
				found = FindMember(type, name, StringComparison.OrdinalIgnoreCase);
			return found;
		}

		private static MemberInfo FindMember(Type type, string name, StringComparison comparison)
		{
			// The walk goes from the derived class toward the base, checking properties before
			// fields at each level; the first match ends it.
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (PropertyInfo property in t.GetProperties(MemberFlags))
				{
					// A property qualifies only with a setter of any visibility and no index
					// parameters.
					if (string.Equals(property.Name, name, comparison) && property.GetSetMethod(true) != null
					    && property.GetIndexParameters().Length == 0)
						return property;
				}
				foreach (FieldInfo field in t.GetFields(MemberFlags))
				{
					if (field.IsPublic && !field.IsInitOnly && string.Equals(field.Name, name, comparison))
						return field;
				}
			}
			return null;
		}

		private static Type MemberType(MemberInfo member)
		{
			PropertyInfo property = member as PropertyInfo;
			if (property != null)
				return property.PropertyType;
			return ((FieldInfo)member).FieldType;
		}

		private static void SetMember(object target, MemberInfo member, object value)
		{
			Type type = MemberType(member);
			// Skipping the null here keeps a failed conversion from resetting a non-nullable
			// member or throwing.
			if (value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
				return;
			PropertyInfo property = member as PropertyInfo;
			if (property != null)
			{
				// GetSetMethod(true) also returns a private setter, which the plain property
				// setter API would not reach.
				property.GetSetMethod(true).Invoke(target, new object[] { value });
				return;
			}
			((FieldInfo)member).SetValue(target, value);
		}
	}
}
