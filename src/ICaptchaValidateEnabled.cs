namespace AssemblyCSharp
{
	public interface ICaptchaValidateEnabled
	{
	}
}
