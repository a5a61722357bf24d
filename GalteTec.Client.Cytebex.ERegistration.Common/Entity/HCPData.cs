/*
 * Holds an HCP record's identifier, name, location and title, all as strings, on top of
 * EntityBase.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class HCPData : EntityBase
    {
        #region Properties
        public string HCPId { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public string Title { get; set; }
        #endregion
    }
}
