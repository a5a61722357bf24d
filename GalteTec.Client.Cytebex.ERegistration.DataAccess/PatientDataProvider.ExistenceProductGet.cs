/*
 * Static read methods on the patient data provider that each call one stored procedure through the
 * Enterprise Library default database and turn the result rows into response codes, identifier
 * strings or entity objects. Each method follows the same order: check its arguments where it
 * does, build the command, apply the shared timeout from UtilityHelper.SetCommandTimeout, add the
 * parameters, then read the first row or all rows. The three existence checks share one reading
 * rule: no row means PatientNotFound, and a row yields the ResponseCode it carries. Apart from the
 * timeout setting and the configured default database, the methods share no state and can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider : DataProviderBase
    {

        /// <summary>
        /// Returns InvalidParameter for a null or empty hospital number without touching the
        /// database; otherwise returns ExistingPatientFound, another code chosen by the procedure,
        /// or PatientNotFound when the procedure returns no row.
        /// </summary>
        public static ResponseCode PatientExistenceCheck(string patientHospitalNumber)
        {
            {
                /* parameter validation */
                if (string.IsNullOrEmpty(patientHospitalNumber))
                {
                    return ResponseCode.InvalidParameter;
                }
            }

            // CreateDatabase with no name uses the default database in the application's data
            // configuration, so each call builds its own Database and command.
            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "PatientExistenceCheck";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                // A configured timeout of 0 is treated as "not set": the command keeps its
                // provider default. This matters because assigning 0 to CommandTimeout in ADO.NET
                // means waiting without limit.
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }

                // The number is upper-cased before EncryptPatientData, so "ab12" and "AB12" send
                // the same value to the procedure. The stored values must have been produced by
                // the same upper-case-then-encrypt step for a match.
                db.AddInParameter(dbCommand, "@PatientHospitalNumber", System.Data.DbType.String, EncryptPatientData(patientHospitalNumber.ToUpper()));
            }
            // The using block disposes the reader on every path, including the early returns
            // inside it.
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // The ResponseCode column text is parsed as an enum name or number. A DBNull
                    // column becomes "" and makes Enum.Parse throw ArgumentException, as does a
                    // name that is not a ResponseCode member. Either branch returns the parsed
                    // code.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.ExistingPatientFound)
                    {
                        return ResponseCode.ExistingPatientFound;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // An empty result set is reported as PatientNotFound, separately from any code
                    // the procedure might return in a row.
                    return ResponseCode.PatientNotFound;
                }
            }
        }

        /// <summary>
        /// Same contract as PatientExistenceCheck but against the CRM-side procedure, which
        /// receives the hospital number in two forms.
        /// </summary>
        public static ResponseCode PatientExistenceCheckCRM(string patientHospitalNumber)
        {
            {
                /* parameter validation */
                if (string.IsNullOrEmpty(patientHospitalNumber))
                {
                    return ResponseCode.InvalidParameter;
                }
            }

            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "PatientExistenceCheckCRM";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }

                // The encrypted parameter gets the upper-cased value, while the plain parameter on
                // the next line keeps the caller's original casing and is not encrypted.
                db.AddInParameter(dbCommand, "@PatientHospitalNumberEncrypt", System.Data.DbType.String, EncryptPatientData(patientHospitalNumber.ToUpper()));
                db.AddInParameter(dbCommand, "@PatientHospitalNumber", System.Data.DbType.String, patientHospitalNumber);
            }
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // Same parsing rule as the other checks: an empty or unknown code name throws
                    // rather than falling through to PatientNotFound.
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.ExistingPatientFound)
                    {
                        return ResponseCode.ExistingPatientFound;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    return ResponseCode.PatientNotFound;
                }
            }
        }

        /// <summary>
        /// Looks a patient up by CRM reference; returns InvalidParameter for null or empty input,
        /// and otherwise follows the same row-to-code rules as the hospital-number checks.
        /// </summary>
        public static ResponseCode PatientCrmReferenceExistenceCheck(string crmReference)
        {
            {
                /* parameter validation */
                if (string.IsNullOrEmpty(crmReference))
                {
                    return ResponseCode.InvalidParameter;
                }
            }

            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "PatientCrmReferenceExistenceCheck";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }


                // Unlike the hospital-number checks, the CRM reference is sent exactly as given:
                // no upper-casing and no encryption.
                db.AddInParameter(dbCommand, "@crmReference", System.Data.DbType.String, crmReference);
            }
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    if ((ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString()) == ResponseCode.ExistingPatientFound)
                    {
                        return ResponseCode.ExistingPatientFound;
                    }
                    else
                    {
                        return (ResponseCode)Enum.Parse(typeof(ResponseCode), dataReader["ResponseCode"].ToString());
                    }
                }
                else
                {
                    // No row from the procedure is reported as PatientNotFound.
                    return ResponseCode.PatientNotFound;
                }
            }


        }



        /// <summary>
        /// Returns the PatientSubmissionStatusId of the first row as text, or "" when the procedure
        /// returns no row. There is no up-front argument check.
        /// </summary>
        public static string PatientSubmissionStatusGet(string patientId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "PatientSubmissionStatusGet";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }

                // For a null or empty patientId the @PatientId parameter is left off entirely. The
                // procedure then runs with whatever default it declares for that parameter, or
                // fails if it has none.
                if (!string.IsNullOrEmpty(patientId))
                    db.AddInParameter(dbCommand, "@PatientId", System.Data.DbType.String, patientId);
            }
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    // ToString on a DBNull column gives "", so a row with a NULL status looks the
                    // same to the caller as no row at all.
                    return dataReader["PatientSubmissionStatusId"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Finds a patient product id from a patient id plus a product CRM reference. It returns ""
        /// when either argument is null or empty, when no row comes back, or when the column is
        /// NULL.
        /// </summary>
        public static string PatientProductSearchPatientProductId(string patientId,string patientProductCrmReference)
        {
            {
                /* parameter validation */
                if (string.IsNullOrEmpty(patientId) || string.IsNullOrEmpty(patientProductCrmReference))
                {
                    return "";
                }
            }

            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "PatientProductSearchPatientProductId";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }
               
                // Both values are sent unchanged; only the first matching row is read.
                db.AddInParameter(dbCommand, "@patientId", System.Data.DbType.String, patientId);
                db.AddInParameter(dbCommand, "@CrmReference", System.Data.DbType.String, patientProductCrmReference);
            }

            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                if (dataReader.Read())
                {
                    return dataReader["PatientProductId"].ToString();
                }
            }
            return ""; 
        }


        /// <summary>
        /// Loads one PatientProduct by id, or returns null when the id is null or empty or the
        /// procedure returns no row. Only the first row is mapped; any further rows are ignored.
        /// </summary>
        public static PatientProduct PatientProductGet(string patientProductId)
        {
            PatientProduct patientProduct = null;

            {
                /* parameter validation */
                if (!string.IsNullOrEmpty(patientProductId))
                {
                    Database db = DatabaseFactory.CreateDatabase();
                    const string sqlCommand = "PatientProductSearch";
                    var dbCommand = db.GetStoredProcCommand(sqlCommand);
                    {
                        int QueryTimeout = 0;
                        QueryTimeout = UtilityHelper.SetCommandTimeout;
                        if (QueryTimeout != 0)
                        {
                            dbCommand.CommandTimeout = QueryTimeout;
                        }

                        db.AddInParameter(dbCommand, "@patientProductId", System.Data.DbType.String, patientProductId);
                    }

                    using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                    {
                        if (dataReader.Read())
                        {

                            // The object is created only once a row exists, which is what keeps
                            // the null result for "not found".
                            patientProduct = new PatientProduct();

                            // String columns go through ToString, so SQL NULLs arrive as "" rather
                            // than null.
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


                            // The reader reports SQL NULL as DBNull.Value. In that case the
                            // nullable property is left unassigned instead of being cast. The
                            // unboxing cast to int? needs the column to hold an Int32; a smallint
                            // or bigint column would throw InvalidCastException.
                            if (dataReader["FeedCasesPerMonth"] != null && dataReader["FeedCasesPerMonth"] != DBNull.Value)
                            {
                                patientProduct.FeedCasesPerMonth = (int?)dataReader["FeedCasesPerMonth"];
                            }
                            if (dataReader["FeedVolumePer24Hours"] != null && dataReader["FeedVolumePer24Hours"] != DBNull.Value)
                            {
                                patientProduct.FeedVolumePer24Hours = (int?)dataReader["FeedVolumePer24Hours"];
                            }
                           

                            patientProduct.PlasticProductFrequencyTypeId = dataReader["PlasticProductFrequencyTypeId"].ToString();
                            patientProduct.PlasticProductFrequencyTypeCrmReference = dataReader["PlasticProductFrequencyTypeCrmReference"].ToString();

                            // Same guarded pattern as the feed fields: PlasticQuantity is set only
                            // when the column has a value.
                            if (dataReader["PlasticQuantity"] != null && dataReader["PlasticQuantity"] != DBNull.Value)
                            {
                                patientProduct.PlasticQuantity = (int?)dataReader["PlasticQuantity"];
                            }
                           

                            patientProduct.ProductListNumber = dataReader["ProductListNumber"].ToString();
                            patientProduct.ProductSupplierNumber = dataReader["ProductSupplierNumber"].ToString();
                            // This is a direct non-nullable cast, so ProductIsCytebexProduct must
                            // never be NULL in the result; a DBNull here throws
                            // InvalidCastException.
                            patientProduct.ProductIsCytebexProduct = (bool)dataReader["ProductIsCytebexProduct"];
                            patientProduct.ProductTypeId = dataReader["ProductTypeId"].ToString();
                            patientProduct.ProductTypeCrmReference = dataReader["ProductTypeCrmReference"].ToString();


                            // Pump delivery fields are optional. Each is assigned only when the
                            // column is present and non-NULL, and the date column must hold a
                            // DateTime for the cast to succeed.
                            if (dataReader["PumpDeliveryDate"] != null && dataReader["PumpDeliveryDate"] != DBNull.Value)
                            {
                                patientProduct.PumpDeliveryDate = (DateTime?)dataReader["PumpDeliveryDate"];
                            }
                            if (dataReader["PumpIsDeliveryRequired"] != null && dataReader["PumpIsDeliveryRequired"] != DBNull.Value)
                            {
                                patientProduct.PumpIsDeliveryRequired = (bool?)dataReader["PumpIsDeliveryRequired"];
                            }
                            if (dataReader["AdditionalPumpDeliveryReason"] != null && dataReader["AdditionalPumpDeliveryReason"] != DBNull.Value)
                            {
                                // The delivery reason is passed through DecryptPatientData only
                                // when it is non-NULL, so an empty column never reaches the
                                // decryption call. PumpSerialNumber, by contrast, is mapped below
                                // without decryption.
                                patientProduct.AdditionalPumpDeliveryReason = DecryptPatientData(dataReader["AdditionalPumpDeliveryReason"].ToString());
                            }
                            // IsAwaitingAcceptance, DateCreated and DateModified use non-nullable
                            // casts, so the procedure must always supply values for them.
                            patientProduct.IsAwaitingAcceptance = (bool)dataReader["IsAwaitingAcceptance"];
                            patientProduct.CrmReference = dataReader["CrmReference"].ToString();
                            patientProduct.PumpSerialNumber = dataReader["PumpSerialNumber"].ToString();
                            patientProduct.CreatedBy = dataReader["CreatedBy"].ToString();
                            patientProduct.ModifiedBy = dataReader["ModifiedBy"].ToString();
                            patientProduct.DateCreated = (DateTime)dataReader["DateCreated"];
                            patientProduct.DateModified = (DateTime)dataReader["DateModified"];
                        }
                    }
                }
            }
            return patientProduct;
        }

        /// <summary>
        /// Loads the first matching row of a patient's historical product, or returns null when
        /// productId is null or empty or no row comes back. Only productId is checked; patientId is
        /// passed on as given.
        /// </summary>
        public static PatientProduct PatientHistoricalProductGet(string patientId, string productId)
        {
            PatientProduct patientProduct = null;

            {
                /* parameter validation */
                if (!string.IsNullOrEmpty(productId))
                {
                    // Builds its command the same way as PatientProductGet, but calls the
                    // historical search procedure with the product and patient ids.
                    Database db = DatabaseFactory.CreateDatabase();
                    const string sqlCommand = "PatientHistoricalProductSearch";
                    var dbCommand = db.GetStoredProcCommand(sqlCommand);
                    {
                        int QueryTimeout = 0;
                        QueryTimeout = UtilityHelper.SetCommandTimeout;
                        if (QueryTimeout != 0)
                        {
                            dbCommand.CommandTimeout = QueryTimeout;
                        }

                        db.AddInParameter(dbCommand, "@ProductId", System.Data.DbType.String, productId);
                        db.AddInParameter(dbCommand, "@PatientId", System.Data.DbType.String, patientId);
                    };

                    using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                    {
                        if (dataReader.Read())
                        {

                            patientProduct = new PatientProduct();

                            // The mapping matches PatientProductGet with two differences:
                            // ProductSupplierNumber and AdditionalPumpDeliveryReason are not read.
                            // Those properties stay unassigned on historical results.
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


                            // NULL feed and plastic quantities leave the nullable properties
                            // unassigned; a non-NULL value must be an Int32 for the unboxing cast.
                            if (dataReader["FeedCasesPerMonth"] != null && dataReader["FeedCasesPerMonth"] != DBNull.Value)
                            {
                                patientProduct.FeedCasesPerMonth = (int?)dataReader["FeedCasesPerMonth"];
                            }
                            if (dataReader["FeedVolumePer24Hours"] != null && dataReader["FeedVolumePer24Hours"] != DBNull.Value)
                            {
                                patientProduct.FeedVolumePer24Hours = (int?)dataReader["FeedVolumePer24Hours"];
                            }


                            patientProduct.PlasticProductFrequencyTypeId = dataReader["PlasticProductFrequencyTypeId"].ToString();
                            patientProduct.PlasticProductFrequencyTypeCrmReference = dataReader["PlasticProductFrequencyTypeCrmReference"].ToString();

                            if (dataReader["PlasticQuantity"] != null && dataReader["PlasticQuantity"] != DBNull.Value)
                            {
                                patientProduct.PlasticQuantity = (int?)dataReader["PlasticQuantity"];
                            }


                            patientProduct.ProductListNumber = dataReader["ProductListNumber"].ToString();
                            // A non-nullable bool cast: a NULL ProductIsCytebexProduct here throws
                            // InvalidCastException, the same rule as in PatientProductGet.
                            patientProduct.ProductIsCytebexProduct = (bool)dataReader["ProductIsCytebexProduct"];
                            patientProduct.ProductTypeId = dataReader["ProductTypeId"].ToString();
                            patientProduct.ProductTypeCrmReference = dataReader["ProductTypeCrmReference"].ToString();


                            if (dataReader["PumpDeliveryDate"] != null && dataReader["PumpDeliveryDate"] != DBNull.Value)
                            {
                                patientProduct.PumpDeliveryDate = (DateTime?)dataReader["PumpDeliveryDate"];
                            }
                            if (dataReader["PumpIsDeliveryRequired"] != null && dataReader["PumpIsDeliveryRequired"] != DBNull.Value)
                            {
                                patientProduct.PumpIsDeliveryRequired = (bool?)dataReader["PumpIsDeliveryRequired"];
                            }

                            // The acceptance flag and the created and modified dates must be
                            // non-NULL, as in PatientProductGet.
                            patientProduct.IsAwaitingAcceptance = (bool)dataReader["IsAwaitingAcceptance"];
                            patientProduct.CrmReference = dataReader["CrmReference"].ToString();
                            patientProduct.PumpSerialNumber = dataReader["PumpSerialNumber"].ToString();
                            patientProduct.CreatedBy = dataReader["CreatedBy"].ToString();
                            patientProduct.ModifiedBy = dataReader["ModifiedBy"].ToString();
                            patientProduct.DateCreated = (DateTime)dataReader["DateCreated"];
                            patientProduct.DateModified = (DateTime)dataReader["DateModified"];
                        }
                    }
                }
            }
            return patientProduct;
        }

        /// <summary>
        /// Returns every uplift-pump row for the patient as a list. The list is empty, never null,
        /// when the procedure returns no rows. patientId is not checked before the call.
        /// </summary>
        public static List<PatientUpliftPump> PatientUpliftPumpGet(string patientId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "PatientUpliftPumpGet";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }
                db.AddInParameter(dbCommand, "@patientId", System.Data.DbType.String, patientId);
            }
            // The list is created before the reader is opened, so a result with no rows still
            // returns an empty list.
            List<PatientUpliftPump> upliftPumps = new List<PatientUpliftPump>();
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    PatientUpliftPump upliftPump = new PatientUpliftPump();
                    // One new PatientUpliftPump is built per row, in the order the procedure
                    // returns them.
                    upliftPump.PatientUpliftPumpId = dataReader["PatientUpliftPumpId"].ToString();
                    upliftPump.PatientId = dataReader["PatientId"].ToString();
                    // UpliftDate and DateCreated are cast without a DBNull check, so a NULL in
                    // either column throws InvalidCastException and ends the whole read.
                    upliftPump.UpliftDate = (DateTime)dataReader["UpliftDate"];
                    // The name-and-address, pump type, serial number and comments columns go
                    // through DecryptPatientData. CancellationReason and the ids are mapped as
                    // plain text.
                    upliftPump.UpliftNameAddress = DecryptPatientData(dataReader["UpliftNameAddress"].ToString());
                    // The result columns PumpId and PumpType fill the ProductId and
                    // ProductDescription properties, and UpliftStatusId fills
                    // PatientUpliftPumpStatusId. The column names and property names differ on
                    // purpose.
                    upliftPump.ProductId = dataReader["PumpId"].ToString();
                    upliftPump.ProductDescription = DecryptPatientData(dataReader["PumpType"].ToString());
                    upliftPump.PumpSerialNumber = DecryptPatientData(dataReader["PumpSerialNumber"].ToString());
                    upliftPump.Comments = DecryptPatientData(dataReader["Comments"].ToString());
                    upliftPump.DateCreated = (DateTime)dataReader["DateCreated"];
                    upliftPump.PatientUpliftPumpStatusId = dataReader["UpliftStatusId"].ToString();
                    upliftPump.PatientUpliftPumpStatusDescription = dataReader["PatientUpliftPumpStatusDescription"].ToString();
                    upliftPump.CancellationReason = dataReader["CancellationReason"].ToString();
                    upliftPumps.Add(upliftPump);
                }
            };
            return upliftPumps;
        }

        /// <summary>
        /// Runs the holiday procedure with no parameters and returns one PatientUpliftPump per row,
        /// with only HolidayDate set. It compares nothing itself; it only returns the dates.
        /// </summary>
        public static List<PatientUpliftPump> CheckValidUpliftDate()
        {
            Database db = DatabaseFactory.CreateDatabase();
            const string sqlCommand = "CheckHolidayForPumpUpLift";
            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            {
                int QueryTimeout = 0;
                QueryTimeout = UtilityHelper.SetCommandTimeout;
                if (QueryTimeout != 0)
                {
                    dbCommand.CommandTimeout = QueryTimeout;
                }
            }
            // An empty result gives an empty list rather than null.
            List<PatientUpliftPump> upliftPumps = new List<PatientUpliftPump>();
            using (IDataReader dataReader = db.ExecuteReader(dbCommand))
            {
                while (dataReader.Read())
                {
                    PatientUpliftPump upliftPump = new PatientUpliftPump();
                    // HolidayDate is cast without a DBNull check, so every row must carry a
                    // non-NULL DateTime; a NULL throws InvalidCastException.
                    upliftPump.HolidayDate = (DateTime)dataReader["HolidayDate"];
                    upliftPumps.Add(upliftPump);
                }
            };
            // All other properties of each returned object are left unassigned, so callers should
            // read only HolidayDate from these objects.
            return upliftPumps;
        }
    }
}
