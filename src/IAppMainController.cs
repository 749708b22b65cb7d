using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The inputs the main model hands to its inner models, and Idle: raised when the screen has
	/// no popup left open.
	/// </summary>
	public interface IAppMainController
	{
		ILoginInput Login { get; }

		IDataViewInput DoubleupInput { get; }

		IAssetSelectionInput AssetSelectionInput { get; }

		IGameSelectionInput GameSelectionInput { get; }

		IPositionDataInput PositionDataInput { get; }

		IDataViewInput RolloverViewInput { get; }

		IDataViewInput SellViewInput { get; }

		event Action Idle;
	}
}
