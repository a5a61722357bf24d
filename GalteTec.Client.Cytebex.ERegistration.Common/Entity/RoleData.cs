namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A row of the Role lookup table. Named RoleData so that it does not clash with the enum
    /// Enumeration.Role, whose names equal the RoleShortcode values.
    /// </summary>
    public class RoleData : EntityBase
    {
        //Table fields 
        public string RoleId { get; set; }
        public string RoleShortcode { get; set; }
        public string RoleDescription { get; set; }

        public RoleData()
        {

        }
    }
}
