/*
 * An empty interface that declares and inherits no members.
 */
namespace AssemblyCSharp
{
	public interface IOptionInput
	{
	}
}
