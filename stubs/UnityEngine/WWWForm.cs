// Stand-in for UnityEngine.WWWForm: form fields posted as application/x-www-form-urlencoded.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		internal IList<KeyValuePair<string, string>> Fields
		{
			get { return mFields; }
		}

		public byte[] data
		{
			get
			{
				using (var content = new System.Net.Http.FormUrlEncodedContent(mFields))
				{
					return content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
			}
		}
	}
}
