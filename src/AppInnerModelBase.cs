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

		/// <summary>
		/// Closes a dialog on the outcome of the operation it sent: the errors (the network error
		/// when they are blank) for 2 seconds, or the success notice for half a second.
		/// </summary>
		protected void CloseWithOutcome<T>(IDataView<T> view, string errors)
		{
			if (errors != null)
			{
				view.MessageAndClose(errors.Trim().Length > 0 ? errors : MainModel.NativeTerms.errorNetworkError, 2f);
			}
			else
			{
				view.MessageAndClose(MainModel.NativeTerms.successfulOperation, 0.5f);
			}
		}
	}
}
