/*
 * Holds one nurse form for a patient, with its type, priority, file format, visit details and
 * acknowledgement state. It also holds fields set from related data, such as who acknowledged it
 * and nurse manager e-mail addresses. Three read-only properties compute text on each read: the
 * patient name, the acknowledgement date text and the visit type description.
 */
using System;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class NurseForm : EntityBase
    {
        //Table fields 
        public string NurseFormId { get; set; }
        public string NurseFormAutoNumber { get; set; }
        public string NurseFormUniqueReference { get; set; }
        public string PatientId { get; set; }
        public string PatientTrustId { get; set; }
        public string PatientAutoNumber { get; set; }
        public string PatientFirstName { get; set; }
        public string PatientLastName { get; set; }
        public string PatientName { get { return PatientFirstName + " " + PatientLastName; } }
        public string PatientHospitalNumber { get; set; }
        /// <summary>
        /// PatientDateOfBirth, VisitDate and DateScanned are non-nullable, so an unset value reads
        /// as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime PatientDateOfBirth { get; set; }
        public string NurseFormTypeId { get; set; }
        public string NurseFormTypeDescription { get; set; }
        public string NurseFormPriorityTypeId { get; set; }
        public string NurseFormPriorityTypeDescription { get; set; }
        public string FileFormatId { get; set; }
        public string FileFormatShortcode { get; set; }
        public bool IsTroubleshoot { get; set; }
        public bool IsOutOfHours { get; set; }
        public bool IsAcknowledged { get; set; }
        public DateTime? DateAcknowledged { get; set; }
        /// <summary>
        /// Returns "" when no acknowledgement date is set. Otherwise it returns
        /// DateTime.ToString(), which formats using the current thread culture.
        /// </summary>
        public string DateAcknowledgedText { get { if (!DateAcknowledged.HasValue) return ""; return DateAcknowledged.Value.ToString(); } }

        public DateTime VisitDate { get; set; }
        public DateTime? ReferralDate { get; set; }

        //value fields
        public string LocalANAId { get; set; }

        public string AcknowledgedBy { get; set; }
        public string AcknowledgedByFirstName { get; set; }
        public string AcknowledgedByLastName { get; set; }
        /// <summary>
        /// A single string rather than a list, so any separation between several addresses is up to
        /// whoever sets it.
        /// </summary>
        public string EmailAddressesOfNurseManagers { get; set; }
        public string VisitType { get; set; }
        public string VisitTypeDescription { get {
                // Maps the one-letter code case-sensitively: "P" gives "Phone" and "V" gives
                // "Visit". Anything else, including null or lower-case "p", falls through to "".
                if (VisitType == "P")
                    return "Phone";
                else if (VisitType == "V")
                    return "Visit";

                return "";
            } }
        public DateTime DateScanned { get; set; }

        public NurseForm()
        {

        }
    }
}
