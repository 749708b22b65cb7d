using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Keeps the desk's position panel in step with the customer's positions: it refreshes the
	/// panel whenever the connection reloads them and when a taken position is finally approved.
	/// </summary>
	public class AppPositionDataModel : AppInnerModelBase
	{
		private IPositionDataView mView;
		private IPositionDataInput mInput;

		public AppPositionDataModel(AppMainModel mainModel, IPositionDataView view, IPositionDataInput input) : base(mainModel)
		{
			this.mView = view;
			this.mInput = input;
		}

		public override void InnerInitialize()
		{
			MainModel.Connection.OnPositionDataRefresh += (sender, e) => Refresh();
			MainModel.TakePositionModel.OnPositionFinallyApproved += (sender, e) => Refresh();
		}

		private void Refresh()
		{
			GUIContainerPositionInfo panel = mView as GUIContainerPositionInfo;
			if (panel != null)
			{
				panel.PositionDataRefresh();
			}
		}
	}
}
