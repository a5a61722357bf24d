/*
 * Wraps calls to the CRM integration service: checks whether a pump serial number exists,
 * reassigns a patient's managing HCP and fetches a patient's in-progress orders. Each public call
 * follows the same path. It rejects empty input, returns a fixed result when the Dynamics
 * integration setting is off and optionally writes a text trace to the log file. It then fills a
 * SystemApiCallLog record, calls the proxy with the static credentials and saves the record. The
 * static credential fields are shared with the rest of the partial class, so
 * UpdateConfigValuesFromDefaultService changes what every later proxy call sends.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using CrmIntProxyEntity = GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static partial class CrmServiceWrapper
    {
        private delegate void DoPatient(Patient patient);

        /// <summary>
        /// Check if pump is valid
        /// </summary>
        public static ResponseCode PumpExistenceCheck(string pumpSerialNumber)
        {
            // An empty or null serial stops the check before any logging or service call, and no
            // SystemApiCallLog row is written for it.
            if (string.IsNullOrEmpty(pumpSerialNumber))
            {
                return ResponseCode.UnableToCheck;
            }

            // With integration switched off, the method reports TestSuccessful without contacting
            // the service, so callers see a non-error code.
            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return ResponseCode.TestSuccessful;
            }

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                // The file trace sits in its own try block so that a logging failure is reported
                // to ExceptionHandler but never stops the service call below.
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PumpExistenceCheck ====================");
                    sb.AppendLine(" PumpSerialNumber: " + pumpSerialNumber);
                    sb.AppendLine(" ================ ====================================");
                    LogInFile(sb.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // The log entity is created outside the try so that both the catch block and the
            // finally block can add to it and save it.
            var systemApiCallLogEntity = new SystemApiCallLog();

            try
            {
                // These lookups index the ListManager tables by the enum member's name. If a
                // lookup throws, the catch block below records it like a service failure.
                systemApiCallLogEntity.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PUMPEXISTENCECHECK.ToString()];
                systemApiCallLogEntity.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.Client.ToString()];
                systemApiCallLogEntity.AttemptsCount = 1;
                systemApiCallLogEntity.EntityName = pumpSerialNumber;
                systemApiCallLogEntity.DateProcessLastAttempted = DateTime.Today;

                var proxyClient = new CrmIntProxyEntity.EregIntServiceClient();
                //Credentials added so server can identify user accessing this service.
                proxyClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                proxyClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                // Removing the handler before adding it keeps at most one
                // CustomCertificateValidation subscription on the process-wide
                // ServicePointManager, even though this code runs on every call.
                ServicePointManager.ServerCertificateValidationCallback -= new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                // The service call is passed as a lambda to CallAndClose together with the client
                // it runs on.
                bool result = CallAndClose(proxyClient, () => proxyClient.IsPumpValid(pumpSerialNumber));
                systemApiCallLogEntity.IsProcessed = true;
                systemApiCallLogEntity.DateProcessed = DateTime.Today;
                // Details starts out null. The C# += operator treats null as empty, so this line
                // yields just the message.
                systemApiCallLogEntity.Details += "Pump Existence Check - Successful";
                if (result)
                {
                    // Both outcomes count as a processed call. Only an exception gives
                    // ServiceUnAvailable, and the finally block still saves the log before either
                    // return takes effect.
                    return ResponseCode.PumpSerialExists;
                }
                else
                {
                    return ResponseCode.PumpSerialDoesNotExist;
                }
            }
            catch (Exception ex)
            {
                // The exception message and stack trace are appended to the log details, and the
                // same text goes to the admin notification.
                systemApiCallLogEntity.Details = systemApiCallLogEntity.Details + "Failure: Unable to process Pump Existence Check. Error: " + ex.Message + ex.StackTrace;
                ListManager.NotifyAdmin("Pump Existence Check Notify Error: >>> " + systemApiCallLogEntity.Details);
                ExceptionHandler.ProcessException(ex);
                return ResponseCode.ServiceUnAvailable;
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(systemApiCallLogEntity);
            }
        }

        /// <summary>
        /// Returns true only when the service reports success. Empty ids, disabled integration and
        /// any exception all return false, so the caller cannot tell these cases apart.
        /// </summary>
        public static bool UpdateManagingHCPForPatient(string contactId, string hcpId)
        {
            if (string.IsNullOrEmpty(contactId) || string.IsNullOrEmpty(hcpId))
            {
                return false;
            }

            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return false;
            }

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===UpdateManagingHCPForPatient ====================");
                    sb.AppendLine(" patientContactId: " + contactId);
                    sb.AppendLine(" hcpId: " + hcpId);
                    sb.AppendLine(" ================ ====================================");
                    LogInFile(sb.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            var systemApiCallLogEntity = new SystemApiCallLog();

            try
            {
                systemApiCallLogEntity.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_UPDATEPATIENTMANAGINGHCP.ToString()];
                systemApiCallLogEntity.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.Client.ToString()];
                systemApiCallLogEntity.AttemptsCount = 1;
                // The patient contact id is stored as EntityId and the HCP id as EntityName, so
                // both ids can be found in the saved log row.
                systemApiCallLogEntity.EntityId = contactId;
                systemApiCallLogEntity.EntityName = hcpId;
                systemApiCallLogEntity.DateProcessLastAttempted = DateTime.Today;

                var proxyClient = new CrmIntProxyEntity.EregIntServiceClient();
                //Credentials added so server can identify user accessing this service.
                proxyClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                proxyClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                ServicePointManager.ServerCertificateValidationCallback -= new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                bool result = CallAndClose(proxyClient, () => proxyClient.UpdatePatientHCP(contactId, hcpId));
                systemApiCallLogEntity.IsProcessed = true;
                systemApiCallLogEntity.DateProcessed = DateTime.Today;
                if (result)
                {
                    systemApiCallLogEntity.Details += "Update Managing HCP for patient Successful";
                }
                else
                {
                    systemApiCallLogEntity.Details += "Update Managing HCP for patient Unsuccessful";
                }
                // This method has no finally block, so the log is saved explicitly on the success
                // path here and again in the catch block.
                LookupDataProvider.SystemApiCallLogSave(systemApiCallLogEntity);
                return result;
            }
            catch (Exception ex)
            {
                systemApiCallLogEntity.Details = systemApiCallLogEntity.Details + "Failure: Unable to process Update Managing HCP for patient Error: " + ex.Message + ex.StackTrace;
                LookupDataProvider.SystemApiCallLogSave(systemApiCallLogEntity);
                ListManager.NotifyAdmin("Update Managing HCP for patient Error: >>> " + systemApiCallLogEntity.Details);
                ExceptionHandler.ProcessException(ex);
                return false;
            }
        }

        /// <summary>
        /// Always returns a non-null list. It is empty for a missing contactId, for disabled
        /// integration, or when the service fails before any order is added.
        /// </summary>
        public static List<InprogressOrder> PatientInprogressOrdersGet(string patientId, string contactId)
        {
            var data = new List<InprogressOrder>();
            if (string.IsNullOrEmpty(contactId))
            {
                return data;
            }

            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return data;
            }

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientInprogressOrdersGet ====================");
                    sb.AppendLine(" patientId: " + patientId);
                    sb.AppendLine(" patientCrmReferenceId: " + contactId);
                    sb.AppendLine(" ================ =================");
                    LogInFile(sb.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            var systemApiCallLogEntity = new SystemApiCallLog();

            try
            {
                // patientId is used only for logging and to stamp each result. The CRM lookup
                // itself is keyed by contactId.
                systemApiCallLogEntity.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTINPGREORDERSGET.ToString()];
                systemApiCallLogEntity.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.Client.ToString()];
                systemApiCallLogEntity.AttemptsCount = 1;
                systemApiCallLogEntity.EntityId = patientId;
                systemApiCallLogEntity.DateProcessLastAttempted = DateTime.Today;

                var proxyClient = new CrmIntProxyEntity.EregIntServiceClient();
                //Credentials added so server can identify user accessing this service.
                proxyClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                proxyClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                ServicePointManager.ServerCertificateValidationCallback -= new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(CustomCertificateValidation);
                CrmIntProxyEntity.InProgressOrders[] result = CallAndClose(proxyClient, () => proxyClient.GetInProgressOrders(contactId));

                // Copying the array into a list means a null result throws inside AddRange. The
                // catch block then handles it, and an empty list is returned.
                var localResult = new List<CrmIntProxyEntity.InProgressOrders>();

                localResult.AddRange(result);

                foreach (var inprogress in localResult)
                {
                    var temp = new InprogressOrder();
                    temp.PatientCrmReference = contactId;
                    temp.PatientId = patientId;
                    temp.Product = inprogress.Product;
                    temp.Quantity = inprogress.Quantity;
                    temp.ShipDate = inprogress.ShipDate;
                    // Both ShipDate and DueDate are filled from the service's ShipDate field.
                    temp.DueDate = inprogress.ShipDate;
                    temp.DeliveryLink = inprogress.DeliveryLink;
                    temp.OrderNumber = inprogress.OrderNumber;
                    temp.OrderStatus = inprogress.Status;
                    temp.OrderId = inprogress.OrderId;
                    // DeliveryDate is optional. It is parsed only when text is present, using the
                    // invariant culture's month-first order, so the result does not depend on the
                    // server's locale.
                    if (!string.IsNullOrEmpty(inprogress.DeliveryDate))
                    {
                        DateTime DeliveryDate = Convert.ToDateTime(inprogress.DeliveryDate.ToString(), CultureInfo.InvariantCulture);
                        temp.DeliveryDate = DeliveryDate;
                    }
                    // If a parse fails partway through, the catch block runs and the method
                    // returns the orders already added before the failing one.
                    data.Add(temp);

                }
                systemApiCallLogEntity.IsProcessed = true;
                systemApiCallLogEntity.DateProcessed = DateTime.Today;
                systemApiCallLogEntity.Details += "PatientInprogressOrdersGet Successful";
            }
            catch (Exception ex)
            {
                systemApiCallLogEntity.Details = systemApiCallLogEntity.Details + "Failure: Unable to process CRM Patient Inprogress Orders Get. Error: " + ex.Message + ex.StackTrace;
                ListManager.NotifyAdmin("Patient Patient Inprogress Orders Get Notify Error: " + contactId + " >>> " + systemApiCallLogEntity.Details);
                ExceptionHandler.ProcessException(ex);
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(systemApiCallLogEntity);
            }
            return data;
        }

        /// <summary>
        /// Adds "field," to the running change list when the two values differ, ignoring case. For
        /// example, "Smith" against "SMITH" adds nothing, while "Smith" against "Smyth" turns
        /// "Email," into "Email,Surname,". The list always ends with a comma.
        /// </summary>
        private static string AppendChangeSet(string currentChangeSet, string field, string oldValue, string newValue)
        {
            // Null and empty count as the same value here, so a field that goes from null to empty
            // is not recorded as changed.
            if (string.IsNullOrEmpty(oldValue) && string.IsNullOrEmpty(newValue))
            {
                return currentChangeSet;
            }
            // A value appearing where there was none counts as a change.
            if (string.IsNullOrEmpty(oldValue))//old value empty new value some value
            {
                currentChangeSet = currentChangeSet + field + ",";
                return currentChangeSet;
            }

            // A value being cleared also counts as a change.
            if (string.IsNullOrEmpty(newValue))//New value empty
            {
                currentChangeSet = currentChangeSet + field + ",";
                return currentChangeSet;
            }


            // ToLower uses the current culture, so the case-insensitive match follows the server's
            // culture rules.
            if (oldValue.ToLower() != newValue.ToLower())
            {
                currentChangeSet = currentChangeSet + field + ",";
            }

            return currentChangeSet;
        }
        /// <summary>
        /// Same checks as AppendChangeSet, except that once both values are non-empty the field is
        /// appended whether or not they match. The field is left out only when both values are null
        /// or empty.
        /// </summary>
        private static string AppendChangeSetEqualValue(string currentChangeSet, string field, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(oldValue) && string.IsNullOrEmpty(newValue))
            {
                return currentChangeSet;
            }
            if (string.IsNullOrEmpty(oldValue))//old value empty new value some value
            {
                currentChangeSet = currentChangeSet + field + ",";
                return currentChangeSet;
            }

            if (string.IsNullOrEmpty(newValue))//New value empty
            {
                currentChangeSet = currentChangeSet + field + ",";
                return currentChangeSet;
            }


            // Both branches of this test append the field, so the comparison has no effect on the
            // result.
            if (oldValue.ToLower() != newValue.ToLower())
            {
                currentChangeSet = currentChangeSet + field + ",";
            }
            else
            {
                currentChangeSet = currentChangeSet + field + ",";
            }

            return currentChangeSet;
        }

        /// <summary>
        /// startTime must be a millisecond count taken from DateTime.Now.Ticks /
        /// TimeSpan.TicksPerMillisecond. For example, a start value of 1000 read again at 1250
        /// returns 250. Casting to int caps meaningful spans at about 24 days.
        /// </summary>
        public static int CalcTime(long startTime)
        {
            return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - startTime);
        }

        /// <summary>
        /// Replaces the static CRM credentials used by every proxy client created afterwards in
        /// this class. Calls already in progress keep the values they copied.
        /// </summary>
        public static void UpdateConfigValuesFromDefaultService()
        {
            AppSettingDynamicsCRMUserName = DefaultSvcDynamicsCRMUserName;
            AppSettingDynamicsCRMPassword = DefaultSvcDynamicsCRMPassword;
        }
    }
}
