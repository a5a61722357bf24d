/*
 * A report row counting amendments for a patient in a given Year and Month, with the submitter's
 * name, delivery option text and a Total.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ReportAmendmentData
    {
        public string TrustId { get; set; }
        public string PatientId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public string PatientHospitalNumber { get; set; }
        private string patientHospitalNumberFormatted;
        /// <summary>
        /// The getter caches its first non-empty result in patientHospitalNumberFormatted, so later
        /// edits to PatientHospitalNumber or IsNewNhsNumberSupported are ignored until the setter
        /// stores null or an empty string. Grouping runs only when the flag is true, and a failed
        /// parse leaves the raw number in place.
        /// </summary>
        public String PatientHospitalNumberFormatted
        {
            get
            {
                if (String.IsNullOrEmpty(patientHospitalNumberFormatted))
                {
                    if (IsNewNhsNumberSupported)
                    {
                        try
                        {
                            patientHospitalNumberFormatted = long.Parse(PatientHospitalNumber).ToString("### ### ####");
                        }
                        catch (Exception error)
                        {
                        }
                    }

                    if (String.IsNullOrEmpty(patientHospitalNumberFormatted))
                    {
                        patientHospitalNumberFormatted = PatientHospitalNumber;
                    }
                }
                return patientHospitalNumberFormatted;
            }
            set { patientHospitalNumberFormatted = value; }
        }
        public bool IsNewNhsNumberSupported { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Name is rebuilt on each read from FirstName and LastName joined by one space; a null
        /// part becomes empty, so setting only LastName gives a leading space.
        /// </summary>
        public String Name { get { return FirstName + " " + LastName; } }
        public string DeliveryOptionDescription { get; set; }

        public string SubmittedFirstName { get; set; }
        public string SubmittedLastName { get; set; }

        public int Total { get; set; }
    }
}
