// Stand-in for UnityEngine.WWWForm: form fields posted as application/x-www-form-urlencoded.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}
	}
}
