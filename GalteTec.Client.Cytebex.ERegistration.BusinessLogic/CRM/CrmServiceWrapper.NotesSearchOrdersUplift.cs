/*
 * Reads patient data from the CRM integration service through EregIntServiceClient and maps it to
 * local entities: historical notes, search matches, a create-order bundle of products and
 * addresses, and a pump uplift bundle. Each method returns an empty list when integration is off,
 * and most also do so when their contact id is missing. Otherwise a method optionally writes its
 * input to a log file, fills a SystemApiCallLog, calls the service through CallAndClose, maps the
 * reply and saves the log in a finally block. Failures never reach the caller: they are added to
 * the log with message and stack trace, sent to the admin and handed to ExceptionHandler. The
 * method then returns whatever list it holds at that point.
 */
using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CrmWcfIntegrationServiceProxy;
using GalteTec.Client.Cytebex.ERegistration.DataAccess;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.CRM
{
    public static partial class CrmServiceWrapper
    {
        /// <summary>
        /// Returns the notes history of one CRM contact as HistoricalNotes; both patientId and the
        /// CRM reference must be non-empty, and the two trust ids are passed to GetPatientData
        /// unchecked.
        /// </summary>
        public static List<HistoricalNotes> PatientHistoricalNotesGet(string patientId, string patientCRMReferenceId, string referringTrustId, string receivingTrustId)
        {
            var historicalNotes = new List<HistoricalNotes>();
            // An empty patientId or CRM reference returns an empty list before anything is logged.
            if (string.IsNullOrEmpty(patientId) || string.IsNullOrEmpty(patientCRMReferenceId)) return historicalNotes;
            if (!AppSettingIsDynamicsIntegrationEnabled) return historicalNotes;

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientHistoricalNotes ====================");
                    sb.AppendLine(" patientContactId: " + patientCRMReferenceId);
                    sb.AppendLine(" ================ =================");
                    LogInFile(sb.ToString());
                }
                catch (Exception eNotify)
                {
                    ExceptionHandler.ProcessException(eNotify);
                }
            }



            var sysApiCallLog = new SystemApiCallLog();
            try
            {
                sysApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTHISTORICALNOTESGET.ToString()];
                sysApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                sysApiCallLog.AttemptsCount = 1;
                // EntityId records the local patientId, while the CRM call itself uses
                // patientCRMReferenceId.
                sysApiCallLog.EntityId = patientId;
                sysApiCallLog.DateProcessLastAttempted = DateTime.Today;

                //Create an instance of the proxy
                var crmClient = new BusinessLogic.CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                // Credentials come from app settings, and a new client is created for each call.
                crmClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                crmClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // ref https://msdn.microsoft.com/en-US/library/system.net.servicepointmanager.servercertificatevalidationcallback(v=vs.110).aspx
                ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(CustomCertificateValidation);
                // Removing before adding keeps repeated calls from putting another copy of the
                // handler on the static ServicePointManager callback.
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(CustomCertificateValidation);

                // Only NotesHistory is used from the returned PatientData; a null reply or a null
                // history throws inside the try and ends in the catch.
                BusinessLogic.CrmWcfIntegrationServiceProxy.PatientData patientData = CallAndClose(crmClient, () => crmClient.GetPatientData(patientCRMReferenceId, referringTrustId, receivingTrustId));


                List<FurtherInformationData> historicalNotesData = new List<FurtherInformationData>();
                historicalNotesData.AddRange(patientData.NotesHistory);

                foreach (var furtherInfo in historicalNotesData)
                {
                    var notes = new HistoricalNotes();
                    notes.Notes = furtherInfo.Notes;
                    notes.CreateByUser = furtherInfo.NotesHCP;
                    // NotesDate is parsed with the invariant culture, but CreatedDate is rendered
                    // with ToString in the current culture, so its display format follows the
                    // server's settings; the same text is parsed a second time for the unformatted
                    // DateTime.
                    notes.CreatedDate = Convert.ToDateTime(furtherInfo.NotesDate, CultureInfo.InvariantCulture).ToString();

                    DateTime createdDatenotFormatted = Convert.ToDateTime(furtherInfo.NotesDate, CultureInfo.InvariantCulture);
                    notes.CreateDateNotFormatted = createdDatenotFormatted;
                    // Notes go straight into the returned list, so if a date fails to parse midway
                    // the caller still receives the notes mapped before it.
                    historicalNotes.Add(notes);
                }

                // IsProcessed is set only after every note has been mapped, so a mapping failure
                // leaves the call unprocessed in the log even though CRM replied.
                sysApiCallLog.IsProcessed = true;
                sysApiCallLog.DateProcessed = DateTime.Today;
                sysApiCallLog.Details += "PatientHistoricalNotesGet Successful";

            }
            catch (Exception ex)
            {
                // The stack trace is appended to Details along with the message, so it also goes
                // out in the admin notice.
                sysApiCallLog.Details += "Failure: Unable to process CRM Patient Historical Notes Get. Error: " + ex.Message + ex.StackTrace;

                ListManager.NotifyAdmin("Patient Historical Notes Get Notify Error: " + patientCRMReferenceId + " >>> " + sysApiCallLog.Details);

                ExceptionHandler.ProcessException(ex);
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(sysApiCallLog);
            }

            // Empty when integration is off, inputs are missing, CRM returns no notes, or the call
            // fails before any note is mapped.
            return historicalNotes;
        }



        /// <summary>
        /// Looks up CRM contacts matching any mix of first name, last name, hospital number and
        /// date of birth, and returns them as Patient entities; there is no input check, so a null
        /// patientSearch ends in a caught exception and an empty list.
        /// </summary>
        public static List<Common.Entity.Patient> PatientSearch(PatientSearch patientSearch)
        {
            var patients = new List<Common.Entity.Patient>();

            if (!AppSettingIsDynamicsIntegrationEnabled) return patients;

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientSearch ====================");
                    sb.AppendLine(" patientFirstName: " + patientSearch.FirstName);
                    sb.AppendLine(" patientLastName: " + patientSearch.LastName);
                    sb.AppendLine(" patientPatientHospitalNumber: " + patientSearch.PatientHospitalNumber);
                    // The logged date uses day/month/year order with the raw, unpadded parts.
                    sb.AppendLine(" patientDateOfBirth: " + patientSearch.PatientDOBDay.ToString() + "/" + patientSearch.PatientDOBMonth.ToString() + "/" + patientSearch.PatientDOBYear.ToString());
                    sb.AppendLine(" ================ =================");
                    LogInFile(sb.ToString());
                }
                catch (Exception eNotify)
                {
                    ExceptionHandler.ProcessException(eNotify);
                }
            }

            var sysApiCallLog = new SystemApiCallLog();
            try
            {
                sysApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTSEARCH.ToString()];
                sysApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                sysApiCallLog.AttemptsCount = 1;
                // tempEntityName joins the non-empty search fields, each followed by a dash, then
                // appends the date string, and becomes the log's EntityName.
                var tempEntityName = string.Empty;

                if (!string.IsNullOrEmpty(patientSearch.FirstName))
                {
                    tempEntityName += patientSearch.FirstName;
                    tempEntityName += "-";
                }

                if (!string.IsNullOrEmpty(patientSearch.LastName))
                {
                    tempEntityName += patientSearch.LastName;
                    tempEntityName += "-";
                }

                if (!string.IsNullOrEmpty(patientSearch.PatientHospitalNumber))
                {
                    tempEntityName += patientSearch.PatientHospitalNumber;
                    tempEntityName += "-";
                }

                sysApiCallLog.DateProcessLastAttempted = DateTime.Today;

                //Create an instance of the proxy
                var crmClient = new BusinessLogic.CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                crmClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                crmClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // ref https://msdn.microsoft.com/en-US/library/system.net.servicepointmanager.servercertificatevalidationcallback(v=vs.110).aspx
                ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(CustomCertificateValidation);
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(CustomCertificateValidation);

                var dobString = string.Empty;

                // The date is sent only when day, month and year all render as non-empty text;
                // otherwise dobString stays empty.
                if (!string.IsNullOrEmpty(patientSearch.PatientDOBDay.ToString()))
                {
                    if (!string.IsNullOrEmpty(patientSearch.PatientDOBMonth.ToString()))
                    {
                        if (!string.IsNullOrEmpty(patientSearch.PatientDOBYear.ToString()))
                        {
                            // Parts are zero-padded to DDMMYYYY and then extended; for example,
                            // day 5, month 3 and year 1980 give "05031980" and then
                            // "050319800000".
                            dobString = patientSearch.PatientDOBDay.ToString().PadLeft(2, '0') + patientSearch.PatientDOBMonth.ToString().PadLeft(2, '0') + patientSearch.PatientDOBYear.ToString().PadLeft(4, '0');
                            dobString = dobString + "0000"; //add extended dob part
                        }
                    }
                }

                // With FirstName "Ann", LastName "Lee", no hospital number and that date,
                // EntityName becomes "Ann-Lee-050319800000".
                tempEntityName += dobString;
                // EntityName is capped at 99 characters, and the computed length keeps Substring
                // within the string's end.
                var tempEntityNameLength = tempEntityName.Length > 99 ? 99 : tempEntityName.Length;

                sysApiCallLog.EntityName = tempEntityName.Substring(0, tempEntityNameLength);

                // The same padded dobString is sent to NewPatientCheck, and it is empty when no
                // complete date was given.
                NewPatientData[] newPatientCheckResult = CallAndClose(crmClient, () => crmClient.NewPatientCheck(patientSearch.PatientHospitalNumber, patientSearch.FirstName, patientSearch.LastName, dobString));

                List<NewPatientData> patientSearchResult = new List<NewPatientData>();
                patientSearchResult.AddRange(newPatientCheckResult);
                foreach (var newPatientData in patientSearchResult)
                {
                    var patient = new Common.Entity.Patient();

                    patient.CrmReference = newPatientData.ContactId.ToString();
                    // PatientId and CrmReference both hold the CRM ContactId, since each result is
                    // built only from CRM data.
                    patient.PatientId = newPatientData.ContactId.ToString();
                    patient.FirstName = newPatientData.FirstName;
                    patient.LastName = newPatientData.LastName;
                    patient.PatientHospitalNumber = newPatientData.NHSNumber;
                    patient.Gender = newPatientData.Gender;
                    // The managing trust name and the managing HCP names are carried into
                    // TrustName and the discharge-receiving HCP fields.
                    patient.TrustName = newPatientData.ManagingTrust;
                    patient.DischargeReceivingHcpFirstName = newPatientData.ManagingHCPFirstName;
                    patient.DischargeReceivingHcpLastName = newPatientData.ManagingHCPLastName;
                    patient.EmailAddress = newPatientData.Emailaddress;
                    patient.ContactNumber = newPatientData.ContactNumber;

                    // DateOfBirth is turned into text and parsed back with the invariant culture;
                    // a value that fails to parse throws into the catch, and the caller gets the
                    // patients mapped before it.
                    DateTime newDOB = Convert.ToDateTime(newPatientData.DateOfBirth.ToString(), CultureInfo.InvariantCulture);
                    patient.DateOfBirth = newDOB;


                    patients.Add(patient);
                }

                sysApiCallLog.IsProcessed = true;
                sysApiCallLog.DateProcessed = DateTime.Today;



                sysApiCallLog.Details += "PatientSearch Successful";

            }
            catch (Exception ex)
            {
                sysApiCallLog.Details += "Failure: Unable to process CRM Patient Search. Error: " + ex.Message + ex.StackTrace;

                ListManager.NotifyAdmin("Patient Search Notify Error: >>> " + sysApiCallLog.Details);

                ExceptionHandler.ProcessException(ex);
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(sysApiCallLog);
            }

            return patients;
        }


        /// <summary>
        /// Fetches the order data for one CRM contact and returns it as a list holding at most one
        /// PatientCreateOrder with its products and addresses.
        /// </summary>
        public static List<PatientCreateOrder> PatientCreateOrderGet(string contactId)
        {
            var patientCreateOrder = new List<PatientCreateOrder>();

            if (string.IsNullOrEmpty(contactId)) return patientCreateOrder;

            if (!AppSettingIsDynamicsIntegrationEnabled) return patientCreateOrder;

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientCreateOrder ====================");
                    sb.AppendLine(" Contact Id: " + contactId);
                    sb.AppendLine(" ================ =================");
                    LogInFile(sb.ToString());
                }
                catch (Exception eNotify)
                {
                    ExceptionHandler.ProcessException(eNotify);
                }
            }

            var sysApiCallLog = new SystemApiCallLog();
            try
            {
                sysApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTCREATEORDERGET.ToString()];
                sysApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                sysApiCallLog.AttemptsCount = 1;
                sysApiCallLog.EntityId = contactId;
                sysApiCallLog.DateProcessLastAttempted = DateTime.Today;

                //Create an instance of the proxy
                var crmClient = new BusinessLogic.CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                crmClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                crmClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // ref https://msdn.microsoft.com/en-US/library/system.net.servicepointmanager.servercertificatevalidationcallback(v=vs.110).aspx
                ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(CustomCertificateValidation);
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(CustomCertificateValidation);

                NewOrderRequest getPatientCreateOrder = CallAndClose(crmClient, () => crmClient.OrderRequest(contactId));

                // A null reply returns an empty list; the finally block still saves the log, with
                // IsProcessed left unset.
                if (getPatientCreateOrder == null) return patientCreateOrder;

                var patientMaterials = getPatientCreateOrder.PatientMaterials;
                var moreAddress = getPatientCreateOrder.MoreAddress;

                var patientCreateOrderPatientProducts = new List<PatientProduct>();
                foreach (var patientMaterial in patientMaterials)
                {
                    var patientProduct = new PatientProduct();

                    patientProduct.ProductId = patientMaterial.ProductId;
                    patientProduct.ProductDescription = patientMaterial.ProductName;
                    // Quantity is parsed with int.Parse, so a missing or non-numeric value throws;
                    // because the PatientCreateOrder is only added at the end, the caller then
                    // gets an empty list.
                    patientProduct.PlasticQuantity = int.Parse(patientMaterial.Quantity);


                    // An empty Orderingmultiple defaults to 1, while a non-empty, non-numeric one
                    // throws just like Quantity.
                    if (!string.IsNullOrEmpty(patientMaterial.Orderingmultiple))
                    {
                        patientProduct.OrderingMultiple = int.Parse(patientMaterial.Orderingmultiple);
                    }
                    else
                    {
                        patientProduct.OrderingMultiple = 1;
                    }

                    patientProduct.ProductListNumber = patientMaterial.ProductListNumber;
                    patientProduct.ProductSupplierNumber = patientMaterial.ManufacturerNumber;

                    patientCreateOrderPatientProducts.Add(patientProduct);
                }

                var patientCreateOrderPatientAddresses = new List<PatientAddress>();
                foreach (var itemMoreAddress in moreAddress)
                {
                    var patientAddress = new PatientAddress();

                    patientAddress.AddressLine1 = itemMoreAddress.AddressLine1;
                    patientAddress.AddressLine2 = itemMoreAddress.AddressLine2;
                    patientAddress.AddressLine3 = itemMoreAddress.AddressLine3;
                    patientAddress.PatientAddressId = itemMoreAddress.AddressId;
                    patientAddress.AddressTown = itemMoreAddress.AddressCity;
                    patientAddress.AddressCountryDescription = itemMoreAddress.AddressCountry;
                    patientAddress.AddressPostcode = itemMoreAddress.AddressPostCode;
                    // IsMainAddress text is matched case-insensitively: "true" or "TRUE" become
                    // "1", anything else becomes "0", and null throws.
                    patientAddress.IsMainAddress = itemMoreAddress.IsMainAddress.ToLower() == "true" ? "1" : "0";
                    patientCreateOrderPatientAddresses.Add(patientAddress);
                }

                var patientCreateOrderData = new PatientCreateOrder();
                patientCreateOrderData.PatientProducts = patientCreateOrderPatientProducts;
                patientCreateOrderData.PatientAddresses = patientCreateOrderPatientAddresses;

                // Products and addresses are attached to the single entry only after both loops
                // succeed.
                patientCreateOrder.Add(patientCreateOrderData);

                sysApiCallLog.IsProcessed = true;
                sysApiCallLog.DateProcessed = DateTime.Today;
                sysApiCallLog.Details += "PatientCreateOrder Successful";

            }
            catch (Exception ex)
            {
                sysApiCallLog.Details += "Failure: Unable to process CRM Patient Create Order. Error: " + ex.Message + ex.StackTrace;

                ListManager.NotifyAdmin("Patient Create Order Notify Error: >>> " + sysApiCallLog.Details);

                ExceptionHandler.ProcessException(ex);
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(sysApiCallLog);
            }

            return patientCreateOrder;
        }

        /// <summary>
        /// Follows the same flow as PatientCreateOrderGet but maps the contact's pumps instead of
        /// order materials; the list again holds at most one entry.
        /// </summary>
        public static List<PatientUpliftPump> PatientUpliftPumpGet(string contactId)
        {
            var patientUpliftPump = new List<PatientUpliftPump>();

            if (string.IsNullOrEmpty(contactId)) return patientUpliftPump;

            if (!AppSettingIsDynamicsIntegrationEnabled) return patientUpliftPump;

            if (AppSettingIsDynamicsCrmServiceCallLoggingEnabled)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(" ");
                    sb.AppendLine(" ");
                    sb.AppendLine(" ===PatientUpliftPump ====================");
                    sb.AppendLine(" Contact Id: " + contactId);
                    sb.AppendLine(" ================ =================");
                    LogInFile(sb.ToString());
                }
                catch (Exception eNotify)
                {
                    ExceptionHandler.ProcessException(eNotify);
                }
            }

            var sysApiCallLog = new SystemApiCallLog();
            try
            {
                sysApiCallLog.SystemApiCallTypeId = ListManager.SystemApiCallTypeIdList[EnumSystemApiCallType.CRM_PATIENTUPLIFTPUMPGET.ToString()];
                sysApiCallLog.SystemApiCallEntityTypeId = ListManager.SystemApiCallEntityTypeIdList[EnumSystemApiCallEntityType.PATIENT.ToString()];
                sysApiCallLog.AttemptsCount = 1;
                sysApiCallLog.EntityId = contactId;
                sysApiCallLog.DateProcessLastAttempted = DateTime.Today;

                //Create an instance of the proxy
                var crmClient = new BusinessLogic.CrmWcfIntegrationServiceProxy.EregIntServiceClient();
                crmClient.ClientCredentials.UserName.UserName = AppSettingDynamicsCRMUserName;
                crmClient.ClientCredentials.UserName.Password = AppSettingDynamicsCRMPassword;

                // ref https://msdn.microsoft.com/en-US/library/system.net.servicepointmanager.servercertificatevalidationcallback(v=vs.110).aspx
                ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(CustomCertificateValidation);
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(CustomCertificateValidation);

                NewPumpUpliftRequest getPatientUpliftPump = CallAndClose(crmClient, () => crmClient.PumpUplift(contactId));

                // A null reply returns an empty list, with the log saved but not marked processed.
                if (getPatientUpliftPump == null) return patientUpliftPump;

                var pumpDatas = getPatientUpliftPump.Pumps;
                var moreAddress = getPatientUpliftPump.MoreAddress;

                var patientUpliftPumpPatientProducts = new List<PatientProduct>();
                foreach (var pumpData in pumpDatas)
                {
                    var patientProduct = new PatientProduct();

                    // Pump fields reuse PatientProduct: PumpId becomes ProductId and PumpType the
                    // description, while serial number, pending uplift, awaiting collection and
                    // location status are copied as given.
                    patientProduct.ProductId = pumpData.PumpId;
                    patientProduct.ProductDescription = pumpData.PumpType;
                    patientProduct.PumpSerialNumber = pumpData.SerialNumber;
                    patientProduct.IsPendingPumpUplift = pumpData.IsPendingUplift;
                    patientProduct.AwaitingCollection = pumpData.AwaitingCollection;
                    patientProduct.LocationStatus = pumpData.LocationStatus;


                    patientUpliftPumpPatientProducts.Add(patientProduct);
                }

                var patientUpliftPumpPatientAddresses = new List<PatientAddress>();
                foreach (var itemMoreAddress in moreAddress)
                {
                    var patientAddress = new PatientAddress();

                    patientAddress.AddressLine1 = itemMoreAddress.AddressLine1;
                    patientAddress.AddressLine2 = itemMoreAddress.AddressLine2;
                    patientAddress.AddressLine3 = itemMoreAddress.AddressLine3;
                    patientAddress.PatientAddressId = itemMoreAddress.AddressId;
                    patientAddress.AddressTown = itemMoreAddress.AddressCity;
                    patientAddress.AddressCountryDescription = itemMoreAddress.AddressCountry;
                    // Unlike the order addresses, IsMainAddress is not copied here.
                    patientAddress.AddressPostcode = itemMoreAddress.AddressPostCode;

                    patientUpliftPumpPatientAddresses.Add(patientAddress);
                }

                var patientUpliftPumpData = new PatientUpliftPump();
                patientUpliftPumpData.PatientProducts = patientUpliftPumpPatientProducts;
                patientUpliftPumpData.PatientAddresses = patientUpliftPumpPatientAddresses;

                patientUpliftPump.Add(patientUpliftPumpData);

                sysApiCallLog.IsProcessed = true;
                sysApiCallLog.DateProcessed = DateTime.Today;
                sysApiCallLog.Details += "PatientUpliftPump Successful";

            }
            catch (Exception ex)
            {
                sysApiCallLog.Details += "Failure: Unable to process CRM Patient Uplift Pump. Error: " + ex.Message + ex.StackTrace;

                ListManager.NotifyAdmin("Patient Uplift Pump Notify Error: >>> " + sysApiCallLog.Details);

                ExceptionHandler.ProcessException(ex);
            }
            finally
            {
                LookupDataProvider.SystemApiCallLogSave(sysApiCallLog);
            }

            // Empty when integration is off, contactId is empty, the reply is null, or the call or
            // mapping fails.
            return patientUpliftPump;
        }

    }
}
