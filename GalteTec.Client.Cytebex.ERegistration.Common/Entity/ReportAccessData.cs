/*
 * A report row about access to a patient record: who accessed which patient, how often and when,
 * plus a display form of the patient's number.
 */
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    public class ReportAccessData
    {
        public string TrustId { get; set; }
        public string PatientId { get; set; }
        public string PatientHospitalNumber { get; set; }
        private string patientHospitalNumberFormatted;
        /// <summary>
        /// The getter computes once and caches the result. When IsNewNhsNumberSupported is true,
        /// the number is parsed as a long and grouped 3-3-4, so "1234567890" reads "123 456 7890".
        /// A value that will not parse is caught, and the raw PatientHospitalNumber is used
        /// instead.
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
        /// Name joins the two parts with a space even when one of them is null, leaving a leading
        /// or trailing space.
        /// </summary>
        public String Name { get { return FirstName + " " + LastName; } }

        public string AccessFirstName { get; set; }
        public string AccessLastName { get; set; }

        public int AccessCounter { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
