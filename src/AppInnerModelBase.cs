namespace AssemblyCSharp
{
	/// <summary>
	/// A model owned by the main model. It registers itself with the main model when built, and
	/// the main model runs its InnerInitialize once, after all models exist.
	/// </summary>
	public abstract class AppInnerModelBase
	{
		protected AppInnerModelBase(AppMainModel mainModel)
		{
			this.MainModel = mainModel;
			if (mainModel != null)
			{
				mainModel.AddInnerModel(this);
			}
		}

		public AppMainModel MainModel
		{
			get;
			private set;
		}

		/// <summary>
		/// Subscribes to the connection and the other models; runs once, after every model is
		/// built.
		/// </summary>
		public virtual void InnerInitialize()
		{
		}
	}
}
