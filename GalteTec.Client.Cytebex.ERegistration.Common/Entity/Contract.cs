/*
 * Plain property holder for a contract: an id, a name and a CrmReference string, with no logic of
 * its own.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class Contract : EntityBase
    {
        #region Properties

        public string ContractId { get; set; }

        public string ContractName { get; set; }

        public string CrmReference { get; set; }

        #endregion Properties
    }
}
