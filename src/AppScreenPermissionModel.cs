namespace AssemblyCSharp
{
	/// <summary>
	/// The main model's screen-permission model. The screen itself enables and disables the pages
	/// that need a user (GameMainScreen.LoggedIn/LoggedOut), so this model only joins the main
	/// model's inner models.
	/// </summary>
	public class AppScreenPermissionModel : AppInnerModelBase
	{
		public AppScreenPermissionModel(AppMainModel mainModel) : base(mainModel)
		{
		}
	}
}
