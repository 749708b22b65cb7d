namespace AssemblyCSharp
{
	/// <summary>
	/// A panel holding an input and the validator that checks it; forms collect the validators
	/// (InputValidator) to check or show every input at once.
	/// </summary>
	public class GUIValidationInput : GUILayoutPanel
	{
		public GUIValidationInput(PrivotiaApplicationBase app, string name, string layoutName) : base(app, name, layoutName)
		{
		}

		public IInputValidator InputValidator { get; private set; }

		public void SetInputValidator(IInputValidator validator)
		{
			InputValidator = validator;
		}
	}
}
