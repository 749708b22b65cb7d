/*
 * Holds a tri-state login flag, where null means no value has been set.
 */
namespace AssemblyCSharp
{
	public class AppPlatformApi
	{
		public AppPlatformApi()
		{
		}

        public bool? IsLoggedIn
        {
            get;
            private set;
        }
    }
}
