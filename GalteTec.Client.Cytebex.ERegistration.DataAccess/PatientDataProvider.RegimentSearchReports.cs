/*
 * Runs the reporting and search stored procedures for patients and returns their rows as DataSets,
 * DataTables, dictionaries or typed lists. Every method follows the same steps: get the default
 * Enterprise Library Database, build a stored-procedure command, apply the shared timeout from
 * UtilityHelper, add parameters, then either hand back the raw result or map each reader row into
 * an entity. Names and hospital numbers pass through DecryptPatientData on the way out, and staff
 * names pass through DecryptUserData. The methods share no state, so they can be called in any
 * order.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class PatientDataProvider:DataProviderBase
    {
        /// <summary>
        /// This methid used to Patient Regiment search.
        /// </summary>
        public static DataSet PatientRegimentSearch(string patientId)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            DbCommand dbCMD = null;
            // The procedure is looked up by name in the configured database, so renaming it there
            // means changing this string too.
            dbCMD = db.GetStoredProcCommand("PatientRegimentSearch");

            // A SetCommandTimeout of zero leaves the command's own default timeout in place. Any
            // other value replaces it, for example 120 gives the procedure 120 seconds before the
            // call fails. The same rule is repeated in every method below.
            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
               dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            db.AddInParameter(dbCMD, "@patientId", DbType.String, patientId);
            
            // ExecuteDataSet opens and closes the connection itself and returns every result set
            // the procedure produces, so callers choose the table they need.
            return db.ExecuteDataSet(dbCMD);
        }

        /// <summary>
        /// This methid used to Patient Regiment search.
        /// </summary>
        public static Dictionary<string, Patient> RegimentSearch(PatientSearch patientSearch)
        {
            // The results are keyed by regiment id, not by patient id, so one patient with several
            // regiments shows up once per regiment.
            Dictionary<string, Patient> results = new Dictionary<string, Patient>();

            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "RegimentSearch";
            // RegimentSearch maps reader rows into Patient objects instead of returning a DataSet
            // like the method above.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);


            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
               dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.

            if (!string.IsNullOrEmpty(patientSearch.PatientId))
                db.AddInParameter(dbCMD, "@PatientId", DbType.String, patientSearch.PatientId);

            // Each filter is sent only when it has a value. A null or empty string leaves the
            // parameter out of the call, so the procedure never receives an empty-string filter.
            if (!string.IsNullOrEmpty(patientSearch.PatientStatusId))
                db.AddInParameter(dbCMD, "@PatientStatusId", DbType.String, patientSearch.PatientStatusId);

            if (!string.IsNullOrEmpty(patientSearch.PatientSubmissionStatusId))
                db.AddInParameter(dbCMD, "@PatientSubmissionStatusId", DbType.String, patientSearch.PatientSubmissionStatusId);

            if (!string.IsNullOrEmpty(patientSearch.TrustId))
                db.AddInParameter(dbCMD, "@TrustId", DbType.String, patientSearch.TrustId);


            // The day offsets are nullable ints and are sent only when set. For example,
            // DateSubmittedFromDaysAdd of -30 is passed as the Int32 -30, and null leaves the
            // parameter out.
            if (patientSearch.DateSubmittedFromDaysAdd.HasValue)
                db.AddInParameter(dbCMD, "@DateSubmittedFromDaysAdd", DbType.Int32, patientSearch.DateSubmittedFromDaysAdd);

            if (patientSearch.DateSubmittedToDaysAdd.HasValue)
                db.AddInParameter(dbCMD, "@DateSubmittedToDaysAdd", DbType.Int32, patientSearch.DateSubmittedToDaysAdd);

            // The using block disposes the reader whether the loop finishes or a mapping step
            // throws.
            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    Patient newPatient = new Patient();

                    // Calling ToString on a DBNull column value gives an empty string, so missing
                    // ids and descriptions come back as "" rather than null.
                    newPatient.PatientId = idr["PatientId"].ToString();
                    newPatient.CurrentRegimentId = idr["RegimentId"].ToString();
                    // Only the two name fields and the hospital number go through
                    // DecryptPatientData. Status ids, descriptions and short codes are copied as
                    // stored.
                    newPatient.FirstName = DecryptPatientData(idr["FirstName"].ToString());
                    newPatient.LastName = DecryptPatientData(idr["LastName"].ToString());
                    newPatient.PatientHospitalNumber = DecryptPatientData(idr["PatientHospitalNumber"].ToString());
                    newPatient.PatientStatusId = idr["PatientStatusId"].ToString();
                    newPatient.PatientStatusDescription = idr["PatientStatusDescription"].ToString();
                    newPatient.PatientSubmissionStatusId = idr["PatientSubmissionStatusId"].ToString();
                    newPatient.PatientSubmissionStatusDescription = idr["PatientSubmissionStatusDescription"].ToString();
                    newPatient.PatientSubmissionStatusShortcode = idr["PatientSubmissionStatusShortcode"].ToString();

                    // The cast runs only when the column is not DBNull, so a missing issue date
                    // leaves the property at its default.
                    if (idr["PatientSubmissionDateTimeIssued"] != null && idr["PatientSubmissionDateTimeIssued"] != DBNull.Value)
                        newPatient.PatientSubmissionDateTimeIssued = (DateTime?)idr["PatientSubmissionDateTimeIssued"];

                    // Dictionary.Add throws ArgumentException on a repeated key, so the procedure
                    // must return at most one row per RegimentId. Two rows with the same regiment
                    // id stop the whole search.
                    results.Add(newPatient.CurrentRegimentId, newPatient);
                }
            }

            // An empty dictionary means no row matched the filters that were sent.
            return results;
        }

        /// <summary>
        /// This methid used to export the patient report.
        /// </summary>
        public static DataTable PatientReportExport(PatientSearch patientSearch)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "PatientReportExport";
            // The export returns the raw table, so any column the procedure adds reaches the
            // caller without changes here.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.

            if (!string.IsNullOrEmpty(patientSearch.PatientStatusId))
                db.AddInParameter(dbCMD, "@PatientStatusId", DbType.String, patientSearch.PatientStatusId);

            // The export filters on creation-date offsets, while RegimentSearch filters on
            // submission-date offsets. Each offset is sent only when it has a value.
            if (patientSearch.DateCreatedFromDaysAdd.HasValue)
                db.AddInParameter(dbCMD, "@DateCreatedFromDaysAdd", DbType.Int32, patientSearch.DateCreatedFromDaysAdd);

            if (patientSearch.DateCreatedToDaysAdd.HasValue)
                db.AddInParameter(dbCMD, "@DateCreatedToDaysAdd", DbType.Int32, patientSearch.DateCreatedToDaysAdd);

            // TrustId follows the same rule as in RegimentSearch: an empty string leaves the
            // parameter out.
            if (!string.IsNullOrEmpty(patientSearch.TrustId))
                db.AddInParameter(dbCMD, "@TrustId", DbType.String, patientSearch.TrustId);


            // Only the first result set is returned. If the procedure produces none, Tables[0]
            // throws IndexOutOfRangeException.
            return db.ExecuteDataSet(dbCMD).Tables[0];
        }

        /// <summary>
        /// This methid used to highlight the latest work item.
        /// </summary>
        public static Dictionary<string, RecentlyWorkedOnList> GetRecentlyWorkedItem(string userId)
        {
            // The results are keyed by patient id, so each patient appears at most once.
            Dictionary<string, RecentlyWorkedOnList> results = new Dictionary<string, RecentlyWorkedOnList>();

            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "GetRecentlyWorkedItem";
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);


            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            if (userId != "")
                db.AddInParameter(dbCMD, "@UserId", DbType.String, userId);

            // Each row gives a patient id and the two name parts, which are joined into one
            // display name.
            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    RecentlyWorkedOnList objRecentlyWorkedOnList = new RecentlyWorkedOnList();

                    // The column is read as "Patientid". Lookup by column name in the reader does
                    // not depend on case, so it still matches a column spelled PatientId.
                    objRecentlyWorkedOnList.PatientID = idr["Patientid"].ToString();
                    // Each name part is decrypted on its own before the two are joined with a
                    // space. A first name "Ann" with an empty last name gives "Ann " with a
                    // trailing space.
                    objRecentlyWorkedOnList.PatientFullName = DecryptPatientData(idr["FirstName"].ToString()) + " " + DecryptPatientData(idr["LastName"].ToString());
                    

                    // A repeated Patientid in the result makes Add throw, so the procedure must
                    // return distinct patients.
                    results.Add(objRecentlyWorkedOnList.PatientID, objRecentlyWorkedOnList);
                }
            }

            return results;
        }
        /// <summary>
        /// This methid used to Patient Report patient expenditure
        /// </summary>
        public static List<ReportExpenditureData> ReportPatientExpenditure(string trustId, int? fromDaysAdd, int? toDaysAdd)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            Database db = DatabaseFactory.CreateDatabase();
            
            // Set up the command 
            string cmd = "ReportPatientExpenditure";
            // Unlike the search methods, trustId is always sent here, even when it is null or
            // empty.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            db.AddInParameter(dbCMD, "@trustId", DbType.String, trustId);


            // Each offset is sent only when it has a value, so either end of the date range can be
            // left open.
            if (fromDaysAdd.HasValue)
                db.AddInParameter(dbCMD, "@fromDaysAdd", DbType.Int32, fromDaysAdd.Value);

            if (toDaysAdd.HasValue)
                db.AddInParameter(dbCMD, "@toDaysAdd", DbType.String, toDaysAdd.Value);

            // The list keeps the row order of the reader, so any sorting is done by the procedure.
            List<ReportExpenditureData> results = new List<ReportExpenditureData>();

            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    ReportExpenditureData newReportExpenditureData = new ReportExpenditureData();

                    // The patient's name is decrypted with DecryptPatientData. The receiving HCP's
                    // name on the next line uses DecryptUserData, so the two kinds of name are
                    // handled by different methods.
                    newReportExpenditureData.Name = DecryptPatientData(idr["FirstName"].ToString()) + " " + DecryptPatientData(idr["LastName"].ToString());
                    newReportExpenditureData.DischargeReceivingHcpName = DecryptUserData(idr["DischargeReceivingHcpFirstName"].ToString()) + " " + DecryptUserData(idr["DischargeReceivingHcpLastName"].ToString());
                    
                    newReportExpenditureData.GPAddressPostcode = idr["GPAddressPostcode"].ToString();
                    newReportExpenditureData.GPPractice = idr["GPPractice"].ToString();
                    newReportExpenditureData.PatientHospitalNumber = DecryptPatientData(idr["PatientHospitalNumber"].ToString());
                    // This is a direct unboxing cast. It throws InvalidCastException if the column
                    // is DBNull or is not a bit/bool, so the procedure must always return a value
                    // for it.
                    newReportExpenditureData.IsNewNhsNumberSupported = (bool)idr["IsNewNhsNumberSupported"];

                    // The VAT flag is nullable. It is set only when the column holds a value, and
                    // otherwise stays null.
                    if (idr["DischargeIsVatExemption"] != null && idr["DischargeIsVatExemption"] != DBNull.Value)
                        newReportExpenditureData.DischargeIsVatExemption = (bool?)idr["DischargeIsVatExemption"];

                    newReportExpenditureData.AddressPostcode = idr["AddressPostcode"].ToString();
                    newReportExpenditureData.ListNumber = idr["ListNumber"].ToString();
                    newReportExpenditureData.ProductDescription = idr["ProductDescription"].ToString();
                    // Converting through ToString means a DBNull quantity becomes "" and
                    // Convert.ToInt32 throws FormatException, so Quantity must never be null.
                    newReportExpenditureData.Quantity = Convert.ToInt32(idr["Quantity"].ToString());

                    newReportExpenditureData.CostPerProduct = Convert.ToDouble(idr["CostPerProduct"].ToString());
                    newReportExpenditureData.CostPerLine = Convert.ToDouble(idr["CostPerLine"].ToString());

                    newReportExpenditureData.OrderNumber = idr["OrderNumber"].ToString();
                    // DispatchDate is kept as the text of the column, so its format follows the
                    // culture of the process and is empty when the column is null.
                    newReportExpenditureData.DispatchDate = idr["DispatchDate"].ToString();


                    newReportExpenditureData.PatientId = idr["PatientId"].ToString();
                    newReportExpenditureData.OrderId = idr["OrderId"].ToString();
                    newReportExpenditureData.ProductId = idr["ProductId"].ToString();


                    newReportExpenditureData.AdultPaediatric = idr["AdultPaediatric"].ToString();
                    newReportExpenditureData.ProductTypeDescription = idr["ProductTypeDescription"].ToString();
                    newReportExpenditureData.ProductTypeId = idr["ProductTypeId"].ToString();
                    newReportExpenditureData.DeliveryReferenceNumber = idr["DeliveryReferenceNumber"].ToString();

                    // The three sold-to organisation names are copied as stored, with no
                    // decryption.
                    newReportExpenditureData.DischargePlasticsSoldToOrganisationName = idr["DischargePlasticsSoldToOrganisationName"].ToString();
                    newReportExpenditureData.DischargeAncillarySoldToOrganisationName = idr["DischargeAncillarySoldToOrganisationName"].ToString();
                    newReportExpenditureData.DischargeFeedSoldToOrganisationName = idr["DischargeFeedSoldToOrganisationName"].ToString();

                    // Every row is added, so one order with several products gives one entry per
                    // line.
                    results.Add(newReportExpenditureData);
                }
            }

            return results;
        }

        /// <summary>
        /// This methid used to report the trusts shared with a user
        /// </summary>
        public static List<Trust> ReportSharedTrustDetails(string userId)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            

            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "ReportUserShareAccessDetails";
            // The method reads the ReportUserShareAccessDetails procedure and passes the given
            // user id as @HCPID.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            // The same timeout rule as above applies, written here on one line.
            if (CommandTimeOut != 0) dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            db.AddInParameter(dbCMD, "@HCPID", DbType.String, userId);

            

            // An empty list means no trust rows came back for this user id.
            List<Trust> listTrust = new List<Trust>();
            
            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    Trust newTrust = new Trust();
                        

                    // Only the id and name of each trust are filled in. All other Trust properties
                    // keep their defaults.
                    newTrust.TrustId = idr["TrustId"].ToString();
                    newTrust.TrustName = idr["TrustName"].ToString();
                    

                    listTrust.Add(newTrust);
                }
            }

           

            // The trusts are returned in the order the reader gave them, with no removal of
            // duplicates.
            return listTrust;
        }

        /// <summary>
        /// This methid used to Patient Report patient number
        /// </summary>
        public static List<ReportNumberData> ReportPatientNumber(string trustId, int year, int month)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "ReportPatientNumber";
            // This returns counts for one trust, year and month. year and month are always sent,
            // with no range check here.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            db.AddInParameter(dbCMD, "@trustId", DbType.String, trustId);

            // Month is passed as a plain Int32, so the valid range, such as 1 to 12, depends on
            // the procedure.
            db.AddInParameter(dbCMD, "@year", DbType.Int32, year);
            db.AddInParameter(dbCMD, "@month", DbType.Int32, month);



            // Each row becomes one ReportNumberData entry, keeping the order the procedure
            // returned.
            List<ReportNumberData> results = new List<ReportNumberData>();

            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    ReportNumberData newReportNumberData = new ReportNumberData();

                    // Adult, Paediatric and Total are each parsed from their text form. A DBNull
                    // count becomes "" and throws FormatException, so the procedure must return
                    // zero instead of null.
                    newReportNumberData.Adult = Convert.ToInt32(idr["Adult"].ToString());
                    newReportNumberData.Paediatric = Convert.ToInt32(idr["Paediatric"].ToString());
                    newReportNumberData.Total = Convert.ToInt32(idr["Total"].ToString());
                    // Status is read as text and matches the status string that
                    // ReportPatientNumberPatients takes as a filter.
                    newReportNumberData.Status = idr["Status"].ToString();
                    // Year and Month from the row are parsed the same way, so they must not be
                    // null either.
                    newReportNumberData.Year = Convert.ToInt32(idr["Year"].ToString());
                    newReportNumberData.Month = Convert.ToInt32(idr["Month"].ToString());

                    results.Add(newReportNumberData);
                }
            }

            return results;
        }
        /// <summary>
        /// This methid used to Patient Report patient number patients
        /// </summary>
        public static List<Patient> ReportPatientNumberPatients(string status, string trustId, int year, int month)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            

            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "ReportPatientNumberPatients";
            // This returns the patients behind one count, filtered by status, trust, year and
            // month.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            db.AddInParameter(dbCMD, "@status", DbType.String, status);
            // status and trustId are always sent, even when empty, unlike the optional filters in
            // RegimentSearch.
            db.AddInParameter(dbCMD, "@trustId", DbType.String, trustId);

            db.AddInParameter(dbCMD, "@year", DbType.Int32, year);
            db.AddInParameter(dbCMD, "@month", DbType.Int32, month);



            // The list can hold the same patient more than once if the procedure returns repeated
            // rows, because there is no dictionary key here.
            List<Patient> results = new List<Patient>();

            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    Patient newPatient = new Patient();

                    newPatient.PatientId = idr["PatientId"].ToString();
                    // The column is read as "firstName". Lookup by name in the reader does not
                    // depend on case, so it matches FirstName.
                    newPatient.FirstName = DecryptPatientData(idr["firstName"].ToString());
                    newPatient.LastName = DecryptPatientData(idr["LastName"].ToString());
                    newPatient.AdultPaediatric = idr["AdultPaediatric"].ToString();
                    newPatient.PatientHospitalNumber = DecryptPatientData(idr["PatientHospitalNumber"].ToString());
                    // This is a direct unboxing cast, so a DBNull or non-bool value throws
                    // InvalidCastException.
                    newPatient.IsNewNhsNumberSupported = (bool)idr["IsNewNhsNumberSupported"];

                    // The registration date is set only when present and otherwise keeps its
                    // default.
                    if (idr["DischargeRegistrationDate"] != null && idr["DischargeRegistrationDate"] != DBNull.Value)
                        newPatient.DischargeRegistrationDate = (DateTime?)idr["DischargeRegistrationDate"];

                    // DateInactive follows the same rule, so an active patient keeps a
                    // DateInactive with no value.
                    if (idr["DateInactive"] != null && idr["DateInactive"] != DBNull.Value)
                        newPatient.DateInactive = (DateTime?)idr["DateInactive"];
                    
                    results.Add(newPatient);
                }
            }

            return results;
        }
        /// <summary>
        /// This methid used to Patient Report patient number patients export
        /// </summary>
        public static List<Patient> ReportPatientNumberPatientsExport(string status, string trustId, int fromYear, int fromMonth, int toYear, int toMonth)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            
            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "ReportPatientNumberPatientsExport";
            // This is the export form of the query above. It takes a from and to year and month
            // instead of a single month.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
            db.AddInParameter(dbCMD, "@status", DbType.String, status);
            db.AddInParameter(dbCMD, "@trustId", DbType.String, trustId);

            // The range is sent as four separate ints. For example, fromYear 2 with fromMonth 3
            // and toYear 2 with toMonth 5 covers months 3 to 5 of that year, and the procedure
            // decides how it compares them.
            db.AddInParameter(dbCMD, "@fromYear", DbType.Int32, fromYear);
            db.AddInParameter(dbCMD, "@fromMonth", DbType.Int32, fromMonth);

            db.AddInParameter(dbCMD, "@toYear", DbType.Int32, toYear);
            db.AddInParameter(dbCMD, "@toMonth", DbType.Int32, toMonth);

            List<Patient> results = new List<Patient>();

            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    Patient newPatient = new Patient();

                    // The row mapping is the same as in ReportPatientNumberPatients, so a change
                    // to the columns must be made in both methods.
                    newPatient.PatientId = idr["PatientId"].ToString();
                    newPatient.FirstName = DecryptPatientData(idr["firstName"].ToString());
                    newPatient.LastName = DecryptPatientData(idr["LastName"].ToString());
                    newPatient.AdultPaediatric = idr["AdultPaediatric"].ToString();
                    newPatient.PatientHospitalNumber = DecryptPatientData(idr["PatientHospitalNumber"].ToString());
                    newPatient.IsNewNhsNumberSupported = (bool)idr["IsNewNhsNumberSupported"];

                    if (idr["DischargeRegistrationDate"] != null && idr["DischargeRegistrationDate"] != DBNull.Value)
                        newPatient.DischargeRegistrationDate = (DateTime?)idr["DischargeRegistrationDate"];

                    if (idr["DateInactive"] != null && idr["DateInactive"] != DBNull.Value)
                        newPatient.DateInactive = (DateTime?)idr["DateInactive"];

                    results.Add(newPatient);
                }
            }

            // An empty list means no patient with that status fell in the range.
            return results;
        }
        /// <summary>
        /// This methid used to Patient Report patient amendmrnt
        /// </summary>
        public static List<ReportAmendmentData> ReportPatientAmendment(string trustId, int fromYear, int fromMonth, int toYear, int toMonth)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            

            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "ReportPatientAmendment";
            // This returns amendment rows for one trust over a year-and-month range, sent as four
            // ints.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.
           

            db.AddInParameter(dbCMD, "@trustId", DbType.String, trustId);

            // The range ends are always sent and are not checked against each other here.
            db.AddInParameter(dbCMD, "@fromYear", DbType.Int32, fromYear);
            db.AddInParameter(dbCMD, "@fromMonth", DbType.Int32, fromMonth);

            db.AddInParameter(dbCMD, "@toYear", DbType.Int32, toYear);
            db.AddInParameter(dbCMD, "@toMonth", DbType.Int32, toMonth);



            List<ReportAmendmentData> results = new List<ReportAmendmentData>();

            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    ReportAmendmentData newReportAmendment = new ReportAmendmentData();

                    newReportAmendment.FirstName = DecryptPatientData(idr["firstName"].ToString());
                    newReportAmendment.LastName = DecryptPatientData(idr["LastName"].ToString());
                    newReportAmendment.DeliveryOptionDescription = idr["DeliveryOptionDescription"].ToString();
                    newReportAmendment.IsNewNhsNumberSupported = (bool)idr["IsNewNhsNumberSupported"];
                    // Month, Year and Total are unboxed directly. The columns must be non-null SQL
                    // int values, because a bigint or DBNull throws InvalidCastException.
                    newReportAmendment.Month = (int)(idr["Month"]);
                    newReportAmendment.Year = (int)(idr["Year"]);
                    newReportAmendment.Total = (int)(idr["Total"]);
                    // The hospital number is decrypted the same way as the patient's names.
                    newReportAmendment.PatientHospitalNumber = DecryptPatientData(idr["PatientHospitalNumber"].ToString());
                    // The submitting user's names use DecryptUserData, not DecryptPatientData.
                    newReportAmendment.SubmittedFirstName = DecryptUserData(idr["SubmittedFirstName"].ToString());
                    newReportAmendment.SubmittedLastName = DecryptUserData(idr["SubmittedLastName"].ToString());

                    results.Add(newReportAmendment);
                }
            }

            return results;
        }
        /// <summary>
        /// This methid used to Patient Report patient access
        /// </summary>
        public static List<ReportAccessData> ReportPatientAccess(string trustId, int fromYear, int fromMonth, int toYear, int toMonth)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.
            

            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "ReportPatientAccess";
            // This returns access rows for one trust over a year-and-month range, in the same
            // four-int form.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.

            db.AddInParameter(dbCMD, "@trustId", DbType.String, trustId);

            db.AddInParameter(dbCMD, "@fromYear", DbType.Int32, fromYear);
            db.AddInParameter(dbCMD, "@fromMonth", DbType.Int32, fromMonth);

            db.AddInParameter(dbCMD, "@toYear", DbType.Int32, toYear);
            db.AddInParameter(dbCMD, "@toMonth", DbType.Int32, toMonth);



            List<ReportAccessData> results = new List<ReportAccessData>();

            using (IDataReader idr = db.ExecuteReader(dbCMD))
            {
                while (idr.Read())
                {
                    ReportAccessData newReportAccess = new ReportAccessData();

                    newReportAccess.FirstName = DecryptPatientData(idr["firstName"].ToString());
                    newReportAccess.LastName = DecryptPatientData(idr["LastName"].ToString());
                    newReportAccess.IsNewNhsNumberSupported = (bool)idr["IsNewNhsNumberSupported"];
                    // DateCreated is unboxed directly, so the column must be a non-null datetime.
                    newReportAccess.DateCreated = (DateTime)(idr["DateCreated"]);
                    // AccessCounter must be a non-null int column, or the unboxing cast throws.
                    newReportAccess.AccessCounter = (int)(idr["AccessCounter"]);
                    // The hospital number is decrypted with DecryptPatientData like the names
                    // above it.
                    newReportAccess.PatientHospitalNumber=DecryptPatientData (idr["PatientHospitalNumber"].ToString());

                    // The names of the user who accessed the record are decrypted with
                    // DecryptUserData.
                    newReportAccess.AccessFirstName = DecryptUserData(idr["AccessFirstName"].ToString());
                    newReportAccess.AccessLastName = DecryptUserData(idr["AccessLastName"].ToString());

                    results.Add(newReportAccess);
                }
            }

            return results;
        }


        /// <summary>
        /// Saves an access record for a patient and user, and returns the text of the first column
        /// of the first row the procedure returns.
        /// </summary>
        public static string PatientAccessSave(string patientAccessId, string patientId, string userId)
        {
            // Create the database object, using the default database service. This
            // uses the default connection setting defined  in configuration file.

            Database db = DatabaseFactory.CreateDatabase();

            // Set up the command 
            string cmd = "PatientAccessSave";
            // The command is built the same way as the report methods, but it runs as a scalar
            // call instead of a reader.
            DbCommand dbCMD = db.GetStoredProcCommand(cmd);

            int CommandTimeOut = 0;
            CommandTimeOut = UtilityHelper.SetCommandTimeout;
            if (CommandTimeOut != 0)
                dbCMD.CommandTimeout = CommandTimeOut;

            // Add the parameters to the database query.

            if (!string.IsNullOrEmpty(patientAccessId))
                db.AddInParameter(dbCMD, "@patientAccessId", DbType.String, patientAccessId);

            // patientId and userId are always sent, whatever their value.
            db.AddInParameter(dbCMD, "@patientId", DbType.String, patientId);
            
            db.AddInParameter(dbCMD, "@userId", DbType.String, userId);
            

            // ExecuteScalar returns the first column of the first row. If the procedure returns no
            // row, the result is null and ToString throws NullReferenceException, so the procedure
            // must select a value.
            return db.ExecuteScalar(dbCMD).ToString();
        }
    }
}
