namespace AssemblyCSharp
{
	/// <summary>
	/// A form sent before login with the captcha typed for the session's captcha image.
	/// </summary>
	public interface ICaptchaValidateEnabled : IFormRequest
	{
		string Captcha { get; }
	}
}
