namespace AssemblyCSharp
{
	/// <summary>
	/// Button that shows one of two images, the checked one or the default one.
	/// </summary>
	public class GUIRadioButton : GUIButton
	{
		private string mDefaultDrawable;
		private string mCheckedDrawable;
		private bool mChecked;
		
		/// <summary>
		/// Stores both images and the id used by GUIGenderSelectLayout as a list index.
		/// </summary>
		public GUIRadioButton(PrivotiaApplicationBase app, string name, string defaultDrawable, string checkedDrawable, bool check, int id)
			: base(app, name, defaultDrawable)
		{
			mDefaultDrawable = defaultDrawable;
			mCheckedDrawable = checkedDrawable;
			Id = id;
		}
		
		public int Id { private set; get;}
		
		public void SetCheck(bool check)
		{
			mChecked = check;
			// Switches the image along with the stored state, so what is shown matches IsChecked.
			DrawableName = check ? mCheckedDrawable : mDefaultDrawable;
		}

		public bool IsChecked()
		{
			return mChecked;
		}
	}
}
