using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Raised with the entered credentials when the user asks to log in.
	/// </summary>
	public interface ILoginInput
	{
		event Action<Dictionary<string, string>> Login;
	}
}
