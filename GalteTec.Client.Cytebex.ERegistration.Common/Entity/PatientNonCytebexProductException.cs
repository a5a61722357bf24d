using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// Links a patient's non-Cytebex product to the Cytebex product it relates to, with a message
    /// to show.
    /// </summary>
    [Serializable]
    public class PatientNonCytebexProductException : EntityBase
    {
        #region properties

        public string PatientId { get; set; }

        public string NonCytebexProductId { get; set; }

        public string CytebexProductId { get; set; }

        public string ExceptionMessage { get; set; }

        #endregion properties
    }
}
