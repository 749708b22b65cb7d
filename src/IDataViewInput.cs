using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The user's answer to a data view: approve or cancel.
	/// </summary>
	public interface IDataViewInput : IMVCItem
	{
		event Action Approve;

		event Action Cancel;
	}
}
