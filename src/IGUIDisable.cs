namespace AssemblyCSharp
{
	/// <summary>
	/// A control that can be disabled: it then raises no click.
	/// </summary>
	public interface IGUIDisable
	{
		void SetEnabled(bool enabled);
	}
}
