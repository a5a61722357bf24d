/*
 * Static data-access methods that read and write patient emails, product records, referral
 * activities and related lookups through stored procedures. Each database method creates the
 * configured default database and builds a stored-procedure command, and most of them override its
 * timeout with UtilityHelper.SetCommandTimeout when that value is nonzero. Optional inputs that
 * are null or empty are left off the command rather than sent as nulls. Results come back as
 * filled entities, DataTables, strings, or a ResponseCode parsed from the procedure's first row.
 * No fields are shared, so calls are independent. Text going in is encrypted and user names coming
 * out are decrypted with base-class helpers.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;

using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;

using Lucene.Net.Documents;

using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Data methods for the patient functionality
    /// </summary>
    public partial class PatientDataProvider : DataProviderBase
    {

        #region GetEmailContent

        /// <summary>
        /// Email content in html format
        /// </summary>
        /// <param name="emailAuditId">Email Audit Id</param>
        public static EmailAudit PatientEmailAuditGet(string emailAuditId)
        {
            // Created up front so callers always get an object. When the procedure returns no row,
            // every property keeps its default rather than the method returning null.
            EmailAudit emailAudit = new EmailAudit();

            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = null;

            dbCommand = database.GetStoredProcCommand("EmailAuditGet");

            int cmdTimeout = 0;
            // A zero from the shared setting means no override, so the provider's default command
            // timeout stays in force; the same rule applies wherever this check appears below.
            cmdTimeout = UtilityHelper.SetCommandTimeout;
            if (cmdTimeout != 0)
            {
                dbCommand.CommandTimeout = cmdTimeout;
            }
            // With no id the parameter is omitted entirely, so what comes back depends on how the
            // procedure treats a missing @EmailAuditId.
            if (!string.IsNullOrEmpty(emailAuditId))
            {
                database.AddInParameter(dbCommand, "@EmailAuditId", DbType.String, emailAuditId);
            }
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Every row overwrites the same object, so if several rows come back the last one
                // wins. ToString turns a DBNull column into an empty string, but DateCreated is
                // cast directly and must hold a value.
                while (dataReader.Read())
                {
                    emailAudit.EmailAuditId = dataReader["EmailAuditId"].ToString();
                    emailAudit.MailSubject = dataReader["MailSubject"].ToString();
                    emailAudit.MailTo = dataReader["MailTo"].ToString();
                    emailAudit.MailCc = dataReader["MailCc"].ToString();
                    emailAudit.MailBcc = dataReader["MailBcc"].ToString();
                    emailAudit.MailFrom = dataReader["MailFrom"].ToString();
                    emailAudit.MailContent = dataReader["MailContent"].ToString();
                    emailAudit.DateCreated = (DateTime)dataReader["DateCreated"];
                }
            }
            return emailAudit;
        }

        #endregion

        #region Review CP ons

        /// <summary>
        /// Get the Patient Review ONSProgress Search
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        /// <returns>
        /// A table of review progress rows
        /// </returns>
        public static DataTable PatientReviewONSProgressSearch(string patientId)
        {
            // Returns null, not an empty table, for a missing id, so callers must test for null
            // before reading rows.
            if (string.IsNullOrEmpty(patientId))
            {
                return null;
            }
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = null;

            DataTable dtSearchList = new DataTable();
            
            // The four columns are untyped strings and every value is copied in via ToString.
            // Dates, BMI and weight therefore arrive as text in whatever form the reader's values
            // format to, and a DBNull becomes an empty string.
            dtSearchList.Columns.Add("CPDateCreated");
            dtSearchList.Columns.Add("CPBMI");
            dtSearchList.Columns.Add("CPWeight");
            dtSearchList.Columns.Add("CPONSProducts");

            dbCommand = database.GetStoredProcCommand("PatientReviewONSProgressSearch");
            if (!string.IsNullOrEmpty(patientId))
            {
                database.AddInParameter(dbCommand, "@patientId", DbType.String, patientId);
            }

            using (System.Data.IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    // One output row is added per reader row, in the order the procedure returns
                    // them.
                    DataRow dr= dtSearchList.NewRow();

                    dr["CPDateCreated"] = dataReader["CPDateCreated"].ToString();
                    dr["CPBMI"] = dataReader["CPBMI"].ToString();
                    dr["CPWeight"] = dataReader["CPWeight"].ToString();
                    dr["CPONSProducts"] = dataReader["CPONSProducts"].ToString();

                    dtSearchList.Rows.Add(dr);

                }
            }

            // When the procedure finds nothing, the result is an empty table that still has its
            // four columns; only an empty patientId yields null.
            return dtSearchList;
        }
        #endregion

        #region PatientProductSavePUMPWebService

        /// <summary>
        /// Create or update a Patient Product record via PUMP
        /// </summary>
        /// <param name="patientProduct">patientProduct object</param>
        /// <returns>ResponseCode</returns>
        public static ResponseCode PatientProductSavePUMPWebService(PatientProduct patientProduct,string userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "PatientProductSavePUMPWebService";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeout = 0;

            commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // patientProduct must not be null, because it is dereferenced here without a check.
            // The key is sent only when the product already carries one, so a new product reaches
            // the procedure without @PatientProductId.
            if (!string.IsNullOrEmpty(patientProduct.PatientProductId))
            {
                database.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientProduct.PatientProductId);
            }
            // These three identifiers are always sent, even when empty or null, unlike the
            // optional fields that follow.
            database.AddInParameter(dbCommand, "@CrmReference", DbType.String, patientProduct.CrmReference);
            database.AddInParameter(dbCommand, "@ProductId", DbType.String, patientProduct.ProductId);
            database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientProduct.PatientId);

            // Nullable numbers, dates and flags are added only when they have a value. Otherwise
            // the procedure receives no parameter for them at all, rather than an explicit null.
            if (patientProduct.FeedCasesPerMonth.HasValue)
            {
                database.AddInParameter(dbCommand, "@FeedCasesPerMonth", DbType.Int32, patientProduct.FeedCasesPerMonth);
            }
            if (patientProduct.FeedVolumePer24Hours.HasValue)
            {
                database.AddInParameter(dbCommand, "@FeedVolumePer24Hours", DbType.Int32, patientProduct.FeedVolumePer24Hours);
            }
            if (!string.IsNullOrEmpty(patientProduct.FeedVolumeInformation))
            {
                database.AddInParameter(dbCommand, "@FeedVolumeInformation", DbType.String, patientProduct.FeedVolumeInformation);
            }
            if (!string.IsNullOrEmpty(patientProduct.PlasticProductFrequencyTypeId))
            {
                database.AddInParameter(dbCommand, "@PlasticProductFrequencyTypeId", DbType.String, patientProduct.PlasticProductFrequencyTypeId);
            }
            if (patientProduct.PlasticQuantity.HasValue)
            {
                database.AddInParameter(dbCommand, "@PlasticQuantity", DbType.Int32, patientProduct.PlasticQuantity);
            }
            if (patientProduct.PumpDeliveryDate.HasValue)
            {
                database.AddInParameter(dbCommand, "@PumpDeliveryDate", DbType.DateTime, patientProduct.PumpDeliveryDate);
            }
            if (patientProduct.PumpIsDeliveryRequired.HasValue)
            {
                database.AddInParameter(dbCommand, "@PumpIsDeliveryRequired", DbType.Boolean, patientProduct.PumpIsDeliveryRequired);
            }
            if (!string.IsNullOrEmpty(patientProduct.PumpSerialNumber))
            {
                database.AddInParameter(dbCommand, "@PumpSerialNumber", DbType.String, patientProduct.PumpSerialNumber);
            }
            if (!string.IsNullOrEmpty(patientProduct.PatientAddressId))
            {
                database.AddInParameter(dbCommand, "@PatientAddressId", DbType.String, patientProduct.PatientAddressId);
            }
            // ProductTypeId, IsAwaitingAcceptance and the calling user's id are always sent;
            // userId is the only input that does not come from patientProduct.
            database.AddInParameter(dbCommand, "@ProductTypeId", DbType.String, patientProduct.ProductTypeId);
            database.AddInParameter(dbCommand, "@IsAwaitingAcceptance", DbType.Boolean, patientProduct.IsAwaitingAcceptance);
            database.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            if (!string.IsNullOrEmpty(patientProduct.AdditionalPumpDeliveryReason))
            {
                // The free-text reason is passed through EncryptPatientData, so the procedure
                // receives the encrypted form, not the text the caller supplied.
                database.AddInParameter(dbCommand, "@AdditionalPumpDeliveryReason", DbType.String, EncryptPatientData(patientProduct.AdditionalPumpDeliveryReason));
            }
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                // Only the first row is read. Its ResponseCode column text is parsed into the enum
                // by name or number, and text that matches neither makes Enum.Parse throw.
                if (dataReader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        // On success the id the procedure returns is written back into the
                        // caller's object, so after a create the same instance carries its new
                        // PatientProductId.
                        patientProduct.PatientProductId = dataReader["PatientProductId"].ToString();
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
                // An empty result set is reported as NoResults, and patientProduct is left
                // unchanged.
                return ResponseCode.NoResults;
            }
        }

        #endregion

        #region PatientProductGetWebService

        /// <summary>
        /// Get Patient Product 
        /// </summary>
        /// <param name="patientProductId">System.String</param>
        /// <returns>PatientProduct</returns>
        public static PatientProduct PatientProductGetWebService(string patientProductId)
        {
            // Stays null both for an empty id, where no database call is made, and when the
            // procedure returns no row.
            PatientProduct patientProduct = null;
            
            if (!string.IsNullOrEmpty(patientProductId))
            {
                Database database = DatabaseFactory.CreateDatabase();
                string commandName = "PatientProductSearchWebService";
                DbCommand dbCommand = database.GetStoredProcCommand(commandName);

                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;

                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }
                // Despite the procedure's search name, it is used here as a single-record lookup:
                // only the first row of the result is mapped.
                database.AddInParameter(dbCommand, "@patientProductId", DbType.String, patientProductId);

                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    if (dataReader.Read())
                    {
                        patientProduct = new PatientProduct();
                        patientProduct.PatientProductId = dataReader["PatientProductId"].ToString();
                        patientProduct.ProductDescription = dataReader["ProductDescription"].ToString();
                        patientProduct.ProductId = dataReader["ProductId"].ToString();
                        patientProduct.ProductCrmReference = dataReader["ProductCrmReference"].ToString();
                        patientProduct.ProductSubCategoryId = dataReader["ProductSubCategoryId"].ToString();
                        patientProduct.ProductSubCategoryDescription = dataReader["ProductSubCategoryDescription"].ToString();
                        patientProduct.ProductSubCategoryCrmReference = dataReader["ProductSubCategoryCrmReference"].ToString();
                        patientProduct.ProductCategoryDescription = dataReader["ProductCategoryDescription"].ToString();
                        patientProduct.ProductCategoryCrmReference = dataReader["ProductCategoryCrmReference"].ToString();
                        patientProduct.PatientId = dataReader["PatientId"].ToString();
                        patientProduct.PatientAddressId = dataReader["PatientAddressId"].ToString();
                        patientProduct.PatientAddressTypeDescription = dataReader["PatientAddressTypeDescription"].ToString();
                        patientProduct.PatientAddressTypeId = dataReader["PatientAddressTypeId"].ToString();
                        patientProduct.FeedVolumeInformation = dataReader["FeedVolumeInformation"].ToString();
                        
                        // The nullable numeric fields are set only when the column is not DBNull,
                        // so a missing value leaves the property without a value rather than
                        // making it zero. The cast expects the column to be a 32-bit int.
                        if (dataReader["FeedCasesPerMonth"] != null && dataReader["FeedCasesPerMonth"] != DBNull.Value)
                        {
                            patientProduct.FeedCasesPerMonth = (int)dataReader["FeedCasesPerMonth"];
                        }
                        
                        if (dataReader["FeedVolumePer24Hours"] != null && dataReader["FeedVolumePer24Hours"] != DBNull.Value)
                        {
                            patientProduct.FeedVolumePer24Hours = (int)dataReader["FeedVolumePer24Hours"];
                        }
                        
                        patientProduct.PlasticProductFrequencyTypeId = dataReader["PlasticProductFrequencyTypeId"].ToString();
                        patientProduct.PlasticProductFrequencyTypeCrmReference = dataReader["PlasticProductFrequencyTypeCrmReference"].ToString();
                        
                        if (dataReader["PlasticQuantity"] != null && dataReader["PlasticQuantity"] != DBNull.Value)
                        {
                            patientProduct.PlasticQuantity = (int)dataReader["PlasticQuantity"];
                        }
                        patientProduct.ProductListNumber = dataReader["ProductListNumber"].ToString();
                        // These flags and dates are cast directly, so a DBNull in
                        // ProductIsCytebexProduct, IsAwaitingAcceptance, DateCreated or
                        // DateModified throws InvalidCastException.
                        patientProduct.ProductIsCytebexProduct = (bool)dataReader["ProductIsCytebexProduct"];
                        patientProduct.ProductTypeId = dataReader["ProductTypeId"].ToString();
                        patientProduct.ProductTypeCrmReference = dataReader["ProductTypeCrmReference"].ToString();
                        
                        // The optional pump fields follow the same pattern: a DBNull leaves
                        // PumpDeliveryDate and PumpIsDeliveryRequired without a value.
                        if (dataReader["PumpDeliveryDate"] != null && dataReader["PumpDeliveryDate"] != DBNull.Value)
                        {
                            patientProduct.PumpDeliveryDate = (DateTime)dataReader["PumpDeliveryDate"];
                        }
                        if (dataReader["PumpIsDeliveryRequired"] != null && dataReader["PumpIsDeliveryRequired"] != DBNull.Value)
                        {
                            patientProduct.PumpIsDeliveryRequired = (bool)dataReader["PumpIsDeliveryRequired"];
                        }
                        
                        patientProduct.IsAwaitingAcceptance = (bool)dataReader["IsAwaitingAcceptance"];
                        patientProduct.CrmReference = dataReader["CrmReference"].ToString();
                        patientProduct.PumpSerialNumber = dataReader["PumpSerialNumber"].ToString();
                        // CreatedBy and ModifiedBy are returned as stored, with no decryption,
                        // unlike the names handled in PatientTaskListData and
                        // GetReceivingHCPForActivity.
                        patientProduct.CreatedBy = dataReader["CreatedBy"].ToString();
                        patientProduct.ModifiedBy = dataReader["ModifiedBy"].ToString();
                        patientProduct.DateCreated = (DateTime)dataReader["DateCreated"];
                        patientProduct.DateModified = (DateTime)dataReader["DateModified"];
                    }
                }
            }
            
            return patientProduct;
        }

        #endregion

        #region patientreferralvisit
        #region PatientReferralActivitySave
        /// <summary>
        /// Save PatientReferralActivity
        /// </summary>
        /// <param name="referralActivity">PatientReferralActivity</param>
        /// <returns>ActivityId</returns>
        public static string PatientReferralActivitySave(PatientReferralActivity referralActivity)
        {
            // Empty string is the failure value. It is returned for a non-success code, for no
            // row, or for a blank ActivityId, so an empty result is the only sign the save
            // produced no id.
            string activityId = string.Empty;

            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "PatientReferralActivityCreate";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeout = 0;

            commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // With a null referralActivity no parameters are added, and the procedure is still
            // executed without any.
            if (referralActivity != null)
            {
                database.AddInParameter(dbCommand, "@Requestor", DbType.String, referralActivity.Requestor);
                database.AddInParameter(dbCommand, "@RequestorPosition", DbType.String, referralActivity.RequestorPosition);
                // Requestor and trust ids are lower-cased before sending and omitted when empty,
                // so the procedure always sees them in one casing.
                if (!string.IsNullOrEmpty(referralActivity.requestorid))
                {
                    database.AddInParameter(dbCommand, "@RequestorId", DbType.String, referralActivity.requestorid.ToLower());
                }
                if (!string.IsNullOrEmpty(referralActivity.requestortrustid))
                {
                    database.AddInParameter(dbCommand, "@RequestorTrustid", DbType.String, referralActivity.requestortrustid.ToLower());
                }
                database.AddInParameter(dbCommand, "@ReceivingANAId", DbType.String, referralActivity.ReceivingANAId);
                database.AddInParameter(dbCommand, "@ActivitySource", DbType.String, referralActivity.ActivitySource);
                database.AddInParameter(dbCommand, "@ActivityRecipientType", DbType.String, referralActivity.ActivityRecipientType);
                database.AddInParameter(dbCommand, "@ActivityRecipientId", DbType.String, referralActivity.ActivityRecipientId);
                database.AddInParameter(dbCommand, "@ActivityType", DbType.String, referralActivity.ActivityType);
                // DateRequiredBy is a string that must match dd/MM/yyyy HH:mm exactly: two-digit
                // day, two-digit month, four-digit year, a space, then 24-hour hours and minutes.
                // The invariant culture keeps parsing independent of server locale. Any other
                // shape, such as a missing time or a single-digit day, throws FormatException
                // before the procedure runs.
                database.AddInParameter(dbCommand, "@DateRequiredBy", DbType.DateTime, DateTime.ParseExact(referralActivity.DateRequiredBy, "dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture));

                // The KPI and out-of-office values go through Convert.ToBoolean, so whatever they
                // hold must convert. A bool works, and so do the strings True and False in any
                // casing; other text throws FormatException, and a null string becomes false.
                database.AddInParameter(dbCommand, "@IsKpiRelated", DbType.Boolean, Convert.ToBoolean(referralActivity.IsKPIRelated));
                database.AddInParameter(dbCommand, "@KpiReason", DbType.String, referralActivity.KPIReason);
                database.AddInParameter(dbCommand, "@IsWithinKpiTimeframe", DbType.Boolean, Convert.ToBoolean(referralActivity.IsWithinKPITimeFrame));
                database.AddInParameter(dbCommand, "@IsOutOfOffice", DbType.Boolean, Convert.ToBoolean(referralActivity.IsOutOfOffice));
                database.AddInParameter(dbCommand, "@ReasonForReferral", DbType.String, referralActivity.ReasonForReferral);
                // The activity's CreatedBy is sent as the logged-in user's id.
                database.AddInParameter(dbCommand, "@LoggedUserId", DbType.String, referralActivity.CreatedBy);
                database.AddInParameter(dbCommand, "@AdditionalInfo", DbType.String, referralActivity.AdditionalInfo);
            }

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // The ActivityId is taken only on success and only when the column is
                    // non-empty. Convert.ToString turns a DBNull into an empty string, which fails
                    // that check and leaves the empty result.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(dataReader["ActivityId"])))
                        {
                            activityId = Convert.ToString(dataReader["ActivityId"]);
                        }
                    }
                }
            }
            return activityId;
        }
        #endregion

        # region PatientReferralCreate
        /// <summary>
        /// patientreferral data creation
        /// </summary>
        /// <param name="patientReferral"></param>
        public static ResponseCode PatientReferralCreate(PatientReferralData patientReferral)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "PatientReferralCreate";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeout = 0;

            commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // A null patientReferral sends the procedure no parameters at all. Otherwise every
            // field is sent, null or not, with none of the empty-value omission used elsewhere in
            // this class.
            if (patientReferral != null)
            {
                // ActivityId is the key the referral is stored against. It carries the same name
                // as the id PatientReferralActivitySave returns and the key
                // GetPatientReferralDetails passes.
                database.AddInParameter(dbCommand, "@ActivityId", DbType.String, patientReferral.ActivityId);
                database.AddInParameter(dbCommand, "@PatientId", DbType.String, patientReferral.PatientId);
                database.AddInParameter(dbCommand, "@FeedProductName", DbType.String, patientReferral.FeedProductName);
                database.AddInParameter(dbCommand, "@FeedProductList", DbType.String, patientReferral.FeedProductList);
                database.AddInParameter(dbCommand, "@FeedVolume24Hrs", DbType.String, patientReferral.FeedVolume24Hrs);
                database.AddInParameter(dbCommand, "@FeedRate24Hrs", DbType.String, patientReferral.FeedRate24Hrs);
                // The three enteral feeding tube parameters receive the entity's Id properties, so
                // the procedure gets ids under parameter names that lack the Id suffix.
                database.AddInParameter(dbCommand, "@EnteralFeedingTubeOption", DbType.String, patientReferral.EnteralFeedingTubeOptionsId);
                database.AddInParameter(dbCommand, "@ReasonForReferral", DbType.String, patientReferral.ReasonForReferral);
                database.AddInParameter(dbCommand, "@EnteralFeedingTubeActivity", DbType.String, patientReferral.EnteralFeedingTubeActivityId);
                database.AddInParameter(dbCommand, "@EnteralFeedingTube", DbType.String, patientReferral.EnteralFeedingTubesId);
                database.AddInParameter(dbCommand, "@TubeType", DbType.String, patientReferral.TubeType);
                database.AddInParameter(dbCommand, "@TubeManufacturer", DbType.String, patientReferral.TubeManufacturer);
                database.AddInParameter(dbCommand, "@TubeSize", DbType.String, patientReferral.TubeSize);
                database.AddInParameter(dbCommand, "@TubeSite", DbType.String, patientReferral.TubeSite);
                // Dates here are sent as DbType.String in whatever format the entity holds, unlike
                // PatientReferralActivitySave, which parses its date before sending.
                database.AddInParameter(dbCommand, "@DateInserted", DbType.String, patientReferral.DateInserted);
                database.AddInParameter(dbCommand, "@DateToBeInserted", DbType.String, patientReferral.DateToBeInserted);
                database.AddInParameter(dbCommand, "@TypeOfWater", DbType.String, patientReferral.TypeOfWater);
                database.AddInParameter(dbCommand, "@SyringePolicy", DbType.String, patientReferral.SyringePolicy);
                database.AddInParameter(dbCommand, "@GravityFeeding", DbType.Boolean, patientReferral.GravityFeeding);
                database.AddInParameter(dbCommand, "@BolusFeeding", DbType.Boolean, patientReferral.BolusFeeding);
                database.AddInParameter(dbCommand, "@PumpFeeding", DbType.Boolean, patientReferral.PumpFeeding);
                database.AddInParameter(dbCommand, "@GravityBolusTrainingRequired", DbType.Boolean, patientReferral.GravityBolusTrainingRequired);
                database.AddInParameter(dbCommand, "@PumpTrainingRequired", DbType.Boolean, patientReferral.PumpTrainingRequired);
                database.AddInParameter(dbCommand, "@TubeCareTrainingRequired", DbType.Boolean, patientReferral.TubeCareTrainingRequired);
                database.AddInParameter(dbCommand, "@NPSARedFlagAdviceRequired", DbType.Boolean, patientReferral.NPSARedFlagAdviceRequired);
                database.AddInParameter(dbCommand, "@StomaSiteCheck", DbType.Boolean, patientReferral.StomaSiteCheck);
                database.AddInParameter(dbCommand, "@TubeCheck", DbType.Boolean, patientReferral.TubeCheck);
                database.AddInParameter(dbCommand, "@ReviewVisit", DbType.Boolean, patientReferral.ReviewVisit);
                database.AddInParameter(dbCommand, "@TroubleShootVisit", DbType.Boolean, patientReferral.TroubleShootVisit);
                database.AddInParameter(dbCommand, "@TroubleShootVisitFor", DbType.String, patientReferral.TroubleShootVisitFor);
                database.AddInParameter(dbCommand, "@DeviceChange", DbType.Boolean, patientReferral.DeviceChange);
                database.AddInParameter(dbCommand, "@FirstTubeChange", DbType.Boolean, patientReferral.FirstTubeChange);
                database.AddInParameter(dbCommand, "@NewTubeType", DbType.String, patientReferral.NewTubeType);
                database.AddInParameter(dbCommand, "@NewTubeManufacturer", DbType.String, patientReferral.NewTubeManufacturer);
                database.AddInParameter(dbCommand, "@NewTubeSize", DbType.String, patientReferral.NewTubeSize);
                database.AddInParameter(dbCommand, "@DateChangeRequired", DbType.String, patientReferral.DateChangeRequired);
                database.AddInParameter(dbCommand, "@OtherCauseForPatientVisit", DbType.String, patientReferral.OtherCauseForPatientVisit);
                database.AddInParameter(dbCommand, "@AdditionalInfo", DbType.String, patientReferral.AdditionalInfo);
            }

            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // Response handling matches PatientProductSavePUMPWebService: the first row's
                    // ResponseCode is returned as parsed, and an empty result becomes NoResults.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.Success)
                    {
                        return ResponseCode.Success;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
                return ResponseCode.NoResults;
            }
        }
        #endregion

        #region patientreferralCreation
        /// <summary>
        /// Gets the patientreferral mapping details
        /// </summary>
        /// <returns>System.DataTable</returns>
        public static DataTable GetPatientReferralDetails(string activityId)
        {
            DataTable referralActivityMappingDetails = new DataTable();
            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "PatientReferralDetailsGet";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeout = 0;

            commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            // An empty activityId omits the parameter, so the procedure runs without a filter
            // value.
            if (!string.IsNullOrEmpty(activityId))
            {
                database.AddInParameter(dbCommand, "@ActivityId", DbType.String, activityId);
            }

            // Tables[0] requires the procedure to return at least one result set. The table comes
            // back with whatever columns the procedure selects, not a fixed schema.
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }

        #endregion
        #endregion

        #region Patient Task List Data
        public static DataTable PatientTaskListData(string patientid)
        {
            DataTable dtpatientTaskList = new DataTable();
            Database database = DatabaseFactory.CreateDatabase();
            // No timeout override is applied to this command, so it runs under the default command
            // timeout, unlike most methods here.
            DbCommand dbCommand = database.GetStoredProcCommand("p_GetPatientActivityList");

            if (!string.IsNullOrEmpty(patientid))
            {
                database.AddInParameter(dbCommand, "@patientid", DbType.String, patientid);
            }

            // The first result set is used as the task list, and its CreatedBy values are
            // rewritten in place below.
            dtpatientTaskList = database.ExecuteDataSet(dbCommand).Tables[0];

            if (dtpatientTaskList != null && dtpatientTaskList.Rows.Count > 0)
            {
                foreach (DataRow myRow in dtpatientTaskList.AsEnumerable())
                {
                    // CreatedBy is expected to hold two encrypted tokens separated by a single
                    // space, first name then last name. Each token is decrypted separately and the
                    // two are rejoined with one space, so a value "A B" becomes
                    // DecryptUserData("A") + " " + DecryptUserData("B"). Only the first two tokens
                    // are used.
                    if (!string.IsNullOrEmpty(Convert.ToString(myRow["CreatedBy"])))
                    {
                        string firstname = DecryptUserData((Convert.ToString(myRow["CreatedBy"]).Split(' ')[0]));
                        string lastname = DecryptUserData((Convert.ToString(myRow["CreatedBy"]).Split(' ')[1]));
                        myRow["CreatedBy"] = firstname + " " + lastname;
                        // AcceptChanges after each edit marks the rewritten rows as unchanged, so
                        // the returned table reports no pending modifications and the decrypted
                        // names look like loaded data.
                        dtpatientTaskList.AcceptChanges();
                    }
                }
            }

            // Rows with an empty or DBNull CreatedBy are returned as they were read.
            return dtpatientTaskList;
        }
        #endregion

        #region Get User Id from ANA Table
        /// <summary>
        /// Get the User Id 
        /// </summary>
        /// <param name="dischargeANAId">discharge ANAId</param>
        /// <returns></returns>
        public static DataTable GetUserIdForANA(string dischargeANAId)
        {
            DataTable dt = new DataTable();

            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "ANAUserIdGet";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // Without a discharge ANA id the parameter is omitted and the procedure decides what
            // to return. The result is its first result set, unmodified.
            if (!string.IsNullOrEmpty(dischargeANAId))
            {
                database.AddInParameter(dbCommand, "@DischargeANAId", DbType.String, dischargeANAId);
            }
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }
        #endregion

        #region Get trust timings
        /// <summary>
        /// Get the trust timings
        /// </summary>
        /// <param name="trustId">trust id</param>
        /// <returns></returns>
        public static DataTable GetTrustTimings(string trustId)
        {
            DataTable dt = new DataTable();

            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "TrustTimingsGet";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeOut = 0;

            commandTimeOut = UtilityHelper.SetCommandTimeout;
            if (commandTimeOut != 0)
            {
                dbCommand.CommandTimeout = commandTimeOut;
            }
            // An empty trustId leaves @TrustId off, as in GetUserIdForANA, and the first result
            // set is returned as is.
            if (!string.IsNullOrEmpty(trustId))
            {
                database.AddInParameter(dbCommand, "@TrustId", DbType.String, trustId);
            }
            return database.ExecuteDataSet(dbCommand).Tables[0];
        }
        #endregion

        #region GetConfigurationValue
        /// <summary>
        /// Get configuration value from config file by the key passed
        /// </summary>
        /// <param name="configurationKey">configuration key in the config file</param>
        /// <returns>value</returns>
        public static string GetConfigurationValue(string configurationKey)
        {
            string value = "";
            // A missing key yields an empty string rather than null, so callers cannot tell an
            // absent setting from one set to empty.
            if (ConfigurationManager.AppSettings[configurationKey] != null)
            {
                value = ConfigurationManager.AppSettings[configurationKey].ToString();
            }
            return value;
        }

        #endregion

        #region Reciving HCP for Activity

        /// <summary>
        /// gets the receiving hcp for activity
        /// </summary>
        /// <param name="activityid"></param>
        public static string GetReceivingHCPForActivity(string activityid)
        {
            // Starts empty, so an activity with no matching row returns an empty string.
            string name = "";
            Database database = DatabaseFactory.CreateDatabase();
            string commandName = "p_GetReceivingHCPForActivity";
            DbCommand dbCommand = database.GetStoredProcCommand(commandName);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;

            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }
            if (!string.IsNullOrEmpty(activityid))
            {
                database.AddInParameter(dbCommand, "@activityid", DbType.String, activityid);
            }
            string decryptedlastname = "";
            // Each row's first and last names are decrypted and joined with a space. If several
            // rows come back, only the last row's name is returned.
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    string decryptedfirstname = DataProviderBase.DecryptUserData(dataReader["Firstname"].ToString());
                    decryptedlastname = DataProviderBase.DecryptUserData(dataReader["LastName"].ToString());
                    name = decryptedfirstname + " " + decryptedlastname;
                }
            }
            return name;
        }

        #endregion

    }
}
