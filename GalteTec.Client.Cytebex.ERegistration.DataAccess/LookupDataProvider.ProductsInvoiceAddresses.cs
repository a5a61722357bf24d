/*
 * Reads lookup data through named stored procedures on the default Enterprise Library database and
 * maps each result row into entity objects. Most methods return them as dictionaries keyed by each
 * row's id column. Each query follows the same sequence: create the database, build the stored
 * procedure command, apply the shared timeout from UtilityHelper.SetCommandTimeout when it is
 * non-zero, add only the search parameters that carry a value, then execute. Readers are consumed
 * inside using blocks, so rows are read forward once and the reader is disposed before the result
 * is returned. Two methods run delete procedures and return nothing, and one returns a single
 * product id string.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using Microsoft.Practices.EnterpriseLibrary.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Lookup Data Provider
    /// </summary>
    public partial class LookupDataProvider : DataProviderBase
    {
        /// <summary>
        /// Gets a list of possible salutation prefixes
        /// </summary>
        /// <returns>Salutations</returns>
        public static Dictionary <string, Salutation> SalutationSearch()
        {

            // Keyed by SalutationId so callers can look up a salutation by its id.
            var result = new Dictionary<string, Salutation>();

            // With no name given, CreateDatabase returns the database configured as the default in
            // the Enterprise Library configuration, and every method in the class connects this
            // way.
            var db = DatabaseFactory.CreateDatabase();

            // The command text is the stored procedure name; GetStoredProcCommand marks the
            // command as a stored procedure so the name is not parsed as SQL.
            var sqlCommand = "SalutationSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            // A zero setting leaves the command's own timeout in place; assigning 0 to
            // CommandTimeout in ADO.NET would instead mean waiting without limit, which is why
            // zero is skipped here and in every method below.
            if (commandTimeout !=0 )
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // The using block disposes the reader even when a row fails to map, for example on a
            // duplicate key below.
            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                // Read advances one row at a time; when the procedure returns no rows the loop
                // never runs and an empty dictionary is returned.
                while (dataReader.Read())
                {
                    // Columns are converted with ToString, so a DBNull column becomes an empty
                    // string rather than null. CrmReference is trimmed and lowered with the
                    // current culture, so for example " MR " is stored as "mr".
                    var salutation = new Salutation
                    {

                        SalutationDescription = dataReader["SalutationDescription"].ToString(),
                        SalutationId = dataReader["SalutationId"].ToString(),
                        SalutationShortcode = dataReader["SalutationShortcode"].ToString(),
                        CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower()
                    };


                    // Dictionary.Add throws ArgumentException if two rows share a SalutationId,
                    // including two DBNull ids that both map to an empty string; that aborts the
                    // whole call rather than skipping the row.
                    result.Add(salutation.SalutationId, salutation);
                }

            }

            return result;
        }

        /// <summary>
        /// Gets a list of possible user security questions
        /// </summary>
        /// <returns>UserSecurityQuestions</returns>
        public static Dictionary<string, UserSecurityQuestion> UserSecurityQuestionSearch()
        {

            // Same read pattern as SalutationSearch, keyed by UserSecurityQuestionId.
            var result = new Dictionary<string, UserSecurityQuestion>();

            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "UserSecurityQuestionSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                while (dataReader.Read())
                {
                    // SecurityLevel uses an unboxing cast, so the column must arrive as a 32-bit
                    // integer; DBNull or another numeric type such as a smallint throws
                    // InvalidCastException. The other two columns go through ToString and turn
                    // DBNull into an empty string.
                    var userSecurityQuestion = new UserSecurityQuestion
                    {

                        SecurityLevel = (int) dataReader["SecurityLevel"],
                        UserSecurityQuestionId = dataReader["UserSecurityQuestionId"].ToString(),
                        UserSecurityQuestionDescription = dataReader["UserSecurityQuestionDescription"].ToString()

                    };


                    // A repeated UserSecurityQuestionId throws here and no dictionary is returned.
                    result.Add(userSecurityQuestion.UserSecurityQuestionId, userSecurityQuestion);
                }

            }

            return result;
        }

        /// <summary>
        /// Gets the product id for a CRM product reference.
        /// </summary>
        /// <param name="crmReference">The CRM product.</param>
        public static string ProductGetProductIdByCrmProductReference(string crmReference)
        {
            // A null or empty reference skips the database entirely and falls through to the empty
            // string at the end, so callers get the same result for no input as for no match.
            if (!string.IsNullOrEmpty(crmReference))
            {
                var db = DatabaseFactory.CreateDatabase();

                var sqlCommand = "ProductGetProductIdByCrmProductReference";

                var dbCommand = db.GetStoredProcCommand(sqlCommand);
                int commandTimeout = 0;
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }


                // The reference is sent exactly as given; unlike the CrmReference values read
                // elsewhere in this class, it is not trimmed or lowered first.
                db.AddInParameter(dbCommand, "@crmReference", DbType.String, crmReference);

                using (var dataReader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is read and any further rows are ignored; returning from
                    // inside the using block still disposes the reader.
                    if (dataReader.Read())
                    {

                        // A DBNull ProductId comes back as an empty string, the same value
                        // returned when nothing matches.
                        return dataReader["ProductId"].ToString();
                    }
                }
            }

            // Reached both for a null or empty crmReference and when the procedure returns no
            // rows.
            return "";
        }

        /// <summary>
        /// Product Data Search
        /// </summary>
        public static Dictionary<string, Product> ProductSearch(ProductSearch productSearch)
        {
            // Keyed by ProductId; productSearch must not be null because its IsAwaitingRemoval is
            // read before the query runs.
            var result = new Dictionary<string, Product>();

            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "ProductSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // IsAwaitingRemoval is nullable; when it has no value the parameter is left off the
            // command altogether, so the procedure receives no value for it rather than a null.
            if (productSearch.IsAwaitingRemoval != null)
            {
                db.AddInParameter(dbCommand, "@IsAwaitingRemoval", DbType.Boolean, productSearch.IsAwaitingRemoval);
            }


            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                while (dataReader.Read())
                {
                    // The required columns are read without null checks: the DateTime and bool
                    // casts throw InvalidCastException on DBNull, while string columns become
                    // empty strings. CrmReference is lowered but, unlike the salutation and
                    // invoice address readers, not trimmed.
                    var product = new Product
                                      {
                                          ListNumber = dataReader["ListNumber"].ToString(),
                                          ProductCategoryId = dataReader["ProductCategoryId"].ToString(),
                                          ProductDescription = dataReader["ProductDescription"].ToString(),
                                          ProductId = dataReader["ProductId"].ToString(),
                                          ProductSubCategoryId = dataReader["ProductSubCategoryId"].ToString(),
                                          ProductTypeId = dataReader["ProductTypeId"].ToString(),
                                          ProductTypeShortcode = dataReader["ProductTypeShortcode"].ToString(),
                                          SupplierNumber = dataReader["SupplierNumber"].ToString(),
                                          CrmReference = dataReader["CrmReference"].ToString().ToLower(),
                                          DateCreated = (System.DateTime) dataReader["DateCreated"],
                                          DateModified = (System.DateTime) dataReader["DateModified"],
                                          IsActive = (bool) dataReader["IsActive"],
                                          IsCytebexProduct = (bool) dataReader["IsCytebexProduct"],
                                          IsAwaitingRemoval = (bool) dataReader["IsAwaitingRemoval"]
                                        
                    };

                    // Optional columns are copied only when they hold a value; otherwise the
                    // property keeps whatever default the Product type gives it. The int cast is
                    // an unboxing cast, so the column type must match exactly.
                    if (dataReader["CaseQuantity"] != null && dataReader["CaseQuantity"] != System.DBNull.Value)
                    {
                        product.CaseQuantity = (int) dataReader["CaseQuantity"];
                    }

                     // SizeOfContainer must come back as a decimal column; a float or double
                     // column would fail the unboxing cast.
                     if (dataReader["SizeOfContainer"] != null && dataReader["SizeOfContainer"] != System.DBNull.Value)
                    {
                        product.SizeOfContainer = (decimal) dataReader["SizeOfContainer"];
                    }

                    if (dataReader["OrderingMultiples"] != null && dataReader["OrderingMultiples"] != System.DBNull.Value)
                    {
                        product.OrderingMultiples = (int)dataReader["OrderingMultiples"];
                    }

                    // Alternateproduct, its message and EquivalentCytebexProductId are left unset
                    // on DBNull, so they keep the Product default instead of becoming an empty
                    // string as the unconditional ToString reads above do.
                    if (dataReader["Alternateproduct"] != null && dataReader["Alternateproduct"] != System.DBNull.Value)
                    {
                        product.Alternateproduct = dataReader["Alternateproduct"].ToString();
                    }

                    if (dataReader["AlternateproductMessage"] != null && dataReader["AlternateproductMessage"] != System.DBNull.Value)
                    {
                        product.AlternateproductMessage = dataReader["AlternateproductMessage"].ToString();
                    }


                    if (dataReader["EquivalentCytebexProductId"] != null && dataReader["EquivalentCytebexProductId"] != System.DBNull.Value)
                    {
                        product.EquivalentCytebexProductId = dataReader["EquivalentCytebexProductId"].ToString();
                    }

                    
                    // A duplicate ProductId throws ArgumentException and discards everything read
                    // so far.
                    result.Add(product.ProductId, product);


                }

            }

            return result;
        }


        /// <summary>
        /// Product Data Search
        /// </summary>
        public static Dictionary<string, Product> ProductAllSearch(ProductSearch productSearch)
        {
            // Builds products exactly as ProductSearch does but from the ProductAllSearch
            // procedure, so the two mapping blocks must be kept in step when a column is added or
            // renamed.
            var result = new Dictionary<string, Product>();

            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "ProductAllSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            
            // Same optional filter as ProductSearch: omitted when IsAwaitingRemoval is null.
            if (productSearch.IsAwaitingRemoval != null)
            {
                db.AddInParameter(dbCommand, "@IsAwaitingRemoval", DbType.Boolean, productSearch.IsAwaitingRemoval);
            }


            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                while (dataReader.Read())
                {
                    // The column list and casts match ProductSearch, so the ProductAllSearch
                    // result set must expose every one of these columns or the name indexer throws
                    // IndexOutOfRangeException.
                    var product = new Product
                    {
                        ListNumber = dataReader["ListNumber"].ToString(),
                        ProductCategoryId = dataReader["ProductCategoryId"].ToString(),
                        ProductDescription = dataReader["ProductDescription"].ToString(),
                        ProductId = dataReader["ProductId"].ToString(),
                        ProductSubCategoryId = dataReader["ProductSubCategoryId"].ToString(),
                        ProductTypeId = dataReader["ProductTypeId"].ToString(),
                        ProductTypeShortcode = dataReader["ProductTypeShortcode"].ToString(),
                        SupplierNumber = dataReader["SupplierNumber"].ToString(),
                        CrmReference = dataReader["CrmReference"].ToString().ToLower(),
                        DateCreated = (System.DateTime) dataReader["DateCreated"],
                        DateModified = (System.DateTime) dataReader["DateModified"],
                        IsActive = (bool) dataReader["IsActive"],
                        IsCytebexProduct = (bool) dataReader["IsCytebexProduct"],
                        IsAwaitingRemoval = (bool) dataReader["IsAwaitingRemoval"]

                    };

                    // The nullable columns are handled as in ProductSearch: skipped on DBNull,
                    // unboxed with exact types otherwise.
                    if (dataReader["CaseQuantity"] != null && dataReader["CaseQuantity"] != System.DBNull.Value)
                    {
                        product.CaseQuantity = (int) dataReader["CaseQuantity"];
                    }

                    if (dataReader["SizeOfContainer"] != null && dataReader["SizeOfContainer"] != System.DBNull.Value)
                    {
                        product.SizeOfContainer = (decimal) dataReader["SizeOfContainer"];
                    }

                    if (dataReader["OrderingMultiples"] != null && dataReader["OrderingMultiples"] != System.DBNull.Value)
                    {
                        product.OrderingMultiples = (int)dataReader["OrderingMultiples"];
                    }

                    if (dataReader["Alternateproduct"] != null && dataReader["Alternateproduct"] != System.DBNull.Value)
                    {
                        product.Alternateproduct = dataReader["Alternateproduct"].ToString();
                    }

                    if (dataReader["AlternateproductMessage"] != null && dataReader["AlternateproductMessage"] != System.DBNull.Value)
                    {
                        product.AlternateproductMessage = dataReader["AlternateproductMessage"].ToString();
                    }


                    if (dataReader["EquivalentCytebexProductId"] != null && dataReader["EquivalentCytebexProductId"] != System.DBNull.Value)
                    {
                        product.EquivalentCytebexProductId = dataReader["EquivalentCytebexProductId"].ToString();
                    }


                    // Keyed by ProductId as in ProductSearch, so a duplicate id throws.
                    result.Add(product.ProductId, product);


                }

            }

            return result;
        }

       

        /// <summary>
        /// CRMNotSyncedPatientProducts Search
        /// </summary>
        public static Dictionary<string, CRMNotSyncedPatientProduct> CRMNotSyncedPatientProducts(ProductSearch productSearch)
        {
            // Keyed by PatientProductId; no parameters are added to this command.
            var result = new Dictionary<string, CRMNotSyncedPatientProduct>();

            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "CRMNotSyncedPatientProductsSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

           


            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                while (dataReader.Read())
                {
                    // The hospital number and patient names pass through DecryptPatientData, and
                    // the modifying user's names through DecryptUserData. Each name part is
                    // handled separately and then joined with a single space, so PatientName and
                    // PatientModifiedBy always contain at least one space. ModifiedDate is cast
                    // from DateModified and throws on DBNull.
                    var product = new CRMNotSyncedPatientProduct
                    {
                        PatientProductId = dataReader["PatientProductId"].ToString(),
                        PatientHospitalNumber = DecryptPatientData(dataReader["PatientHospitalNumber"].ToString()),
                        PatientName = DecryptPatientData(dataReader["FirstName"].ToString()) + " " +  DecryptPatientData(dataReader["LastName"].ToString()),
                        ProductDescription = dataReader["ProductDescription"].ToString(),
                        crmReference = dataReader["CrmReference"].ToString(),
                        PatientId =  dataReader["PatientId"].ToString(),
                        PatientSubmissionStatusDescription = dataReader["PatientSubmissionStatusDescription"].ToString(),
                        PatientTrustName = dataReader["TrustName"].ToString(),
                        PatientStatus = dataReader["PatientStatus"].ToString(),
                        ModifiedDate = (System.DateTime) dataReader["DateModified"],
                        PatientModifiedBy = DecryptUserData(dataReader["UserFirstName"].ToString()) +" "+ DecryptUserData(dataReader["UserLastName"].ToString())
                                      
                    };

                       // A duplicate PatientProductId throws ArgumentException.
                       result.Add(product.PatientProductId, product);



                }

            }

            return result;
        }
        
        /// <summary>
        /// Follows the same pattern as CRMNotSyncedPatientProducts but reads the
        /// CRMNotSyncedNonAcceptedActivePatientProductsSearch procedure and fills a different set
        /// of fields: the discharge-receiving trust name, the receiving HCP's name and email, and
        /// the modifying user's name in ModifiedBy instead of PatientModifiedBy. No parameters are
        /// added to the command.
        /// </summary>
        public static Dictionary<string, CRMNotSyncedPatientProduct> CRMNotSyncedPatientProductsNonAcceptedActive(ProductSearch productSearch)
        {
            var result = new Dictionary<string, CRMNotSyncedPatientProduct>();

            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "CRMNotSyncedNonAcceptedActivePatientProductsSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }




            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                while (dataReader.Read())
                {
                    // Patient fields go through DecryptPatientData, while the HCP names, the email
                    // address and the modifying user's names go through DecryptUserData. TrustName
                    // is filled from DischargeReceivingTrustName, not from a TrustName column as
                    // in CRMNotSyncedPatientProducts.
                    var product = new CRMNotSyncedPatientProduct
                    {
                        PatientProductId = dataReader["PatientProductId"].ToString(),
                        PatientHospitalNumber = DecryptPatientData(dataReader["PatientHospitalNumber"].ToString()),
                        PatientName = DecryptPatientData(dataReader["FirstName"].ToString()) + " " + DecryptPatientData(dataReader["LastName"].ToString()),
                        ProductDescription = dataReader["ProductDescription"].ToString(),
                        crmReference = dataReader["CrmReference"].ToString(),
                        PatientId = dataReader["PatientId"].ToString(),
                        PatientSubmissionStatusDescription = dataReader["PatientSubmissionStatusDescription"].ToString(),
                        TrustName = dataReader["DischargeReceivingTrustName"].ToString(),
                        HCPName = DecryptUserData(dataReader["DischargeReceivingHcpFirstName"].ToString()) + " " + DecryptUserData(dataReader["DischargeReceivingHcpLastName"].ToString()),
                        HCPEMail = DecryptUserData(dataReader["EmailAddress"].ToString()),
                        ModifiedBy = DecryptUserData(dataReader["modifiedbyFirstName"].ToString()) + " " + DecryptUserData(dataReader["ModifiedByLastName"].ToString()),
                        ModifiedDate = (System.DateTime) dataReader["DateModified"]

                    };

                    // Keyed by PatientProductId; a duplicate id throws and ends the call.
                    result.Add(product.PatientProductId, product);



                }

            }

            return result;
        }



        /// <summary>
        /// Confirms the deletion of a product
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="userId"> The user id</param>
        public static void ProductConfirmDelete(string productId, string userId)
        {

            // Runs the delete procedure as a non-query; nothing is returned, and the affected-row
            // count from ExecuteNonQuery is discarded.
            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "ProductConfirmDelete";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Both parameters are added only when productId is non-empty, and userId is passed as
            // given. With an empty productId the procedure still runs with no parameters, so the
            // result then depends on how the procedure treats missing arguments.
            if (!string.IsNullOrEmpty(productId) && !string.IsNullOrEmpty(productId))
            {

                db.AddInParameter(dbCommand, "@productId", DbType.String, productId);
                db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            // Any error raised by the procedure surfaces here as an exception, since this method
            // has no catch.
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Confirms the deletion of a patient product
        /// </summary>
        /// <param name="patientproductId">The patient product id.</param>
        /// <param name="userId"> The user id</param>
        public static void CRMPatientProductConfirmDelete(string patientproductId, string userId)
        {

            // Same shape as ProductConfirmDelete, against the CRMPatientProductConfirmDelete
            // procedure.
            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "CRMPatientProductConfirmDelete";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Parameters are added only when patientproductId is non-empty, and the procedure runs
            // either way.
            if (!string.IsNullOrEmpty(patientproductId) && !string.IsNullOrEmpty(patientproductId))
            {

                db.AddInParameter(dbCommand, "@PatientProductId", DbType.String, patientproductId);
                db.AddInParameter(dbCommand, "@UserId", DbType.String, userId);
            }

            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Invoice Address Search.
        /// </summary>
        public static Dictionary<string, InvoiceAddress> InvoiceAddressSearch(InvoiceAddressSearch invoiceAddressSearch)
        {

            // Keyed by InvoiceAddressId; invoiceAddressSearch must not be null because its fields
            // are read to build the filter.
            var result = new Dictionary<string, InvoiceAddress>();

            var db = DatabaseFactory.CreateDatabase();

            var sqlCommand = "InvoiceAddressSearch";

            var dbCommand = db.GetStoredProcCommand(sqlCommand);
            int commandTimeout = 0;
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            // Each string filter is sent only when it is non-null and non-empty, so an empty
            // string means no filter for that field rather than a match on empty values; for
            // example, a search with only TrustId set sends a single @TrustId parameter.
            if (!string.IsNullOrEmpty(invoiceAddressSearch.DepartmentName))
            {
                db.AddInParameter(dbCommand, "@DepartmentName", DbType.String, invoiceAddressSearch.DepartmentName);

            }

            if (!string.IsNullOrEmpty(invoiceAddressSearch.OrganisationName))
            {
                db.AddInParameter(dbCommand, "@OrganisationName", DbType.String, invoiceAddressSearch.OrganisationName);

            }

            if (!string.IsNullOrEmpty(invoiceAddressSearch.TrustId))
            {
                db.AddInParameter(dbCommand, "@TrustId", DbType.String, invoiceAddressSearch.TrustId);

            }

            if (!string.IsNullOrEmpty(invoiceAddressSearch.InvoiceAddressId))
            {
                db.AddInParameter(dbCommand, "@InvoiceAddressId", DbType.String, invoiceAddressSearch.InvoiceAddressId);

            }

            // The three nullable flags follow the same rule: null leaves the parameter off, while
            // false is sent as a real filter value.
            if (invoiceAddressSearch.IsActive != null)
            {
                db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, invoiceAddressSearch.IsActive);
            }

            if (invoiceAddressSearch.IsAssociatedWithTrust != null)
            {
                db.AddInParameter(dbCommand, "@IsAssociatedWithTrust", DbType.Boolean, invoiceAddressSearch.IsAssociatedWithTrust);

            }

            if (invoiceAddressSearch.IsCytebexFeedAddress != null)
            {
                db.AddInParameter(dbCommand, "@IsCytebexFeedAddress", DbType.Boolean, invoiceAddressSearch.IsCytebexFeedAddress);

            }

            using (var dataReader = db.ExecuteReader(dbCommand))
            {

                while (dataReader.Read())
                {

                    // CrmReference is trimmed and lowered here as in SalutationSearch.
                    // DateCreated, DateModified, IsActive and IsCytebexFeedAddress are cast
                    // directly and throw on DBNull, while the remaining columns become empty
                    // strings when DBNull.
                    var invoiceAddress = new InvoiceAddress
                                             {
                                                 CytebexAccountNumber = dataReader["CytebexAccountNumber"].ToString(),
                                                 CrmReference = dataReader["CrmReference"].ToString().Trim().ToLower(),
                                                 AddressLine1 = dataReader["AddressLine1"].ToString(),
                                                 AddressLine2 = dataReader["AddressLine2"].ToString(),
                                                 AddressLine3 = dataReader["AddressLine3"].ToString(),
                                                 AddressPostcode = dataReader["AddressPostcode"].ToString(),
                                                 AddressTown = dataReader["AddressTown"].ToString(),
                                                 DepartmentName = dataReader["DepartmentName"].ToString(),
                                                 FAO = dataReader["FAO"].ToString(),
                                                 InvoiceAddressId = dataReader["InvoiceAddressId"].ToString(),
                                                 OrganisationName = dataReader["OrganisationName"].ToString(),
                                                 TrustId = dataReader["TrustId"].ToString(),
                                                 TrustName = dataReader["TrustName"].ToString(),
                                                 Branch = dataReader["Branch"].ToString(),
                                                 DateCreated = (System.DateTime) dataReader["DateCreated"],
                                                 DateModified = (System.DateTime) dataReader["DateModified"],
                                                 IsActive = (bool) dataReader["IsActive"],
                                                 IsCytebexFeedAddress = (bool) dataReader["IsCytebexFeedAddress"]
                    };


                    // A duplicate InvoiceAddressId throws ArgumentException and the call returns
                    // nothing.
                    result.Add(invoiceAddress.InvoiceAddressId, invoiceAddress);
                }

            }

            return result;
        }
    }
}
