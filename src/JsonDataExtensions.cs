using System.Collections.Generic;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// Dictionary access to a LitJson object, which LitJson 0.19.0 only offers through its
	/// non-generic IDictionary and its Keys.
	/// </summary>
	public static class JsonDataExtensions
	{
		/// <summary>
		/// The members of a JSON object by name, in their order. A null, or a value that is not an
		/// object, gives an empty dictionary.
		/// </summary>
		public static IDictionary<string, JsonData> AsDictionary(this JsonData data)
		{
			Dictionary<string, JsonData> result = new Dictionary<string, JsonData>();
			if (data == null || !data.IsObject)
			{
				return result;
			}
			foreach (string key in data.Keys)
			{
				result[key] = data[key];
			}
			return result;
		}
	}
}
