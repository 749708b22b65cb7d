using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// Settings of the init reply that views read as raw JSON: the card types (an object of type id
	/// to shown name) and the sixty-second expiries (an array of seconds as strings).
	/// </summary>
	public class AppPlatformSettings : IJsonParsable
	{
		public AppPlatformSettings()
		{
		}

		public JsonData creditCards
		{
			get; private set;
		}

		public JsonData sixtySecondsExpiryTime
		{
			get; private set;
		}
	}
}
