/*
 * Fetches a patient's product lines and amendment details from the CRM integration service, and
 * records each attempt in the system API call log. All four methods follow the same path. Each
 * returns an empty result when its ids are missing or the integration setting is off, and may
 * write a trace block to the log file. It then fills a SystemApiCallLog, creates an
 * EregIntServiceClient with the configured credentials, registers the certificate callback and
 * routes the service call through CallAndClose. Failures never reach the caller: they are written
 * into the log details, sent to the administrator and handed to ExceptionHandler, and the finally
 * block saves the call log on every path that gets past the guards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Text;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static partial class CrmServiceWrapper
    {
        /// <summary>
        /// for Patient CRM: PatientHistoricalProductsGet
        /// </summary>
        /// <returns>_Patient Historical Products</returns>
        public static List<PatientProduct> PatientHistoricalProductsGet(string patientId, string patientCRMReferenceId, string referringTrustId, string receivingTrustId)
        {
            // Builds one PatientProduct per CRM material row and adds local data to it. The list
            // is returned even after a failure, so a caller may get the rows mapped before an
            // exception was thrown, or none at all.
            var _Products = new List<PatientProduct>();

            // Both ids are required: patientId keys the local product lookup and the call log,
            // while patientCRMReferenceId is the contact id sent to the CRM service.
            if (string.IsNullOrEmpty(patientId) || string.IsNullOrEmpty(patientCRMReferenceId))
            {
                return _Products;
            }

            // With integration disabled no call is made and nothing is logged, so an empty list
            // here looks the same as a patient with no products.
            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return _Products;
            }

            // The trace write has its own try, so a file logging failure is reported to
            // ExceptionHandler but never stops the CRM call.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatienHistoricalProductsGet ====================");
                    sb.AppendLine(" patientContactId: " + patientCRMReferenceId);
                    sb.AppendLine(" ================ =================");
                    CrmServiceWrapper.LogInFile(sb.ToString());
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // Created before the try so that the catch and finally blocks can both write to it and
            // save it.
            var _SystemApiCallLog = new SystemApiCallLog();

            try
            {
                // Lookups keyed by the enum member's name map the call type and entity type to
                // their stored ids.
                _SystemApiCallLog.SystemApiCallTypeId =
                    ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTHISTORICALPRODUCTSGET.ToString()];
                _SystemApiCallLog.SystemApiCallEntityTypeId =
                    ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                // Each invocation is logged as a single attempt dated with DateTime.Today, so the
                // stored date carries no time of day.
                _SystemApiCallLog.AttemptsCount = 1;
                _SystemApiCallLog.EntityId = patientId;
                _SystemApiCallLog.DateProcessLastAttempted = DateTime.Today;

                // A new client is created for every call, with the user name and password taken
                // from the application settings.
                var CRMService = new CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                CRMService.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                CRMService.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                // ServerCertificateValidationCallback is a process-wide static event, so the
                // handler applies to all HTTPS connections in the process. Removing it before
                // adding it keeps repeated calls from stacking another copy of
                // CustomCertificateValidation.
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                // The fetch runs through CallAndClose, which is given the client and a lambda.
                // PatientProductsDeliveryDatesGet makes the same GetPatientData call.
                CrmWcfIntegrationServiceProxy.PatientData patientCrmData = CallAndClose(CRMService, () => CRMService.GetPatientData(patientCRMReferenceId, referringTrustId, receivingTrustId));

                // An early return here still passes through finally, so the log is saved, but
                // without IsProcessed or a success note.
                if (patientCrmData == null)
                {
                    return _Products;
                }
                // Products already stored locally for this patient. They are used below to attach
                // local ids and state to matching CRM rows.
                var eregProducts = PatientManagement.PatientGetEregSpecificProductsData(patientId, string.Empty);

                // AddRange copies the CRM rows into a new list. A null PatientMaterialData makes
                // it throw; the catch handles that and the empty list is returned.
                List<PatientMaterialDataRegiment> patientHistoricalProductsData = new List<PatientMaterialDataRegiment>();
                patientHistoricalProductsData.AddRange(patientCrmData.PatientMaterialData);
                
                foreach (var pmData in patientHistoricalProductsData)
                {
                    var product = new PatientProduct();
                    product.ProductId = pmData.ProductId;
                    // Each flag defaults to false and is overwritten only when CRM sends a value.
                    // ProductStatus is lower-cased before comparing with "true", so "True" gives
                    // true while "1" gives false.
                    product.IsActiveProduct = false;

                    if (!string.IsNullOrEmpty(pmData.ProductStatus))
                    {
                        product.IsActiveProduct = pmData.ProductStatus.ToLower() == "true" ? true : false;
                    }
                    
                    product.ProductDescription = pmData.ProductDescription;
                    product.PatientAddressTypeId = pmData.PatientAddressTypeId;
                    product.CrmReference = pmData.CrmReference;

                    // Dates are parsed with the invariant culture, so a slash-separated value is
                    // read month first. A string that cannot be parsed throws and ends the whole
                    // mapping loop.
                    if (!string.IsNullOrEmpty(pmData.PumpDeliveryDate))
                    {
                        var date = (Convert.ToDateTime(pmData.PumpDeliveryDate.ToString(), System.Globalization.CultureInfo.InvariantCulture));
                        product.PumpDeliveryDate = date;
                    }

                    product.PlasticProductFrequencyTypeDescription = pmData.PlasticProductFrequencyTypeDescription;
                    product.ProductCategoryDescription = pmData.ProductCategoryDescription;

                    // Numeric fields arrive as strings. Convert.ToInt32 turns "12" into 12, but a
                    // value such as "12.5" throws a FormatException that aborts the loop, leaving
                    // only the products already added.
                    if (!string.IsNullOrEmpty(pmData.PlasticQuantity))
                    {
                        product.PlasticQuantity = Convert.ToInt32(pmData.PlasticQuantity);
                    }

                    product.FeedVolumeInformation = pmData.FeedVolumeInformation;

                    if (!string.IsNullOrEmpty(pmData.FeedVolumePer24Hours))
                    {
                        product.FeedVolumePer24Hours = Convert.ToInt32(pmData.FeedVolumePer24Hours);
                    }

                    if (!string.IsNullOrEmpty(pmData.FeedCasesPerMonth))
                    {
                        product.FeedCasesPerMonth = Convert.ToInt32(pmData.FeedCasesPerMonth);
                    }

                    product.PatientAddressTypeDescription = pmData.PatientAddressTypeDescription;
                    // The patient names come from the same PatientDetails for every row, so all
                    // products in the list carry one name.
                    product.PatientFirstName = patientCrmData.PatientDetails.FirstName;
                    product.PatientId = patientId;
                    product.PatientLastName = patientCrmData.PatientDetails.LastName;
                    product.PlasticProductFrequencyTypeCrmReference = pmData.PlasticProductFrequencyTypeCrmReference;
                    product.PlasticProductFrequencyTypeId = pmData.PlasticProductFrequencyTypeId;
                    product.ProductCategoryCrmReference = pmData.ProductCategoryCrmReference;
                    product.ProductCategoryDescription = pmData.ProductCategoryDescription;
                    product.ProductCategoryId = pmData.ProductCategoryId;
                    product.ProductCrmReference = pmData.ProductCrmReference;
                    product.ProductIsCytebexProduct = false;

                    // Unlike ProductStatus, this flag uses the string "1": "1" gives true, while
                    // "true" or "0" give false. IsHistoric below follows the same rule, and
                    // ProductOnHold uses the lower-cased "true" comparison.
                    if (!string.IsNullOrEmpty(pmData.ProductIsCytebexProduct))
                    {
                        product.ProductIsCytebexProduct = pmData.ProductIsCytebexProduct == "1" ? true : false;
                    }

                    product.ProductListNumber = pmData.ProductListNumber;
                    product.ProductSubCategoryCrmReference = pmData.ProductSubCategoryCrmReference;
                    product.ProductSubCategoryDescription = pmData.ProductSubCategoryDescription;
                    product.ProductSubCategoryId = pmData.ProductSubCategoryId;
                    // Set to an empty string; no CRM value is read for the supplier number.
                    product.ProductSupplierNumber = "";
                    product.ProductTypeCrmReference = pmData.ProductTypeCrmReference;
                    product.ProductTypeId = pmData.ProductTypeId;
                    product.IsHistoricalProduct = false;

                    if (!string.IsNullOrEmpty(pmData.IsHistoric))
                    {
                        product.IsHistoricalProduct = pmData.IsHistoric == "1" ? true : false;
                    }

                    product.IsProductOnHold = false;

                    if (!string.IsNullOrEmpty(pmData.ProductOnHold))
                    {
                        product.IsProductOnHold = pmData.ProductOnHold.ToLower() == "true" ? true : false;
                    }

                    // When the local lookup returns null, neither branch below runs, so no product
                    // receives a PatientProductId.
                    if (eregProducts != null)
                    {
                        // Rows are matched on CrmReference and only the first local match is used.
                        // A match copies the local id, address, PIP code, removal and acceptance
                        // state, audit fields and pump serial, and marks the product active with
                        // pump delivery required.
                        var existingProduct = eregProducts.Where(x => x.CrmReference == pmData.CrmReference).FirstOrDefault();
                        if (existingProduct != null)
                        {
                            product.PatientProductId = existingProduct.PatientProductId;
                            product.IsActive = true;
                            product.IsAwaitingAcceptance = existingProduct.IsAwaitingAcceptance;
                            product.PatientAddressId = existingProduct.PatientAddressId;
                            product.PIPCode = existingProduct.PIPCode;
                            product.ProductIsAwaitingRemoval = existingProduct.ProductIsAwaitingRemoval;
                            product.DateCreated = existingProduct.DateCreated;
                            product.DateModified = existingProduct.DateModified;
                            product.CreatedBy = existingProduct.CreatedBy;
                            product.ModifiedBy = existingProduct.ModifiedBy;
                            product.PumpIsDeliveryRequired = true;
                            product.PumpSerialNumber = existingProduct.PumpSerialNumber;
                        } else
                        {
                            // A CRM row with no local counterpart gets a fresh GUID string so it
                            // still has an identifier; this method does not store it.
                            product.PatientProductId = System.Guid.NewGuid().ToString();
                        }
                    }

                    _Products.Add(product);
                }

                // Reached only when every row mapped without throwing; the log is marked processed
                // with today's date and a success note.
                _SystemApiCallLog.IsProcessed = true;
                _SystemApiCallLog.DateProcessed = DateTime.Today;
                _SystemApiCallLog.Details += "PatientHistoricalProductsGet Successful";
            }
            catch (Exception exception)
            {
                // The exception message and stack trace are appended to Details, and that text
                // goes to the administrator together with the CRM reference. The exception is
                // passed to ExceptionHandler instead of being rethrown.
                _SystemApiCallLog.Details = _SystemApiCallLog.Details + "Failure: Unable to process CRM Patient Historical Products Get. Error: " + exception.Message + exception.StackTrace;

                ListManager.NotifyAdmin("Patient Historical Products Get Notify Error: " + patientCRMReferenceId + " >>> " + _SystemApiCallLog.Details);

                ExceptionHandler.ProcessException(exception);
            }
            finally
            {
                // Runs on success, on failure and on the early return for a null CRM response, so
                // every attempt that passed the guards is persisted.
                LookupDataProvider.SystemApiCallLogSave(_SystemApiCallLog);
            }
            return _Products;
        }

        /// <summary>
        /// for Patient CRM: PatientProductsDeliveryDatesGet
        /// </summary>
        /// <returns>_Patient Products Delivery Dates</returns>
        public static List<PatientProduct> PatientProductsDeliveryDatesGet(string patientId, string patientCRMReferenceId, string referringTrustId, string receivingTrustId)
        {
            // Returns a lighter PatientProduct per CRM row. It carries only identity fields, the
            // ProductIsCytebexProduct and historic flags, and the estimated and last delivery
            // dates, and it does not consult locally stored products.
            var _Products = new List<PatientProduct>();

            if (string.IsNullOrEmpty(patientId) || string.IsNullOrEmpty(patientCRMReferenceId))
            {
                return _Products;
            }

            // As in the historical fetch, a disabled integration returns the empty list without
            // making a call or writing a log entry.
            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return _Products;
            }
            
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientProductsDeliveryDatesGet ====================");
                    // Unlike the historical fetch, this trace records both the local patient id
                    // and the CRM reference.
                    sb.AppendLine(" patientId: " + patientId);
                    sb.AppendLine(" patientCRMReferenceId: " + patientCRMReferenceId);
                    sb.AppendLine(" ================ =================");
                    CrmServiceWrapper.LogInFile(sb.ToString());
                    
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            var _SystemApiCallLog = new SystemApiCallLog();

            try
            {
                _SystemApiCallLog.SystemApiCallTypeId =
                    ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTPRODUCTSDELIVERYDATESGET.ToString()];
                _SystemApiCallLog.SystemApiCallEntityTypeId =
                    ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                _SystemApiCallLog.AttemptsCount = 1;
                // The log is keyed on the local patientId, even though the CRM service is queried
                // by patientCRMReferenceId.
                _SystemApiCallLog.EntityId = patientId;
                _SystemApiCallLog.DateProcessLastAttempted = DateTime.Today;

                // Client setup and certificate handler registration match the other methods, so
                // the handler is still attached only once per call.
                var CRMService = new CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                CRMService.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                CRMService.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                CrmWcfIntegrationServiceProxy.PatientData patientCrmData = CallAndClose(CRMService, () => CRMService.GetPatientData(patientCRMReferenceId, referringTrustId, receivingTrustId));

                // A null response returns the empty list, and the log is saved by finally without
                // being marked processed.
                if (patientCrmData == null)
                {
                    return _Products;
                }

                // The same copy step as above: a null material list throws, is caught, and an
                // empty list is returned.
                List<PatientMaterialDataRegiment> patientHistoricalProductsData = new List<PatientMaterialDataRegiment>();
                patientHistoricalProductsData.AddRange(patientCrmData.PatientMaterialData);

                foreach (var pmData in patientHistoricalProductsData)
                {
                    PatientProduct product = new PatientProduct();
                    product.ProductId = pmData.ProductId;
                    product.ProductDescription = pmData.ProductDescription;
                    product.CrmReference = pmData.CrmReference;
                    product.ProductCrmReference = pmData.ProductCrmReference;
                    // Flags use the "1" convention: "1" gives true, any other non-empty value
                    // gives false, and an empty or null value leaves the default false.
                    product.ProductIsCytebexProduct = false;

                    if (!string.IsNullOrEmpty(pmData.ProductIsCytebexProduct))
                    {
                        product.ProductIsCytebexProduct = pmData.ProductIsCytebexProduct == "1" ? true : false;
                    }

                    product.IsHistoricalProduct = false;

                    if (!string.IsNullOrEmpty(pmData.IsHistoric))
                    {
                        product.IsHistoricalProduct = pmData.IsHistoric == "1" ? true : false;
                    }

                    // Both dates are optional and parsed with the invariant culture. An empty
                    // string leaves the property at its default, while a malformed date throws and
                    // stops the loop, keeping only the products mapped so far.
                    if (!string.IsNullOrEmpty(pmData.EstimateDeliveryDate))
                    {
                        var estimateDeliveryDate = (Convert.ToDateTime(pmData.EstimateDeliveryDate.ToString(), System.Globalization.CultureInfo.InvariantCulture));
                        product.NextEstimatedDeliveryDate = estimateDeliveryDate;
                    }

                    if (!string.IsNullOrEmpty(pmData.LastDeliveryDate))
                    {
                        var lastDeliveryDate = (Convert.ToDateTime(pmData.LastDeliveryDate.ToString(), System.Globalization.CultureInfo.InvariantCulture));
                        product.LastDeliveryDate = lastDeliveryDate;
                    }
                    _Products.Add(product);
                }

                // Success is recorded only after every row has been mapped.
                _SystemApiCallLog.IsProcessed = true;
                _SystemApiCallLog.DateProcessed = DateTime.Today;
                _SystemApiCallLog.Details += "PatientProductsDeliveryDatesGet Successful";
            }
            catch (Exception exception)
            {
                // The message and stack trace go into Details and, with the CRM reference, to the
                // administrator. The exception is handled here, and the partly filled list is
                // still returned.
                _SystemApiCallLog.Details = _SystemApiCallLog.Details + "Failure: Unable to process CRM Patient Products Delivery Dates Get. Error: " + exception.Message + exception.StackTrace;

                ListManager.NotifyAdmin("Patient Products Delivery Dates Get Notify Error: " + patientCRMReferenceId + " >>> " + _SystemApiCallLog.Details);

                ExceptionHandler.ProcessException(exception);
            }
            finally
            {
                // Saves the log for success, failure and the null-response return alike.
                LookupDataProvider.SystemApiCallLogSave(_SystemApiCallLog);
            }
            return _Products;
        }

        /// <summary>
        /// for Cancel Amendment
        /// </summary>
        public static void PatientCancelAmendmentRequest(string contactId, string cancelComments, string hcpCrmReference)
        {

            // Only contactId is checked; cancelComments and hcpCrmReference are sent as given,
            // even when empty.
            if (string.IsNullOrEmpty(contactId))
            {
                return;
            }

            // With integration disabled the cancellation is silently skipped, and the caller gets
            // no signal that nothing was sent.
            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return;
            }


            // The trace records only the contact id, not the comments or the HCP reference.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientCancelAmendmentRequest ====================");
                    sb.AppendLine(" patientContactId: " + contactId);
                    sb.AppendLine(" ================ ====================================");
                    CrmServiceWrapper.LogInFile(sb.ToString());

                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            // Here the logged EntityId is the CRM contact id, because this method has no local
            // patient id.
            var _SystemApiCallLog = new SystemApiCallLog();

            try
            {
                _SystemApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTCANCELAMENDMENTREQ.ToString()];
                _SystemApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                _SystemApiCallLog.AttemptsCount = 1;
                _SystemApiCallLog.EntityId = contactId;
                _SystemApiCallLog.DateProcessLastAttempted = DateTime.Today;

                var CRMService = new CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                CRMService.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                CRMService.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                // Any value CallAndClose returns is discarded. Success is recorded as soon as it
                // returns without throwing.
                CallAndClose(CRMService, () => CRMService.CancelAmendment(contactId, cancelComments, hcpCrmReference));

                _SystemApiCallLog.IsProcessed = true;
                _SystemApiCallLog.DateProcessed = DateTime.Today;
                _SystemApiCallLog.Details += "Cancel Amendment Successful";
            }
            catch (Exception exception)
            {
                // The administrator notification leaves out the contact id; that id is kept only
                // in the saved log's EntityId.
                _SystemApiCallLog.Details = _SystemApiCallLog.Details + "Failure: Unable to process Cancel Amendment. Error: " + exception.Message + exception.StackTrace;

                ListManager.NotifyAdmin("Cancel Amendment Notify Error: >>> " + _SystemApiCallLog.Details);

                ExceptionHandler.ProcessException(exception);
            }
            finally
            {
                // The log is saved whether the cancellation succeeded or failed. Because errors
                // never propagate, callers must read the log to learn the outcome.
                LookupDataProvider.SystemApiCallLogSave(_SystemApiCallLog);
            }
            return;
        }


        /// <summary>
        /// for Pending or Reject Amendment
        /// </summary>
        public static PatientRejectionAmendmentDetails PatientPendingRejectAmendmentDetailsGet(string contactId)
        {

            // A fresh, unpopulated object is returned on every path except a successful lookup.
            // Callers cannot tell a missing id, disabled integration, a null response or a failure
            // apart.
            var _PatientRejectionAmendmentDetails = new PatientRejectionAmendmentDetails();

            if (string.IsNullOrEmpty(contactId))
            {
                return _PatientRejectionAmendmentDetails;
            }

            if (!AppSettingIsDynamicsIntegrationEnabled)
            {
                return _PatientRejectionAmendmentDetails;
            }


            // The trace has its own try, so a logging failure does not block the lookup.
            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientPendingRejectAmendmentDetailsGet ====================");
                    sb.AppendLine(" patientContactId: " + contactId);
                    sb.AppendLine(" ================ ====================================");
                    CrmServiceWrapper.LogInFile(sb.ToString());

                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
            }

            var _SystemApiCallLog = new SystemApiCallLog();

            try
            {
                // The call type and entity type ids come from the same name-keyed lookups as in
                // the other methods.
                _SystemApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTPENDINGREJECTAMENDDETGET.ToString()];
                _SystemApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                _SystemApiCallLog.AttemptsCount = 1;
                _SystemApiCallLog.EntityId = contactId;
                _SystemApiCallLog.DateProcessLastAttempted = DateTime.Today;

                var CRMService = new CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                CRMService.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                CRMService.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;
                ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidation;
                ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidation;

                // The CRM service is queried by contact id alone. A null response returns the
                // empty object, and finally saves the log without marking it processed.
                RejectedAmendmentData patientRejectedAmendmentDetails = CallAndClose(CRMService, () => CRMService.RejectedAmendmentDetails(contactId));

                if (patientRejectedAmendmentDetails == null)
                {
                    return _PatientRejectionAmendmentDetails;
                }
                // The contact id passed in becomes CRMReferenceId. The remaining fields are copied
                // one to one, with AmendmentDate read from the service's AmednmentDate member.
                _PatientRejectionAmendmentDetails.CRMReferenceId = contactId;
                _PatientRejectionAmendmentDetails.AmendmentDate = patientRejectedAmendmentDetails.AmednmentDate;
                _PatientRejectionAmendmentDetails.ProcessedBy = patientRejectedAmendmentDetails.ProcessedBy;
                _PatientRejectionAmendmentDetails.ProcessedByComment = patientRejectedAmendmentDetails.ProcessedByComment;
                _PatientRejectionAmendmentDetails.ProcessedByCommentName = patientRejectedAmendmentDetails.ProcessedByCommentName;
                _PatientRejectionAmendmentDetails.RequestedBy = patientRejectedAmendmentDetails.RequestedBy;
                _PatientRejectionAmendmentDetails.Status = patientRejectedAmendmentDetails.Status;

                _SystemApiCallLog.IsProcessed = true;
                _SystemApiCallLog.DateProcessed = DateTime.Today;
                // The success note is appended only after every field has been copied.
                _SystemApiCallLog.Details += "Patient Pending or Reject Amendment Successful";
            }
            catch (Exception exception)
            {
                // On failure the details are extended and sent to the administrator, and the
                // exception is passed to ExceptionHandler rather than rethrown.
                _SystemApiCallLog.Details = _SystemApiCallLog.Details + "Failure: Unable to process Patient Pending or Reject Amendment. Error: " + exception.Message + exception.StackTrace;

                ListManager.NotifyAdmin("Patient Pending or Reject Amendment Notify Error: >>> " + _SystemApiCallLog.Details);

                ExceptionHandler.ProcessException(exception);
            }
            finally
            {
                // Persists the call log for every outcome past the guards, including the
                // null-response return.
                LookupDataProvider.SystemApiCallLogSave(_SystemApiCallLog);
            }
            // Returns the populated object on success. When the call fails before mapping, the
            // object is still empty.
            return _PatientRejectionAmendmentDetails;
        }
    }
}
