using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Entity class that provides a set of common auditing properties.
    /// </summary>
    [Serializable]
    public abstract class EntityBase
    {
        /// <summary>
        /// Gets/sets the DateCreated value.
        /// </summary>
        public DateTime DateCreated { get; set; }
        
        /// <summary>
        /// Gets/sets the DateModified value.
        /// </summary>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Gets or sets the CreatedBy refernece.
        /// </summary>
        public String CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the CreatedBy first name.
        /// </summary>
        public String CreatedByFirstName { get; set; }

        /// <summary>
        /// Gets or sets the CreatedBy last name.
        /// </summary>
        public String CreatedByLastName { get; set; }

        /// <summary>
        /// Gets the CreatedBy name.
        /// </summary>
        public String CreatedByName {
            // Same joining rule as ModifiedByName: a single space between the names, and a null
            // name part becomes empty.
            get
            {
                // Char concatenation inserts one space, so the result is never null. Both names
                // null gives " ".
                return this.CreatedByFirstName + ' ' + this.CreatedByLastName;
            }
        }

        /// <summary>
        /// Gets or sets the ModifiedBy reference.
        /// </summary>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Gets the ModifiedBy name.
        /// </summary>
        public String ModifiedByName
        {
            get
            {
                // Used by ModifiedDetails, which prefixes DateModified as "dd/MM/yyyy HH:mm" in
                // 24-hour time plus a space. An unset DateModified is DateTime's default minimum
                // value and is still formatted. CreatedDetails does the same with DateCreated and
                // CreatedByName.
                return this.ModifiedByFirstName + ' ' + this.ModifiedByLastName;
            }
        }
        
        /// <summary>
        /// Gets or sets the ModifiedBy first name.
        /// </summary>
        public String ModifiedByFirstName { get; set; }

        /// <summary>
        /// Gets or sets the ModifiedBy last name.
        /// </summary>
        public String ModifiedByLastName { get; set; }
                
        /// <summary>
        /// Gets/sets the IsActive value.
        /// </summary>
        public Boolean IsActive { get; set; }

        public Boolean IsTrustHCPHasViewAccess { get; set; }

        /// <summary>
        /// Gets the CreatedDetails value
        /// </summary>
        public String CreatedDetails { get { return this.DateCreated.ToString("dd/MM/yyyy HH:mm") + ' ' + this.CreatedByName; } }

        /// <summary>
        /// Gets the ModifiedDetails value
        /// </summary>
        public String ModifiedDetails { get { return this.DateModified.ToString("dd/MM/yyyy HH:mm") + ' ' + this.ModifiedByName; } }
    }    
}
