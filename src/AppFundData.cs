/*
 * Holds a fund or card entry with a nullable id and a name. IsValid needs both, so an instance
 * made with the parameterless constructor is invalid until both are filled.
 */
namespace AssemblyCSharp
{
    public class AppFundData : INameString, IJsonParsable
    {
        public AppFundData()
        {
        }

        public AppFundData(int _fundId, string _name)
        {
            fundId = _fundId;
            Name = _name;
        }

        public bool IsValid()
        {
            if (!fundId.HasValue)
            {
                return false;
            }
            if (Name == null)
            {
                return false;
            }
            return true;
        }

        public int? fundId
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Supplies the name for INameString.
        /// </summary>
        public string GetName()
        {
            return Name;
        }
    }
}
