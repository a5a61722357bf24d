/*
 * Sends dietitian registrations and amendments, patient existence checks and patient migration
 * notices to the CRM integration service. Each method follows the same sequence. It stops when
 * integration is off, optionally writes its input to a log file and fills a SystemApiCallLog. It
 * then builds a request, calls ERegServiceClient through CallAndClose, and turns a non-OK status
 * into a CrmException. The outcome is appended to the log's Details, and the log is saved in a
 * finally block, including returns from inside the try. Dietitian create and amend rethrow
 * CrmException to the caller after notifying the admin; other failures go to ExceptionHandler and
 * are swallowed, and the existence check maps them to an error code.
 */
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfServiceProxy;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;


namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static partial class CrmServiceWrapper
    {
        #region CRM Integration "Dietician Create" methods

        /// <summary>
        /// Calls the CRM integration api to add a new dietician registration request in CRM system.
        /// </summary>
        /// <param name="user">Information about the new dietician</param>
        public static void DieticianCreate(User user)
        {
            // With integration switched off the method returns before the SystemApiCallLog exists,
            // so no log row is written for the call.
            if (!AppSettingIsDynamicsIntegrationEnabled) return; 
            
            // The file log entry is best effort: a serialization or write failure goes to
            // ExceptionHandler, and the CRM call still goes ahead.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder logEntry = new StringBuilder();
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ===DieticianCreate =================");
                    // The full User object is serialized, not just the fields that end up in the
                    // request.
                    logEntry.AppendLine(UtilityHelper.SerializeObjectToXML(user));
                    logEntry.AppendLine(" ================ =================");

                    LogInFile(logEntry.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // Created outside the try so that the finally block can save it whichever path the
            // method takes.
            SystemApiCallLog log = new SystemApiCallLog();

            try
            {
                // Call type and entity type ids are looked up by enum name in ListManager's
                // tables; an exception here lands in the general catch, so the call is logged as
                // failed without reaching CRM.
                log.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_DIETICIANCREATION.ToString()];
                log.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.DIETICIAN.ToString()];
                // Each invocation counts as one attempt; DateTime.Today holds the date at
                // midnight, so the time of the call is not kept.
                log.AttemptsCount = 1;
                log.DateProcessLastAttempted = DateTime.Today;
                log.EntityId = user.UserId;
                log.EntityName = user.NameWithInitial;

                CreateDieititianRegistrationRequest request = new CreateDieititianRegistrationRequest();
                request.ContactNumber = user.TelephoneNumber;
                request.Department = user.Department;
                request.Email = user.EmailAddress;
                request.IndividualEmail = user.IndividualEmailAddress;
                request.Extension = user.TelephoneExtension;
                request.FirstName = user.FirstName;
                // JobTitle sends the description text, while Title, TrustNameId and Country send
                // each list entry's CrmReference; every lookup falls back to an empty string when
                // the id is not in the list.
                request.JobTitle = (ListManager.JobTitleList.ContainsKey(user.JobTitleId)) ? ListManager.JobTitleList[user.JobTitleId].JobTitleDescription : "";
                request.LastName = user.LastName;
                request.MobileNumber = user.MobileNumber;
                request.Title = (ListManager.SalutationList.ContainsKey(user.SalutationId)) ? ListManager.SalutationList[user.SalutationId].CrmReference : "";
                request.TrustNameId = (ListManager.TrustList.ContainsKey(user.TrustId)) ? ListManager.TrustList[user.TrustId].CrmReference : "";
                request.Username = user.Username;
                request.Address1 = user.AddressLine1;
                request.Address2 = user.AddressLine2;
                request.Address3 = user.AddressLine3;
                request.City = user.AddressTown;
                request.PostcodeOuter = user.AddressPostcodeOuter;
                request.PostcodeInner = user.AddressPostcodeInner;
                request.Country = (ListManager.CountryList.ContainsKey(user.AddressCountryId)) ? ListManager.CountryList[user.AddressCountryId].CrmReference : "";

                // A new client is built for each call, using the configured CRM credentials.
                ERegServiceClient client = new ERegServiceClient();
                client.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                client.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // Removing the handler before adding it keeps repeated calls from stacking one
                // more copy of CustomCertificateValidation on the static ServicePointManager
                // callback each time.
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                DietitianRegistrationResponse response = CallAndClose(client, () => client.CreateDietitianRegistration(request));

                // IsProcessed is set as soon as a response arrives, so a CRM-reported error is
                // still logged as processed; only exceptions thrown before this point leave it
                // unset.
                log.IsProcessed = true;
                log.DateProcessed = DateTime.Today;

                //check internal error
                if (response.Status.Code.ToUpper() != "OK")
                {                    
                    // When CRM reports the contact already exists, accept the submission with the existing CRM contact
                    if (response.Status.Errors.Count == 1 && response.Status.Errors.FirstOrDefault().Code == "ERR0223")
                    {
                        // Without an ExistingContactId the method returns without accepting the
                        // user and without adding to Details, and no exception reaches the caller.
                        if (!string.IsNullOrEmpty(response.ExistingContactId))
                        {
                            log.Details += "Dietitian Already exists in CRM with the Username: " + user.Username;

                            // The user's submission is accepted locally against the existing CRM
                            // contact id, stamped with DateTime.Now rather than the date-only
                            // values used in the log.
                            UserManagement.UserSubmissionAccept(user.UserId, response.ExistingContactId, DateTime.Now);

                            log.Details += "...   Dietitian record Auto-Accepted. ";
                        }

                        // Returning from inside the try still runs the finally block, so the log
                        // is saved, but the success text further down is not appended.
                        return;
                    }
                    
                    // All errors are concatenated with no separator; for example, codes A1 and B2
                    // give "***ERROR[A1]:desc1***ERROR[B2]:desc2".
                    StringBuilder errors = new StringBuilder();
                    foreach (Error er in response.Status.Errors)
                    {
                        errors.Append("***ERROR[" + er.Code + "]:" + er.Description);
                    }

                    // This CrmException is caught by the first catch below, which notifies the
                    // admin and rethrows it.
                    throw new CrmException("CRM Error: " + errors.ToString());
                }
                
                log.Details += "Dietitian Registration Successful";
            }
            catch (CrmException ex)
            {
                log.Details += "Failure: Unable to process CRM Dietitian Registration. " + ex.Message;

                ListManager.NotifyAdmin("Dietitian Create Error: " + user.Username + " >>> " + log.Details);

                // The finally block runs before the exception leaves the method, so the failure is
                // saved in the log before the caller sees it.
                throw;
            }
            catch (Exception ex)
            {
                log.Details += "Failure: Unable to process CRM Dietitian Registration. Error: " + ex.Message;

                ListManager.NotifyAdmin("Dietitian Create Error: " + user.Username + " >>> " + log.Details);

                // Non-CRM failures, such as transport or lookup errors, go to ExceptionHandler and
                // are swallowed, so the caller cannot tell them apart from success.
                ExceptionHandler.ProcessException(ex);
                return;
            }
            finally
            {
                // Runs on every path through the try, including the early return in the
                // existing-contact branch and the rethrow.
                LookupDataProvider.SystemApiCallLogSave(log);
            }
        }

        #endregion

        #region CRM Integration "Dietician Amend" methods
        
        /// <summary>
        /// Calls the CRM integration api to amend dieticiton contact record in CRM system (with new changes from ERS).
        /// </summary>
        /// <param name="user">Information about the new dietician</param>
        public static void DieticianAmend(User user)
        {
            // Same early exit as DieticianCreate: nothing is logged when integration is off.
            if (!AppSettingIsDynamicsIntegrationEnabled) return;

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder logEntry = new StringBuilder();
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ===DieticianAmend =================");
                    logEntry.AppendLine(UtilityHelper.SerializeObjectToXML(user));
                    logEntry.AppendLine(" ================ =================");

                    LogInFile(logEntry.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            SystemApiCallLog log = new SystemApiCallLog();

            try
            {
                log.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_DIETICIANAMENDMENT.ToString()];
                log.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.DIETICIAN.ToString()];
                log.AttemptsCount = 1;
                log.DateProcessLastAttempted = DateTime.Today;
                log.EntityId = user.UserId;
                log.EntityName = user.NameWithInitial;

                Hospital hospital = ListManager.HospitalList[user.HospitalId];
                

                CreateDieititianAmendmentRequest request = new CreateDieititianAmendmentRequest();
                // The request is tied to the user's stored CrmReference and to
                // CurrentUserRegimentId; the remaining fields are filled exactly as in
                // DieticianCreate.
                request.ContactReferenceId = user.CrmReference;

                request.ERegAmendmentId = user.CurrentUserRegimentId;

                request.ContactNumber = user.TelephoneNumber;
                request.Department = user.Department;
                request.Email = user.EmailAddress;
                request.IndividualEmail = user.IndividualEmailAddress;
                request.Extension = user.TelephoneExtension;
                request.FirstName = user.FirstName;
                request.JobTitle = (ListManager.JobTitleList.ContainsKey(user.JobTitleId)) ? ListManager.JobTitleList[user.JobTitleId].JobTitleDescription : "";
                request.LastName = user.LastName;
                request.MobileNumber = user.MobileNumber;
                request.Title = (ListManager.SalutationList.ContainsKey(user.SalutationId)) ? ListManager.SalutationList[user.SalutationId].CrmReference : "";
                request.TrustNameId = (ListManager.TrustList.ContainsKey(user.TrustId)) ? ListManager.TrustList[user.TrustId].CrmReference : "";
                request.Username = user.Username;
                request.Address1 = user.AddressLine1;
                request.Address2 = user.AddressLine2;
                request.Address3 = user.AddressLine3;
                request.City = user.AddressTown;
                request.PostcodeOuter = user.AddressPostcodeOuter;
                request.PostcodeInner = user.AddressPostcodeInner;
                request.Country = (ListManager.CountryList.ContainsKey(user.AddressCountryId)) ? ListManager.CountryList[user.AddressCountryId].CrmReference : "";
                
                //field ChangeSet
                string changeSet = "";

                // The previous regiment, fetched by LastUserRegimentId, is the baseline for the
                // change set; when none is found the change set stays empty and CRM receives an
                // empty FieldChangeSet.
                User lastUserRegiment = UserDataProvider.UserRegimentGet(user.LastUserRegimentId);

                if (lastUserRegiment != null)
                {
                    // Each AppendChangeSet call receives the string built so far, a field key, the
                    // new value and the previous value, and its result replaces changeSet, so the
                    // calls must stay chained.
                    changeSet = AppendChangeSet(changeSet, "contactnumber", request.ContactNumber, lastUserRegiment.TelephoneNumber);                    
                    changeSet = AppendChangeSet(changeSet, "department", request.Department, lastUserRegiment.Department);
                    changeSet = AppendChangeSet(changeSet, "email", request.Email, lastUserRegiment.EmailAddress);
                    changeSet = AppendChangeSet(changeSet, "extension", request.Extension, lastUserRegiment.TelephoneExtension);
                    changeSet = AppendChangeSet(changeSet, "firstname", request.FirstName, lastUserRegiment.FirstName);
                    // Job title, title, trust and country pass the raw ids rather than the mapped
                    // text sent in the request.
                    changeSet = AppendChangeSet(changeSet, "jobtitle", user.JobTitleId, lastUserRegiment.JobTitleId);
                    changeSet = AppendChangeSet(changeSet, "lastname", request.LastName, lastUserRegiment.LastName);
                    changeSet = AppendChangeSet(changeSet, "mobilenumber", request.MobileNumber, lastUserRegiment.MobileNumber);                    
                    changeSet = AppendChangeSet(changeSet, "title", user.SalutationId, lastUserRegiment.SalutationId);
                    changeSet = AppendChangeSet(changeSet, "trustnameid", user.TrustId, lastUserRegiment.TrustId);
                    changeSet = AppendChangeSet(changeSet, "username", request.Username, lastUserRegiment.Username);

                    changeSet = AppendChangeSet(changeSet, "address1", request.Address1, lastUserRegiment.AddressLine1);
                    changeSet = AppendChangeSet(changeSet, "address2", request.Address2, lastUserRegiment.AddressLine2);
                    changeSet = AppendChangeSet(changeSet, "address3", request.Address3, lastUserRegiment.AddressLine3);
                    changeSet = AppendChangeSet(changeSet, "city", request.City, lastUserRegiment.AddressTown);
                    changeSet = AppendChangeSet(changeSet, "postcodeouter", request.PostcodeOuter, lastUserRegiment.AddressPostcodeOuter);
                    changeSet = AppendChangeSet(changeSet, "postcodeinner", request.PostcodeInner, lastUserRegiment.AddressPostcodeInner);
                    changeSet = AppendChangeSet(changeSet, "country", user.AddressCountryId, lastUserRegiment.AddressCountryId);

                    // Individual email is taken from the user object directly rather than from the
                    // request, though both hold the same value.
                    changeSet = AppendChangeSet(changeSet, "individualemail", user.IndividualEmailAddress, lastUserRegiment.IndividualEmailAddress);
                }

                request.FieldChangeSet = changeSet;

                ERegServiceClient client = new ERegServiceClient();
                client.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                client.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                // Unlike creation, the amendment response has no already-exists special case; any
                // non-OK status becomes a CrmException.
                DietitianAmendmentResponse response = CallAndClose(client, () => client.CreateDietitianAmendment(request));

                log.IsProcessed = true;
                log.DateProcessed = DateTime.Today;

                //check internal error
                if (response.Status.Code.ToUpper() != "OK")
                {                    
                    StringBuilder errors = new StringBuilder();
                    foreach (Error er in response.Status.Errors)
                    {
                        errors.Append("***ERROR[" + er.Code + "]:" + er.Description);
                    }

                    throw new CrmException("CRM Error: " + errors.ToString());
                }

                
                log.Details += "Dietitian Amendment Successful";
            }
            catch (CrmException ex)
            {
                log.Details += "Failure: Unable to process CRM Dietitian Amendment. " + ex.Message;

                ListManager.NotifyAdmin("Dietitian Amend Error: " + user.Username + " >>> " + log.Details);

                // As in DieticianCreate, the CRM failure reaches the caller after the log is
                // saved.
                throw;
            }
            catch (Exception ex)
            {
                log.Details += "Failure: Unable to process CRM Dietitian Amendment. Error: " + ex.Message;

                ListManager.NotifyAdmin("Dietitian Amend Error: " + user.Username + " >>> " + log.Details);

                // All other exceptions are swallowed here too, after the admin has been notified.
                ExceptionHandler.ProcessException(ex);
                return;
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(log);
            }
        }


        #endregion

        #region CRM Integration "Patient Existance Check" methods
                
        /// <summary>
        /// Calls the CRM integration api to check Patient Existance in CRM system.
        /// </summary>
        /// <param name="patientNumber">NHS Number of the patient</param>
        public static ResponseCode PatientExistenceCheck(string patientNumber)
        {
            //action as if CRM is disabled or patient not found
            if (!AppSettingIsDynamicsIntegrationEnabled) return ResponseCode.PatientNotexists;

            // Only the NHS number is written to the file log for this call.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder logEntry = new StringBuilder();
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ===PatientExistenceCheck =================");
                    logEntry.AppendLine(" patientNumber: " + patientNumber);                    
                    logEntry.AppendLine(" ================ =================");

                    LogInFile(logEntry.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // No EntityId or EntityName is set on this log, so on failure the patient number is
            // recorded only in the admin notification.
            SystemApiCallLog log = new SystemApiCallLog();

            try
            {
                log.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTEXISTENCECHECK.ToString()];
                log.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                log.AttemptsCount = 1;
                log.DateProcessLastAttempted = DateTime.Today;

                CheckPatientExistsRequest request = new CheckPatientExistsRequest();
                request.NHSNumber = patientNumber;
                

                ERegServiceClient client = new ERegServiceClient();
                client.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                client.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                CheckPatientExistsResponse response = CallAndClose(client, () => client.CheckPatientExistence(request));

                log.IsProcessed = true;
                log.DateProcessed = DateTime.Today;

                //check internal error
                if (response.Status.Code.ToUpper() != "OK")
                {
                    StringBuilder errors = new StringBuilder();
                    foreach (Error er in response.Status.Errors)
                    {
                        errors.Append("***ERROR[" + er.Code + "]:" + er.Description);
                    }

                    // This CrmException is not rethrown: the single catch below turns it, like any
                    // other failure, into PatientExistserror.
                    throw new CrmException("CRM Error: " + errors.ToString());
                }
               

                log.Details += "Patient Existence Check Successful";

                // PatientExists arrives as text and is compared case-insensitively with "true", so
                // "True" gives PatientExists while "false", "yes" or an empty string give
                // PatientNotexists; a null value throws and is reported as PatientExistserror.
                return (response.PatientExists.ToLower() == "true") ? ResponseCode.PatientExists : ResponseCode.PatientNotexists; 
            }
            catch (Exception ex)
            {
                log.Details += "Failure: Unable to process CRM Patient Existence Check. Error: " + ex.Message;

                ListManager.NotifyAdmin("Patient Existence Check Error: " + patientNumber + " >>> " + log.Details);

                ExceptionHandler.ProcessException(ex);                
                // Callers therefore see three outcomes: exists, not exists (also returned when
                // integration is off) and error.
                return ResponseCode.PatientExistserror;
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(log);
            }
        }

        #endregion

        #region CRM Integration "Patient Migration Notification" methods

        /// <summary>
        /// Calls the CRM integration api to Notify CRM about a patient being migrated to ERS.
        /// </summary>
        /// <param name="patient">The migrated patient</param>
        public static void PatientMigratedNotify(Patient patient)
        {
            if (!AppSettingIsDynamicsIntegrationEnabled) return;

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder logEntry = new StringBuilder();
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ");
                    logEntry.AppendLine(" ===PatientMigratedNotify =================");
                    // Only the patient's CrmReference is written to the file log.
                    logEntry.AppendLine(" ContactId: " + patient.CrmReference);
                    logEntry.AppendLine(" ================ =================");

                    LogInFile(logEntry.ToString());
                }

                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            SystemApiCallLog log = new SystemApiCallLog();

            try
            {
                log.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTMIGRATEDNOTIFY.ToString()];
                log.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                log.AttemptsCount = 1;
                log.DateProcessLastAttempted = DateTime.Today;
                log.EntityId = patient.PatientId;
                log.EntityName = patient.NameWithInitial;

                UpdateContactAsMigratedRequest request = new UpdateContactAsMigratedRequest();
                // The request carries only the CRM contact id taken from patient.CrmReference.
                request.ContactId = patient.CrmReference;

                ERegServiceClient client = new ERegServiceClient();
                client.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                client.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                ContactMigratedResponse response = CallAndClose(client, () => client.UpdateContactAsMigrated(request));

                log.IsProcessed = true;
                log.DateProcessed = DateTime.Today;

                //check internal error
                if (response.Status.Code.ToUpper() != "OK")
                {                    
                    StringBuilder errors = new StringBuilder();
                    foreach (Error er in response.Status.Errors)
                    {
                        errors.Append("***ERROR[" + er.Code + "]:" + er.Description);
                    }

                    // Caught by the catch below, so a CRM rejection is reported to the admin but
                    // never reaches the caller.
                    throw new CrmException("CRM Error: " + errors.ToString());
                }


                log.Details += "Patient Migrate Notification Successful";
            }
            catch (Exception ex)
            {
                log.Details += "Failure: Unable to process CRM Patient Migrate Notification. Error: " + ex.Message;

                // The admin notice names the patient by PatientHospitalNumber, while the log row
                // uses PatientId and NameWithInitial.
                ListManager.NotifyAdmin("Patient Migrated Notify Error: " + patient.PatientHospitalNumber + " >>> " + log.Details);

                ExceptionHandler.ProcessException(ex);                
                return;
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(log);
            }
        }
        #endregion
    }    
}
