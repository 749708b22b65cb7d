/*
 * Base for caption dialogs that hold a notification layout above an approve/cancel button row;
 * subclasses supply the click handlers. OpenModal and Open record the modal flag, set whether an
 * outside click dismisses the dialog, and show or hide the caption close button before popping the
 * dialog.
 */
namespace AssemblyCSharp
{
	using UnityEngine;
	
	public abstract class GUISimpleDialogBase : GUICaptionDialog, IModalView
	{
		public AppNotificationLayout mLayout
		{
			get;
			private set;
		}

		public GUIDialogButtonLayout mButtons
		{
			get;
			private set;
		}

		private bool mIsModal;
		
		public GUISimpleDialogBase (PrivotiaApplicationBase app,string name, string captionTerm) : base (app,name,captionTerm)
		{
		}

		protected override void AddChildren ()
		{
			base.AddChildren ();
			ListPanel.AddChild(mLayout = new AppNotificationLayout(Game,string.Empty));
			ListPanel.AddChild(mButtons = new GUIDialogButtonLayout(Game,string.Empty));
			mButtons.ApproveButton.OnClick += ApproveClick;
			mButtons.CancelButton.OnClick += CancelClick;
			// Close is virtual, so the caption close button reaches a subclass override such as
			// GUIUpdateDialog.Close.
			Caption.CloseButton.OnClick += Close;
		}

		protected abstract void ApproveClick();

		protected abstract void CancelClick();

		public void SetAproveTerm(string term)
		{
			mButtons.ApproveButton.SetTextResources(Game.Resources.SimpleDialogBaseFont,TextAnchor.MiddleCenter,term);
		}

		public void SetCancelTerm(string term)
		{
			mButtons.CancelButton.SetTextResources(Game.Resources.SimpleDialogBaseFont,TextAnchor.MiddleCenter,term);
		}

		public bool IsModal
		{
			get 
			{
				return mIsModal;
			}
		}

		public virtual void OpenModal(string param)
		{
			// Modal opening removes the outside-click and close-button exits, so only the buttons
			// wired by the subclass dismiss it.
			mIsModal = true;
			ExitOnOutsideClick = false;
			Caption.CloseButton.Visible = false;
			this.Pop();
		}

		public virtual void Open()
		{
			mIsModal = false;
			ExitOnOutsideClick = true;
			Caption.CloseButton.Visible = true;
			this.Pop();
		}

		public virtual void Close()
		{
			this.PopBack();
		}
		
		public virtual void Initialize ()
		{
			
		}
	}
}
