using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// A note from the patient's CRM history; CreatedDate is display text, CreateDateNotFormatted the
    /// date itself for sorting.
    /// </summary>
    public class HistoricalNotes : EntityBase
    {
        public string Notes { get; set; }
        public string CreateByUser { get; set; }
        public string CreatedDate { get; set; }
        public DateTime CreateDateNotFormatted { get; set; }

        public HistoricalNotes()
        {

        }
    }
}
