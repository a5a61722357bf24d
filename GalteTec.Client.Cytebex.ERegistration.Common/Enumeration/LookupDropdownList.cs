/*
 * Twenty-five lookup lists valued 0 to 24 in declaration order, so ADDRESSTYPE is 0 and LOCATION
 * is 24.
 */
namespace GalteTec.Client.Cytebex.ERegistration.Common.Enumeration
{
    public enum LookupDropdownList
    {
        ADDRESSTYPE,
        JOBTITLE,
        NURSEFORMTYPE,
        DELIVERYSCHEDULE,
        ANA,
        CARERTYPE,
        CONTRACT,
        GP,
        HOSPITAL,
        INVOICEADDRESS,
        LANGUAGE,
        PRODUCT,
        SALUTATION,
        SOLDTO,
        TRUST,
        REFERHEALTHBOARD,
        CLINICALTEAM,
        /// <summary>
        /// Inserting or reordering members above here shifts the value of every member after them.
        /// </summary>
        PATIENTAREA,
        TUBETYPE,
        FEEDADMINISTRATION,
        REASONFORSTOPPING,
        DIAGNOSISCATEGORY,
        ACBSINDICATOR,
        OUTCOMESTATUS,
        LOCATION
    }
}
