/*
 * Reads patient registration details from the database through two stored procedures and maps each
 * result row into client entities. PatientEregSpecificDataGet fills a single Patient with
 * registration, discharge, submission, lookup and CP fields, while PatientViewTransferGet builds a
 * list of PatientTransfer records for a clinician. Both methods take the same steps: get the
 * default Enterprise Library database, build a stored procedure command, apply the shared command
 * timeout when it is non-zero, add only the non-empty input parameters, then read rows and copy
 * columns into properties. Names and contact details are passed through the DecryptUserData,
 * DecryptPatientData or DecryptPatientClinicalMasterData routines before being stored.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {       
        /// <summary>
        /// Runs PatientgetEregSpecificData for one patient and returns one Patient filled from the
        /// result. The entity is created before reading, so when no row comes back the caller gets
        /// a Patient with default property values rather than null. If several rows come back,
        /// every row writes into the same object. Unguarded columns end up with the last row's
        /// values, but a guarded column that is NULL in the last row keeps what an earlier row set.
        /// For example, if row one has HEFStopDate set and row two has it NULL, the result holds
        /// row one's date beside row two's other values.
        /// </summary>
        public static Common.Entity.Patient PatientEregSpecificDataGet(string patientId, string trustId, bool isHCPDeleted)
        {
            // CreateDatabase with no name returns the default database configured for Enterprise
            // Library, and a new instance is made on each call.
            Database em = DatabaseFactory.CreateDatabase();
            DbCommand em1 = null;

            // The command is only built here. Nothing is sent to the database until ExecuteReader
            // runs, after the timeout and parameters have been set.
            em1 = em.GetStoredProcCommand("PatientgetEregSpecificData");
            int cmdTimeOut = Common.Helper.UtilityHelper.SetCommandTimeout;
            // A timeout of zero is treated as not configured, so the command keeps the provider's
            // default. Any other value, such as 120, replaces it and is counted in seconds.
            if (cmdTimeOut != 0)
            {
                em1.CommandTimeout = cmdTimeOut;
            }

            // A null or empty id is not sent at all, rather than being sent as NULL or as an empty
            // string, so the procedure receives no argument for it.
            if (!string.IsNullOrEmpty(patientId))
            {
                em.AddInParameter(em1, "@PatientId", DbType.String, patientId);
            }
            if (!string.IsNullOrEmpty(trustId))
            {
                em.AddInParameter(em1, "@TrustId", DbType.String, trustId);
            }

            Common.Entity.Patient getpatienteregdata = new Common.Entity.Patient();

            // The using block disposes the reader when the loop finishes, and also when a cast
            // inside the loop throws.
            using (IDataReader reader = em.ExecuteReader(em1))
                while (reader.Read())
                {
                    // Unguarded string columns use ToString, which turns DBNull.Value into an
                    // empty string. A NULL in these columns therefore gives "" rather than null.
                    getpatienteregdata.PatientId = reader["PatientId"].ToString();
                    getpatienteregdata.PatientAutoNumber = reader["PatientAutoNumber"].ToString();

                    // A guarded column is assigned only when a value is present. On NULL the
                    // property keeps its current value, so the direct unboxing cast is never tried
                    // on DBNull. The cast still needs the column's runtime type to match exactly,
                    // for example a bit column for Boolean.
                    if (reader["DischargeIsRequestedPrescriptionFromGP"] != null && reader["DischargeIsRequestedPrescriptionFromGP"] != DBNull.Value)
                    {
                        getpatienteregdata.DischargeIsRequestedPrescriptionFromGP = (Boolean)reader["DischargeIsRequestedPrescriptionFromGP"];
                    }

                    if (reader["DischargeRegistrationDate"] != null && reader["DischargeRegistrationDate"] != DBNull.Value)
                    {
                        getpatienteregdata.DischargeRegistrationDate = (DateTime)reader["DischargeRegistrationDate"];
                    }

                    if (reader["PatientSubmissionDateTimeAccepted"] != null && reader["PatientSubmissionDateTimeAccepted"] != DBNull.Value)
                    {
                        getpatienteregdata.PatientSubmissionDateTimeAccepted = (DateTime)reader["PatientSubmissionDateTimeAccepted"];
                    }

                    if (reader["PatientSubmissionDateTimeIssued"] != null && reader["PatientSubmissionDateTimeIssued"] != DBNull.Value)
                    {
                        getpatienteregdata.PatientSubmissionDateTimeIssued = (DateTime)reader["PatientSubmissionDateTimeIssued"];
                    }

                    if (reader["PatientSubmissionDateTimeRejected"] != null && reader["PatientSubmissionDateTimeRejected"] != DBNull.Value)
                    {
                        getpatienteregdata.PatientSubmissionDateTimeRejected = (DateTime)reader["PatientSubmissionDateTimeRejected"];
                    }

                    getpatienteregdata.PatientSubmissionRejectionReason = reader["PatientSubmissionRejectionReason"].ToString();
                    getpatienteregdata.DischargeNonInventoryProducts = reader["DischargeNonInventoryProducts"].ToString();
                    getpatienteregdata.PatientSubmissionBy = reader["PatientSubmissionBy"].ToString();
                    getpatienteregdata.PatientSubmissionByCrmReference = reader["PatientSubmissionByCrmReference"].ToString();
                    // The name is turned into text first, so a NULL name reaches DecryptUserData
                    // as an empty string rather than as DBNull.
                    getpatienteregdata.PatientSubmissionByFirstName = DecryptUserData(reader["PatientSubmissionByFirstName"].ToString());
                    getpatienteregdata.PatientSubmissionByLastName = DecryptUserData(reader["PatientSubmissionByLastName"].ToString());
                    getpatienteregdata.ModifiedBy = (reader["ModifiedBy"].ToString());
                    // DateModified, IsNewNhsNumberSupported and IsNewRegistration are cast without
                    // a NULL check. The procedure must return values for them, because a NULL here
                    // throws InvalidCastException and no Patient is returned.
                    getpatienteregdata.DateModified = (DateTime)reader["DateModified"];
                    getpatienteregdata.IsNewNhsNumberSupported = (Boolean)reader["IsNewNhsNumberSupported"];
                    getpatienteregdata.IsNewRegistration = (Boolean)reader["IsNewRegistration"];
                    if (reader["ClinicalTeamId"] != null && reader["ClinicalTeamId"] != DBNull.Value)
                    {
                        getpatienteregdata.ClinicalTeamId = reader["ClinicalTeamId"].ToString();
                    }
                    getpatienteregdata.CreatedBy = (reader["CreatedBy"].ToString());
                    getpatienteregdata.CurrentRegimentId = reader["CurrentRegimentId"].ToString();
                    // DateCreated is also cast unguarded, so the same non-NULL requirement applies
                    // to it.
                    getpatienteregdata.DateCreated = (DateTime)reader["DateCreated"];

                    if (reader["DateHcpDeleted"] != null && reader["DateHcpDeleted"] != DBNull.Value)
                    {
                        getpatienteregdata.DateHcpDeleted = (DateTime)reader["DateHcpDeleted"];
                    }

                    if (reader["DateInactive"] != null && reader["DateInactive"] != DBNull.Value)
                    {
                        getpatienteregdata.DateInactive = (DateTime)reader["DateInactive"];
                    }

                    if (reader["DiagnosisCategoryId"] != null && reader["DiagnosisCategoryId"] != DBNull.Value)
                    {
                        getpatienteregdata.DiagnosisCategoryId = reader["DiagnosisCategoryId"].ToString();
                    }
                    if (reader["FeedAdministrationId"] != null && reader["FeedAdministrationId"] != DBNull.Value)
                    {
                        getpatienteregdata.FeedAdministrationId = reader["FeedAdministrationId"].ToString();
                    }

                    if (reader["HEFStartDate"] != null && reader["HEFStartDate"] != DBNull.Value)
                    {
                        getpatienteregdata.HEFStartDate = (DateTime)reader["HEFStartDate"];
                    }

                    if (reader["HEFStopDate"] != null && reader["HEFStopDate"] != DBNull.Value)
                    {
                        getpatienteregdata.HEFStopDate = (DateTime)reader["HEFStopDate"];
                    }

                    // A NULL IsH2HPatient is read as true, whereas the other optional flags in
                    // this method are simply left unassigned when NULL.
                    if (reader["IsH2HPatient"] != null && reader["IsH2HPatient"] != DBNull.Value)
                    {
                        getpatienteregdata.IsH2HPatient = (Boolean)reader["IsH2HPatient"];
                    }
                    else
                    {
                        getpatienteregdata.IsH2HPatient = true;
                    }
                    if (reader["H2HPatientType"] != null && reader["H2HPatientType"] != DBNull.Value)
                    {
                        getpatienteregdata.H2HPatientType = (reader["H2HPatientType"].ToString());
                    }
                    // Modifier, creator, submitter and discharge clinician names all go through
                    // DecryptUserData. Their ids, CRM references and status text beside them are
                    // copied as plain strings.
                    getpatienteregdata.ModifiedByFirstName = DecryptUserData(reader["ModifiedByFirstName"].ToString());
                    getpatienteregdata.ModifiedByLastName = DecryptUserData(reader["ModifiedByLastName"].ToString());
                    getpatienteregdata.PatientSubmissionStatusId = reader["PatientSubmissionStatusId"].ToString();
                    getpatienteregdata.PatientSubmissionStatusDescription = reader["PatientSubmissionStatusDescription"].ToString();
                    getpatienteregdata.PatientSubmissionStatusShortcode = reader["PatientSubmissionStatusShortcode"].ToString();
                    getpatienteregdata.PatientTypeId = reader["PatientTypeId"].ToString();
                    getpatienteregdata.PatientTypeDescription = reader["PatientTypeDescription"].ToString();
                    getpatienteregdata.PatientTypeShortcode = reader["PatientTypeShortcode"].ToString();
                    getpatienteregdata.DischargeReceivingHcpId = reader["DischargeReceivingHcpId"].ToString();
                    getpatienteregdata.DischargeReceivingHcpFirstName = DecryptUserData(reader["DischargeReceivingHcpFirstName"].ToString());
                    getpatienteregdata.DischargeReceivingHcpLastName = DecryptUserData(reader["DischargeReceivingHcpLastName"].ToString());
                    getpatienteregdata.DischargeReceivingHcpCrmReference = reader["DischargeReceivingHcpCrmReference"].ToString();
                    if (reader["DischargeIsVatExemption"] != null && reader["DischargeIsVatExemption"] != DBNull.Value)
                    {
                        getpatienteregdata.DischargeIsVatExemption = (Boolean)reader["DischargeIsVatExemption"];
                    }
                    // Lookup names are guarded separately from their ids, so a NULL name leaves
                    // the property unset rather than setting it to an empty string.
                    if (reader["ReferringHealthBoardName"] != null && reader["ReferringHealthBoardName"] != DBNull.Value)
                    {
                        getpatienteregdata.ReferringHealthBoardName = reader["ReferringHealthBoardName"].ToString();
                    }
                    if (reader["ClinicalTeamName"] != null && reader["ClinicalTeamName"] != DBNull.Value)
                    {
                        getpatienteregdata.ClinicalTeamName = reader["ClinicalTeamName"].ToString();
                    }

                    if (reader["TubeTypeName"] != null && reader["TubeTypeName"] != DBNull.Value)
                    {
                        // Tube type and diagnosis category names go through the clinical master
                        // data routine, which returns a name saved as typed unchanged. The other
                        // lookup names next to them are read as plain text.
                        getpatienteregdata.TubeTypeName = DecryptPatientClinicalMasterData(reader["TubeTypeName"].ToString());
                    }

                    if (reader["FeedAdministrationName"] != null && reader["FeedAdministrationName"] != DBNull.Value)
                    {
                        getpatienteregdata.FeedAdministrationName = reader["FeedAdministrationName"].ToString();
                    }

                    if (reader["ReasonForStoppingName"] != null && reader["ReasonForStoppingName"] != DBNull.Value)
                    {
                        getpatienteregdata.ReasonForStoppingName = reader["ReasonForStoppingName"].ToString();
                    }

                    if (reader["DiagnosisCategoryName"] != null && reader["DiagnosisCategoryName"] != DBNull.Value)
                    {
                        getpatienteregdata.DiagnosisCategoryName = DecryptPatientClinicalMasterData(reader["DiagnosisCategoryName"].ToString());
                    }
                    if (reader["PatientAreaName"] != null && reader["PatientAreaName"] != DBNull.Value)
                    {
                        getpatienteregdata.PatientAreaName = reader["PatientAreaName"].ToString();
                    }
                    getpatienteregdata.CreatedByFirstName = DecryptUserData(reader["CreatedByFirstName"].ToString());
                    getpatienteregdata.CreatedByLastName = DecryptUserData(reader["CreatedByLastName"].ToString());
                    // IsHasPendingRegiment and IsHcpDeleted are unguarded casts too. A NULL in
                    // either one aborts the whole read with an exception.
                    getpatienteregdata.IsHasPendingRegiment = (Boolean)reader["IsHasPendingRegiment"];
                    getpatienteregdata.IsHcpDeleted = (Boolean)reader["IsHcpDeleted"];
                    getpatienteregdata.LastRegimentId = (reader["LastRegimentId"].ToString());
                    // The area, stopping reason, health board and tube type ids are read
                    // independently of the matching name columns above. An id and its name can
                    // each be NULL on their own, so one may be set while the other stays
                    // unassigned.
                    if (reader["PatientAreaId"] != null && reader["PatientAreaId"] != DBNull.Value)
                    {
                        getpatienteregdata.PatientAreaId = reader["PatientAreaId"].ToString();
                    }
                    if (reader["ReasonForStoppingId"] != null && reader["ReasonForStoppingId"] != DBNull.Value)
                    {
                        getpatienteregdata.ReasonForStoppingId = reader["ReasonForStoppingId"].ToString();
                    }
                    if (reader["ReferringHealthBoardId"] != null && reader["ReferringHealthBoardId"] != DBNull.Value)
                    {
                        getpatienteregdata.ReferringHealthBoardId = reader["ReferringHealthBoardId"].ToString();
                    }
                    if (reader["TubeTypeId"] != null && reader["TubeTypeId"] != DBNull.Value)
                    {
                        getpatienteregdata.TubeTypeId = reader["TubeTypeId"].ToString();
                    }
                    // All CP columns are optional. Weight, height and BMI are kept as text through
                    // ToString, so if their column is numeric, the text follows the current
                    // culture's number format, for example 72.5 becoming "72,5" where a comma is
                    // the decimal separator.
                    if (reader["CPPharmacyId"] != null && reader["CPPharmacyId"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyId = reader["CPPharmacyId"].ToString();
                    }
                    if (reader["CPWeightUnit"] != null && reader["CPWeightUnit"] != DBNull.Value)
                    {
                        getpatienteregdata.CPWeightUnit = reader["CPWeightUnit"].ToString();
                    }
                    if (reader["CPWeightKg"] != null && reader["CPWeightKg"] != DBNull.Value)
                    {
                        getpatienteregdata.CPWeightKg = reader["CPWeightKg"].ToString();
                    }
                    if (reader["CPWeightPound"] != null && reader["CPWeightPound"] != DBNull.Value)
                    {
                        getpatienteregdata.CPWeightPound = reader["CPWeightPound"].ToString();
                    }
                    if (reader["CPWeightOunce"] != null && reader["CPWeightOunce"] != DBNull.Value)
                    {
                        getpatienteregdata.CPWeightOunce = reader["CPWeightOunce"].ToString();
                    }
                    if (reader["CPContactDate"] != null && reader["CPContactDate"] != DBNull.Value)
                    {
                        getpatienteregdata.CPContactDate = (DateTime)reader["CPContactDate"];
                    }
                    if (reader["CPHeight"] != null && reader["CPHeight"] != DBNull.Value)
                    {
                        getpatienteregdata.CPHeight = reader["CPHeight"].ToString();
                    }
                    if (reader["CPBMI"] != null && reader["CPBMI"] != DBNull.Value)
                    {
                        getpatienteregdata.CPBMI = (reader["CPBMI"].ToString());
                    }
                    if (reader["CPHealthCareSupportWorker"] != null && reader["CPHealthCareSupportWorker"] != DBNull.Value)
                    {
                        getpatienteregdata.CPHealthCareSupportWorker = (reader["CPHealthCareSupportWorker"].ToString());
                    }
                    if (reader["CPTherapist"] != null && reader["CPTherapist"] != DBNull.Value)
                    {
                        getpatienteregdata.CPTherapist = (reader["CPTherapist"].ToString());
                    }
                    if (reader["CPOutcomeStatusId"] != null && reader["CPOutcomeStatusId"] != DBNull.Value)
                    {
                        getpatienteregdata.CPOutcomeStatusId = reader["CPOutcomeStatusId"].ToString();
                    }
                    if (reader["CPStartDate"] != null && reader["CPStartDate"] != DBNull.Value)
                    {
                        getpatienteregdata.CPStartDate = (DateTime)reader["CPStartDate"];
                    }
                    if (reader["CPEndDate"] != null && reader["CPEndDate"] != DBNull.Value)
                    {
                        getpatienteregdata.CPEndDate = (DateTime)reader["CPEndDate"];
                    }
                    if (reader["CPLocationSeenId"] != null && reader["CPLocationSeenId"] != DBNull.Value)
                    {
                        getpatienteregdata.CPLocationSeenId = reader["CPLocationSeenId"].ToString();
                    }
                    if (reader["CPPharmacyPractice"] != null && reader["CPPharmacyPractice"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyPractice = (reader["CPPharmacyPractice"].ToString());
                    }
                    if (reader["CPPharmacyAddressLine1"] != null && reader["CPPharmacyAddressLine1"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyAddressLine1 = reader["CPPharmacyAddressLine1"].ToString();
                    }
                    if (reader["CPPharmacyAddressLine2"] != null && reader["CPPharmacyAddressLine2"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyAddressLine2 = reader["CPPharmacyAddressLine2"].ToString();
                    }
                    if (reader["CPPharmacyAddressLine3"] != null && reader["CPPharmacyAddressLine3"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyAddressLine3 = reader["CPPharmacyAddressLine3"].ToString();
                    }
                    if (reader["CPPharmacyAddressTown"] != null && reader["CPPharmacyAddressTown"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyAddressTown = reader["CPPharmacyAddressTown"].ToString();
                    }
                    if (reader["CPPharmacyAddressPostCode"] != null && reader["CPPharmacyAddressPostCode"] != DBNull.Value)
                    {
                        getpatienteregdata.CPPharmacyAddressPostCode = reader["CPPharmacyAddressPostCode"].ToString();
                    }
                    if (reader["CPOutcomeStatusName"] != null && reader["CPOutcomeStatusName"] != DBNull.Value)
                    {
                        getpatienteregdata.CPOutcomeStatusName = (reader["CPOutcomeStatusName"].ToString());
                    }
                    if (reader["CPLocationSeenName"] != null && reader["CPLocationSeenName"] != DBNull.Value)
                    {
                        getpatienteregdata.CPLocationSeenName = (reader["CPLocationSeenName"].ToString());
                    }
                    // IsLegalHold is cast without a check, so a NULL in that column fails the
                    // whole read.
                    getpatienteregdata.IsLegalHold = (Boolean)reader["IsLegalHold"];
                    getpatienteregdata.FeedingMethod = (reader["FeedingMethod"].ToString());
                    getpatienteregdata.GPTelephoneNumber = reader["GPTelephoneNumber"].ToString();
                    getpatienteregdata.GPEmailAddress = reader["GPEmailAddress"].ToString();
                    getpatienteregdata.HcpId = reader["HcpId"].ToString();
                    if (reader["ACBSIndicatorId"] != null && reader["ACBSIndicatorId"] != DBNull.Value)
                    {
                        getpatienteregdata.ACBSIndicatorId = reader["ACBSIndicatorId"].ToString();
                    }
                    if (reader["IsMeetPrescriberGuideline"] != null && reader["IsMeetPrescriberGuideline"] != DBNull.Value)
                    {
                        getpatienteregdata.IsMeetPrescriberGuideline = (Boolean)reader["IsMeetPrescriberGuideline"];
                    }
                    if (reader["ReasonNotMeetingGuidelines"] != null && reader["ReasonNotMeetingGuidelines"] != DBNull.Value)
                    {
                        // The column ReasonNotMeetingGuidelines fills the property spelled
                        // ReasonNotMeetingGuidline. Each name must match its own side exactly for
                        // this mapping to keep working.
                        getpatienteregdata.ReasonNotMeetingGuidline = (reader["ReasonNotMeetingGuidelines"].ToString());
                    }
                    if (reader["ACBSIndicatorName"] != null && reader["ACBSIndicatorName"] != DBNull.Value)
                    {
                        getpatienteregdata.ACBSIndicatorName = (reader["ACBSIndicatorName"].ToString());
                    }
                    // The welcome pack properties come from columns with different names:
                    // PackPreferenceId, PackPreferCrmRef, PackPreferShortCode and PackPreferDesc.
                    // Renaming either side means updating this mapping. A NULL in any of them
                    // becomes an empty string.
                    getpatienteregdata.WelcomePackPreferenceId = reader["PackPreferenceId"].ToString();
                    getpatienteregdata.WelcomePackCrmReference = reader["PackPreferCrmRef"].ToString();
                    getpatienteregdata.WelcomePackPreferShortCode = reader["PackPreferShortCode"].ToString();
                    getpatienteregdata.WelcomePackPreferDesc = reader["PackPreferDesc"].ToString();
                }
            return getpatienteregdata;
        }       

        public static List<Common.Entity.PatientTransfer> PatientViewTransferGet(string HCPId)
        {
            Database em = DatabaseFactory.CreateDatabase();
            DbCommand em1 = null;

            em1 = em.GetStoredProcCommand("PatientTransferGet");
            int cmdTimeOut = Common.Helper.UtilityHelper.SetCommandTimeout;
            // Follows the same timeout rule as the single patient read: zero keeps the provider
            // default, and any other value sets the timeout in seconds.
            if (cmdTimeOut != 0)
            {
                em1.CommandTimeout = cmdTimeOut;
            }

            if (!string.IsNullOrEmpty(HCPId))
            {
                em.AddInParameter(em1, "@HCPId", DbType.String, HCPId);
            }

            List<Common.Entity.PatientTransfer> patienttransferinfo = new List<Common.Entity.PatientTransfer>();

            using (IDataReader reader = em.ExecuteReader(em1))
                while (reader.Read())
                {
                    // Each row gets a new entity, so rows never share values. This differs from
                    // the single Patient read, which overwrites one object.
                    Common.Entity.PatientTransfer list = new Common.Entity.PatientTransfer();
                    list.PatientTransferId = (reader["PatientTransferId"].ToString());
                    // The hospital number column is stored in NHSCHINumber. Patient identifiers,
                    // names, email and contact number go through DecryptPatientData, not the user
                    // data routine used for clinicians.
                    list.NHSCHINumber = DecryptPatientData(reader["PatientHospitalNumber"].ToString());
                    list.FirstName = DecryptPatientData(reader["FirstName"].ToString());
                    list.LastName = DecryptPatientData(reader["LastName"].ToString());
                    // DateOfBirth is cast directly, so every transfer row must carry a birth date.
                    // A NULL throws, and no list is returned at all.
                    list.DateOfBirth = (DateTime)reader["DateOfBirth"];
                    list.Gender = reader["Gender"].ToString();
                    // Trust names are stored as plain text. Clinician names, telephone and email
                    // use the user data routine. Swapping the routine for a column would fail to
                    // decrypt it.
                    list.ReferringTrustName = reader["DischargeReferringTrust"].ToString();
                    list.ReferringHCPFirstName = DecryptUserData(reader["ReferringHCPFirstName"].ToString());
                    list.ReferringHCPLastName = DecryptUserData(reader["ReferringHCPLastName"].ToString());
                    list.ManagingTrustName = reader["DischargeReceivingTrust"].ToString();
                    list.ManagingHCPFirstName = DecryptUserData(reader["ReceivingHCPFirstName"].ToString());
                    list.ManagingHCPLastName = DecryptUserData(reader["ReceivingHCPLastName"].ToString());
                    list.EmailAddress = DecryptPatientData(reader["EmailAddress"].ToString());
                    // TransferDate is kept as text. If the column holds a date, its layout follows
                    // the current culture's date format, and a NULL becomes an empty string.
                    list.DateOfTransfer = reader["TransferDate"].ToString();
                    list.ContactNumber = DecryptPatientData(reader["ContactNumber"].ToString());
                    // The status description is copied as plain text, and a NULL turns into an
                    // empty string like the other unguarded columns.
                    list.PatientSubmissionStatusDescription = reader["PatientSubmissionStatusDescription"].ToString();
                    list.ManagingHCPTelephone = DecryptUserData(reader["ReceivingHCPTelephone"].ToString());
                    list.ManagingHCPEmailAddress = DecryptUserData(reader["ReceivingHCPEmail"].ToString());
                    patienttransferinfo.Add(list);
                }
            return patienttransferinfo;
        }

    }
}
