using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A game that can double an open position at the current rate.
	/// </summary>
	public interface IDoubleup
	{
		bool CanDoubleUp(AppPlatformPositionBase position, decimal currentRate);

		void DoubleUp(AppDoubleUpRequest request, Action<AppDoubleUpRequest> callback);
	}
}
