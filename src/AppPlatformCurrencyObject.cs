namespace AssemblyCSharp
{
	/// <summary>
	/// A currency of the init reply: Key is the code sent with a new account, Value the shown name.
	/// </summary>
	public class AppPlatformCurrencyObject : INameString, IJsonParsable
	{
		public AppPlatformCurrencyObject()
		{
		}

		public string Key
		{
			get; private set;
		}

		public string Value
		{
			get; private set;
		}

		/// <summary>
		/// The shown name, or the code when the reply gave no name.
		/// </summary>
		public string GetName()
		{
			if (string.IsNullOrEmpty(Value))
			{
				return Key;
			}
			return Value;
		}
	}
}
