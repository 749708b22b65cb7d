namespace AssemblyCSharp
{
	/// <summary>
	/// A general message: type selects the look, term is the text's term key.
	/// </summary>
	public interface INotificationView : IViewBase
	{
		void Set(string type, string term);
	}
}
