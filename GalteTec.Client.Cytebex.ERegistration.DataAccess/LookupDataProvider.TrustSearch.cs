/*
 * Reads lookup and trust data from stored procedures through the Enterprise Library Database class
 * and maps the returned rows into entity objects. The three search methods each run one procedure
 * and pass only the search criteria that are set. They stream the rows with a data reader and
 * return a dictionary keyed by each row's id. TrustGet instead loads a multi-result DataSet for
 * one trust: the first table fills the trust, and each later table, picked purely by its position,
 * fills one of the trust's child collections. Each call creates its own Database and command, so
 * no connection state is shared between calls; the only common input is the configured command
 * timeout.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    public partial class LookupDataProvider : DataProviderBase
    {
        /// <summary>
        /// Returns GP contacts keyed by GPContactId. When GPId is not set, the procedure is called
        /// with no parameters at all, so what comes back then depends only on the procedure's own
        /// defaults.
        /// </summary>
        public static Dictionary<string, GPContact> GPContactSearch(GPSearch gpSearch)
        {
            //A dictionary of GP contact objects we are going to populate and return
            Dictionary<string, GPContact> gpContacts = new Dictionary<string, GPContact>();

            //Retrieve a database using the enterprise lib data factory
            Database db = DatabaseFactory.CreateDatabase();

            //The stored procedure we want to call
            string spName = "GPContactSearch";

            //Create the command object for the sp
            DbCommand dbCommand = db.GetStoredProcCommand(spName);

            //Set the command timeout
            int commandTimeout = 0;
            // A timeout setting of zero is treated as not configured and leaves the command on the
            // provider's default. Any other value, for example 120, replaces it and is read as
            // seconds by DbCommand.CommandTimeout.
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            //Add the search params we need

            if (!string.IsNullOrEmpty(gpSearch.GPId))
            {
                // A GPId that is null or empty is not sent at all, rather than being sent as an
                // empty string.
                db.AddInParameter(dbCommand, "@GPId", DbType.String, gpSearch.GPId);
            }

            //Call the database to execute the sp calling the ExecuteReader method
            //Wrap this all in a using statement to ensure the reader is closed correctly.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                //Step through the objects and add them to our list of GP contacts
                while (dr.Read())
                {
                    // A new object is built for each row. If a cast or Add throws partway through
                    // the loop, the using block still closes the reader, and the partly filled
                    // dictionary is lost with the exception.
                    GPContact gpContact = new GPContact();
                    // A NULL column comes back as DBNull, whose ToString is an empty string, so
                    // these string properties get "" rather than null for missing values.
                    gpContact.GPId = dr["GPId"].ToString();
                    gpContact.GPContactId = dr["GPContactId"].ToString();
                    // CrmReference is normalised before storing, so for example " AB12 " becomes
                    // "ab12". GPs in TrustGet and the other searches apply the same normalisation
                    // to their CrmReference.
                    gpContact.CrmReference = dr["CrmReference"].ToString().Trim().ToLower();
                    gpContact.GPContactFirstName = dr["GPContactFirstName"].ToString();
                    gpContact.GPContactLastName = dr["GPContactLastName"].ToString();
                    gpContact.GPContactTelephoneNumber = dr["GPContactTelephoneNumber"].ToString();
                    gpContact.GPAddressLine1 = dr["GPAddressLine1"].ToString();
                    gpContact.GPAddressLine2 = dr["GPAddressLine2"].ToString();
                    gpContact.GPAddressLine3 = dr["GPAddressLine3"].ToString();
                    gpContact.GPAddressPostcode = dr["GPAddressPostcode"].ToString();
                    gpContact.GPAddressTown = dr["GPAddressTown"].ToString();
                    gpContact.GPPractice = dr["GPPractice"].ToString();
                    // Unlike the string columns, IsActive is cast directly, so a NULL in this
                    // column throws InvalidCastException and ends the whole search.
                    gpContact.IsActive = (bool)dr["IsActive"];
                    // Add is used rather than the indexer, so a GPContactId that appears twice in
                    // the results throws ArgumentException instead of replacing the earlier
                    // contact.
                    gpContacts.Add(gpContact.GPContactId, gpContact);
                }
            }

            //Return the list of GP contacts
            return gpContacts;

        }
        /// <summary>
        /// Loads every WelPack preference, since no filter parameters are sent, and returns them
        /// keyed by PackPreferenceId.
        /// </summary>
        public static Dictionary<string, PatientWelPackPreference> PatientWelPackPreferenceSearch()
        {
            //A dictionary of patient welpack preference objects we are going to populate and return
            Dictionary<string, PatientWelPackPreference> patientWelPackPreferences = new Dictionary<string, PatientWelPackPreference>();

            //Retrieve a database using the enterprise lib data factory
            Database db = DatabaseFactory.CreateDatabase();

            //The stored procedure we want to call
            string spName = "PatientWelPackPreferenceSearch";

            //Create the command object for the sp
            DbCommand dbCommand = db.GetStoredProcCommand(spName);

            //Set the command timeout
            int commandTimeout = 0;
            // Same timeout rule as in GPContactSearch: zero keeps the provider default.
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            //Call the database to execute the sp calling the ExecuteReader method
            //Wrap this all in a using statement to ensure the reader is closed correctly.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                //Step through the objects and add them to our list of patient preferences
                while (dr.Read())
                {
                    PatientWelPackPreference packPreference = new PatientWelPackPreference();
                    packPreference.PackPreferenceDescription = dr["PackPreferenceDescription"].ToString();
                    // PackPreferenceId becomes the dictionary key below, so an empty id (a NULL
                    // column) is a valid key, but only one such row can be added.
                    packPreference.PackPreferenceId = dr["PackPreferenceId"].ToString();
                    packPreference.PackPreferenceShortCode = dr["PackPreferenceShortCode"].ToString();
                    // Trimmed and lower-cased the same way as the other CrmReference values in
                    // this class.
                    packPreference.CrmReference = dr["CrmReference"].ToString().Trim().ToLower();
                    // A repeated PackPreferenceId makes Add throw ArgumentException and the call
                    // fails.
                    patientWelPackPreferences.Add(packPreference.PackPreferenceId, packPreference);
                }
            }

            //Return the list of patient welpack preferences
            return patientWelPackPreferences;

        }

        /// <summary>
        /// Runs the TrustSearch procedure with whichever criteria are set and returns the matching
        /// trusts keyed by TrustId. Each criterion is optional and independent of the others, so an
        /// empty TrustSearch sends no parameters.
        /// </summary>
        public static Dictionary<string, Trust> TrustSearch(TrustSearch trustSearch)
        {
            //A dictionary of trust objects we are going to populate and return
            Dictionary<string, Trust> trusts = new Dictionary<string, Trust>();

            //Retrieve a database using the enterprise lib data factory
            Database db = DatabaseFactory.CreateDatabase();

            //The stored procedure we want to call
            string spName = "TrustSearch";

            //Create the command object for the sp
            DbCommand dbCommand = db.GetStoredProcCommand(spName);

            //Set the command timeout
            int commandTimeout = 0;
            // Same timeout rule as the other methods: zero means keep the provider default.
            commandTimeout = UtilityHelper.SetCommandTimeout;
            if (commandTimeout != 0)
            {
                dbCommand.CommandTimeout = commandTimeout;
            }

            //Add the search params we need
            if (!string.IsNullOrEmpty(trustSearch.TrustId))
            {
                // String criteria are sent only when they are non-empty. Null and "" both mean
                // that criterion is left out.
                db.AddInParameter(dbCommand, "@TrustId", DbType.String, trustSearch.TrustId);
            }
            if (!string.IsNullOrEmpty(trustSearch.ContractId))
            {
                db.AddInParameter(dbCommand, "@ContractId", DbType.String, trustSearch.ContractId);
            }
            if (!string.IsNullOrEmpty(trustSearch.TrustName))
            {
                db.AddInParameter(dbCommand, "@TrustName", DbType.String, trustSearch.TrustName);
            }
            // The three flag criteria are nullable. Null leaves the parameter out, while an
            // explicit false is still sent as a Boolean parameter, so false and "not set" are
            // different requests.
            if (trustSearch.IsScottishTrust != null)
            {
                db.AddInParameter(dbCommand, "@IsScottishTrust", DbType.Boolean, trustSearch.IsScottishTrust);
            }
            if (trustSearch.IsSetup != null)
            {
                db.AddInParameter(dbCommand, "@IsSetup", DbType.Boolean, trustSearch.IsSetup);
            }
            if (trustSearch.IsActive != null)
            {
                db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, trustSearch.IsActive);
            }


            //Call the database to execute the sp calling the ExecuteReader method
            //Wrap this all in a using statement to ensure the reader is closed correctly.
            using (IDataReader dr = db.ExecuteReader(dbCommand))
            {
                //Step through the objects and add them to our list of trusts
                while (dr.Read())
                {
                    // One Trust is built per row. All the string columns below turn NULL into ""
                    // through ToString.
                    Trust trust = new Trust();
                    trust.TrustAutoNumber = dr["TrustAutoNumber"].ToString();
                    trust.TrustId = dr["TrustId"].ToString();
                    trust.TrustName = dr["TrustName"].ToString();
                    trust.ContractId = dr["ContractId"].ToString();
                    trust.ContractName = dr["ContractName"].ToString();
                    trust.AddressLine1 = dr["AddressLine1"].ToString();
                    trust.AddressLine2 = dr["AddressLine2"].ToString();
                    trust.AddressLine3 = dr["AddressLine3"].ToString();
                    trust.AddressTown = dr["AddressTown"].ToString();
                    trust.AddressPostcode = dr["AddressPostcode"].ToString();
                    trust.TelephoneNumber = dr["TelephoneNumber"].ToString();
                    trust.AddressCountryId = dr["AddressCountryId"].ToString();
                    trust.AddressCountryDescription = dr["AddressCountryDescription"].ToString();
                    // CrmReference is normalised (trimmed and lower-cased). TrustGet does not read
                    // this column.
                    trust.CrmReference = dr["CrmReference"].ToString().Trim().ToLower();
                    // The dates and the non-nullable flags are cast directly. A NULL in any of
                    // them throws InvalidCastException and aborts the whole search.
                    trust.DateCreated = (DateTime)dr["DateCreated"];
                    trust.DateModified = (DateTime)dr["DateModified"];
                    trust.IsScottishTrust = (bool)dr["IsScottishTrust"];
                    trust.IsSystemRecord = (bool)dr["IsSystemRecord"];
                    trust.IsSetup = (bool)dr["IsSetup"];
                    trust.IsActive = (bool)dr["IsActive"];
                    trust.IsOffScript = (bool)dr["IsOffScript"];
                    trust.IsAllowOffScript = (bool)dr["IsAllowOffScript"];
                    // These six flags may be NULL. DBNull gives an empty string, so the cast is
                    // skipped and the property keeps whatever value a new Trust gives it. A real
                    // value gives "True" or "False", which is non-empty, so it is cast.
                    if (!string.IsNullOrEmpty(dr["IsReferringHealthBoard"].ToString()))
                    {
                        trust.IsReferringHealthBoard = (bool)dr["IsReferringHealthBoard"];
                    }
                    if (!string.IsNullOrEmpty(dr["IsH2HHEF"].ToString()))
                    {
                        trust.IsH2HHEF = (bool)dr["IsH2HHEF"];
                    }
                    if (!string.IsNullOrEmpty(dr["IsNonH2HHEF"].ToString()))
                    {
                        trust.IsNonH2HHEF = (bool)dr["IsNonH2HHEF"];
                    }
                    if (!string.IsNullOrEmpty(dr["IsH2HONS"].ToString()))
                    {
                        trust.IsH2HONS = (bool)dr["IsH2HONS"];
                    }
                    if (!string.IsNullOrEmpty(dr["IsNonH2HONS"].ToString()))
                    {
                        trust.IsNonH2HONS = (bool)dr["IsNonH2HONS"];
                    }
                    if (!string.IsNullOrEmpty(dr["IsReporting"].ToString()))
                    {
                        trust.IsReporting = (bool)dr["IsReporting"];
                    }
                    // The column is named IsPreventPatientTransfers (plural), while the property
                    // is IsPreventPatientTransfer. Renaming either side breaks this lookup.
                    trust.IsPreventPatientTransfer = (bool)dr["IsPreventPatientTransfers"];
                    trust.IsAddAllRegimenCreateOrder = (bool)dr["IsAddAllRegimenCreateOrder"];
                    // ReportSectionFields is kept as raw text, and nothing in this class parses
                    // it.
                    trust.ReportSectionFields = dr["ReportSectionFields"].ToString();
                    // A duplicate TrustId throws ArgumentException from Add.
                    // IsTrustHCPHasViewAccess, IsLinkSurgeries and the child collections are not
                    // read here; TrustGet is the method in this class that fills them.
                    trusts.Add(trust.TrustId, trust);
                }
            }

            //Return the list of Trusts
            return trusts;

        }

        /// <summary>
        /// Loads one trust with all its related lookup lists. It returns null without touching the
        /// database when trustId is null or empty, and it also returns null when the procedure
        /// gives back no trust row.
        /// </summary>
        public static Trust TrustGet(string trustId)
        {
            // This stays null unless the first result table has a row, which is how a not-found
            // trust reaches the caller.
            Trust trust = null;
            if (!string.IsNullOrEmpty(trustId))
            {

                //Retrieve a database using the enterprise lib data factory
                Database db = DatabaseFactory.CreateDatabase();

                //The stored procedure we want to call
                string spName = "TrustGetFullDetail";

                //Create the command object for the sp
                DbCommand dbCommand = db.GetStoredProcCommand(spName);

                //Set the command timeout
                int commandTimeout = 0;
                // Same timeout rule as the search methods.
                commandTimeout = UtilityHelper.SetCommandTimeout;
                if (commandTimeout != 0)
                {
                    dbCommand.CommandTimeout = commandTimeout;
                }

                //Add the params we need
                db.AddInParameter(dbCommand, "@trustId", DbType.String, trustId);


                // ExecuteDataSet buffers every result set the procedure returns into numbered
                // tables, so all the mapping below runs on in-memory rows. Because tables are
                // picked by index and not by name, the procedure's result-set order is the
                // contract: table 0 is the trust, 1 is invoice addresses, and so on up to 15.
                DataSet trustDataSet = db.ExecuteDataSet(dbCommand);

                // Both checks are needed. A procedure that returns no result set gives zero
                // tables, and an unknown id gives an empty first table. Only Rows[0] is read, so
                // any extra trust rows are ignored.
                if (trustDataSet.Tables.Count > 0 && trustDataSet.Tables[0].Rows.Count > 0)
                {
                    // The fields of the single trust row are copied over. String columns that are
                    // NULL become "".
                    trust = new Trust();
                    trust.TrustAutoNumber = trustDataSet.Tables[0].Rows[0]["TrustAutoNumber"].ToString();
                    trust.TrustId = trustDataSet.Tables[0].Rows[0]["TrustId"].ToString();
                    trust.TrustName = trustDataSet.Tables[0].Rows[0]["TrustName"].ToString();
                    trust.ContractId = trustDataSet.Tables[0].Rows[0]["ContractId"].ToString();
                    trust.ContractName = trustDataSet.Tables[0].Rows[0]["ContractName"].ToString();
                    trust.AddressLine1 = trustDataSet.Tables[0].Rows[0]["AddressLine1"].ToString();
                    trust.AddressLine2 = trustDataSet.Tables[0].Rows[0]["AddressLine2"].ToString();
                    trust.AddressLine3 = trustDataSet.Tables[0].Rows[0]["AddressLine3"].ToString();
                    trust.AddressTown = trustDataSet.Tables[0].Rows[0]["AddressTown"].ToString();
                    trust.AddressPostcode = trustDataSet.Tables[0].Rows[0]["AddressPostcode"].ToString();
                    trust.TelephoneNumber = trustDataSet.Tables[0].Rows[0]["TelephoneNumber"].ToString();
                    trust.AddressCountryId = trustDataSet.Tables[0].Rows[0]["AddressCountryId"].ToString();
                    trust.AddressCountryDescription = trustDataSet.Tables[0].Rows[0]["AddressCountryDescription"].ToString();
                    // The dates and the non-nullable flags are cast directly, so a NULL in any of
                    // them throws InvalidCastException and nothing is returned.
                    trust.DateCreated = (DateTime)trustDataSet.Tables[0].Rows[0]["DateCreated"];
                    trust.DateModified = (DateTime)trustDataSet.Tables[0].Rows[0]["DateModified"];
                    trust.IsScottishTrust = (bool)trustDataSet.Tables[0].Rows[0]["IsScottishTrust"];
                    trust.IsOffScript = (bool)trustDataSet.Tables[0].Rows[0]["IsOffScript"];
                    trust.IsAllowOffScript = (bool)trustDataSet.Tables[0].Rows[0]["IsAllowOffScript"];
                    trust.IsSystemRecord = (bool)trustDataSet.Tables[0].Rows[0]["IsSystemRecord"];
                    trust.IsSetup = (bool)trustDataSet.Tables[0].Rows[0]["IsSetup"];
                    trust.IsActive = (bool)trustDataSet.Tables[0].Rows[0]["IsActive"];
                    // IsTrustHCPHasViewAccess is read here but not by TrustSearch. CrmReference
                    // and IsReferringHealthBoard are read by TrustSearch but not here.
                    trust.IsTrustHCPHasViewAccess = (bool)trustDataSet.Tables[0].Rows[0]["IsTrustHCPHasViewAccess"];
                    // This uses the same NULL guard as TrustSearch. An empty ToString means
                    // DBNull, so the property keeps the value it had when the Trust was created.
                    if (!string.IsNullOrEmpty(trustDataSet.Tables[0].Rows[0]["IsH2HHEF"].ToString()))
                    {
                        trust.IsH2HHEF = (bool)trustDataSet.Tables[0].Rows[0]["IsH2HHEF"];
                    }
                    if (!string.IsNullOrEmpty(trustDataSet.Tables[0].Rows[0]["IsNonH2HHEF"].ToString()))
                    {
                        trust.IsNonH2HHEF = (bool)trustDataSet.Tables[0].Rows[0]["IsNonH2HHEF"];
                    }
                    if (!string.IsNullOrEmpty(trustDataSet.Tables[0].Rows[0]["IsH2HONS"].ToString()))
                    {
                        trust.IsH2HONS = (bool)trustDataSet.Tables[0].Rows[0]["IsH2HONS"];
                    }
                    if (!string.IsNullOrEmpty(trustDataSet.Tables[0].Rows[0]["IsNonH2HONS"].ToString()))
                    {
                        trust.IsNonH2HONS = (bool)trustDataSet.Tables[0].Rows[0]["IsNonH2HONS"];
                    }
                    if (!string.IsNullOrEmpty(trustDataSet.Tables[0].Rows[0]["IsReporting"].ToString()))
                    {
                        trust.IsReporting = (bool)trustDataSet.Tables[0].Rows[0]["IsReporting"];
                    }
                    // IsLinkSurgeries is set to false first, so a NULL column ends up as a
                    // definite false. The other guarded flags get no such explicit default.
                    trust.IsLinkSurgeries = false;
                    if (!string.IsNullOrEmpty(trustDataSet.Tables[0].Rows[0]["IsLinkSurgeries"].ToString()))
                    {
                        trust.IsLinkSurgeries = (bool)trustDataSet.Tables[0].Rows[0]["IsLinkSurgeries"];
                    }
                    // The plural column name maps to the singular property, as in TrustSearch.
                    trust.IsPreventPatientTransfer = (bool)trustDataSet.Tables[0].Rows[0]["IsPreventPatientTransfers"];
                    trust.IsAddAllRegimenCreateOrder = (bool)trustDataSet.Tables[0].Rows[0]["IsAddAllRegimenCreateOrder"];
                    trust.ReportSectionFields = trustDataSet.Tables[0].Rows[0]["ReportSectionFields"].ToString();


                    //InvoicAddresses
                    if (trustDataSet.Tables.Count > 1)
                    {
                        // Each child table is optional, and its block runs only when the procedure
                        // returned enough result sets. For example, 4 tables fill invoice
                        // addresses, ANAs and SoldTos, and leave every later collection as it was
                        // when the Trust was created.
                        InvoiceAddress invoiceAddress = null;
                        foreach (DataRow dr in trustDataSet.Tables[1].Rows)
                        {
                            invoiceAddress = new InvoiceAddress();
                            invoiceAddress.InvoiceAddressId = dr["InvoiceAddressId"].ToString();
                            invoiceAddress.CytebexAccountNumber = dr["CytebexAccountNumber"].ToString();
                            invoiceAddress.AddressLine1 = dr["AddressLine1"].ToString();
                            invoiceAddress.AddressLine2 = dr["AddressLine2"].ToString();
                            invoiceAddress.AddressLine3 = dr["AddressLine3"].ToString();
                            invoiceAddress.AddressPostcode = dr["AddressPostcode"].ToString();
                            invoiceAddress.AddressTown = dr["AddressTown"].ToString();
                            invoiceAddress.DepartmentName = dr["DepartmentName"].ToString();
                            invoiceAddress.FAO = dr["FAO"].ToString();
                            invoiceAddress.InvoiceAddressId = dr["InvoiceAddressId"].ToString();
                            invoiceAddress.OrganisationName = dr["OrganisationName"].ToString();
                            invoiceAddress.TrustId = dr["TrustId"].ToString();
                            invoiceAddress.TrustName = dr["TrustName"].ToString();
                            invoiceAddress.Branch = dr["Branch"].ToString();
                            // A NULL date or IsActive here throws InvalidCastException. String
                            // columns such as FAO or Branch simply become "".
                            invoiceAddress.DateCreated = (DateTime)dr["DateCreated"];
                            invoiceAddress.DateModified = (DateTime)dr["DateModified"];
                            invoiceAddress.IsActive = (bool)dr["IsActive"];
                            // Indexer assignment means a repeated InvoiceAddressId overwrites the
                            // earlier entry, so the last row wins, instead of throwing as Add
                            // would. This and every child write below need the collection to be
                            // non-null on a newly created Trust.
                            trust.InvoiceAddresses[invoiceAddress.InvoiceAddressId] = invoiceAddress;
                        }
                    }

                    //ANAs
                    if (trustDataSet.Tables.Count > 2)
                    {
                        // Table 2 holds ANAs, keyed by ANAId. As with every child collection, a
                        // later duplicate replaces the earlier one.
                        foreach (DataRow dr in trustDataSet.Tables[2].Rows)
                        {
                            ANA newANA = new ANA();
                            newANA.ANAId = dr["ANAId"].ToString();
                            newANA.ANAFirstName = dr["ANAFirstName"].ToString();
                            newANA.ANALastName = dr["ANALastName"].ToString();
                            newANA.ANAEmailAddress = dr["ANAEmailAddress"].ToString();
                            trust.ANAs[newANA.ANAId] = newANA;
                        }
                    }

                    //SoldTo
                    if (trustDataSet.Tables.Count > 3)
                    {
                        // Table 3 holds SoldTos. The columns match the invoice address table, and
                        // NULL dates or IsActive throw in the same way.
                        foreach (DataRow dr in trustDataSet.Tables[3].Rows)
                        {
                            SoldTo newSoldTo = new SoldTo();
                            newSoldTo.SoldToId = dr["SoldToId"].ToString();
                            newSoldTo.CytebexAccountNumber = dr["CytebexAccountNumber"].ToString();
                            newSoldTo.AddressLine1 = dr["AddressLine1"].ToString();
                            newSoldTo.AddressLine2 = dr["AddressLine2"].ToString();
                            newSoldTo.AddressLine3 = dr["AddressLine3"].ToString();
                            newSoldTo.AddressPostcode = dr["AddressPostcode"].ToString();
                            newSoldTo.AddressTown = dr["AddressTown"].ToString();
                            newSoldTo.DepartmentName = dr["DepartmentName"].ToString();
                            newSoldTo.FAO = dr["FAO"].ToString();
                            newSoldTo.SoldToId = dr["SoldToId"].ToString();
                            newSoldTo.OrganisationName = dr["OrganisationName"].ToString();
                            newSoldTo.TrustId = dr["TrustId"].ToString();
                            newSoldTo.TrustName = dr["TrustName"].ToString();
                            newSoldTo.Branch = dr["Branch"].ToString();
                            newSoldTo.DateCreated = (DateTime)dr["DateCreated"];
                            newSoldTo.DateModified = (DateTime)dr["DateModified"];
                            newSoldTo.IsActive = (bool)dr["IsActive"];
                            // A repeated SoldToId keeps only the last row.
                            trust.SoldTos[newSoldTo.SoldToId] = newSoldTo;
                        }
                    }
                    //GP
                    if (trustDataSet.Tables.Count > 4)
                    {
                        // Table 4 holds the trust's GPs, keyed by GPId.
                        foreach (DataRow dr in trustDataSet.Tables[4].Rows)
                        {
                            GP newGP = new GP();
                            newGP.GPAddressLine1 = dr["GPAddressLine1"].ToString();
                            newGP.GPAddressLine2 = dr["GPAddressLine2"].ToString();
                            newGP.GPAddressLine3 = dr["GPAddressLine3"].ToString();
                            newGP.GPAddressPostcode = dr["GPAddressPostcode"].ToString();
                            newGP.GPId = dr["GPId"].ToString();
                            newGP.GPAddressTown = dr["GPAddressTown"].ToString();
                            // The same CrmReference normalisation as in the search methods, so "
                            // AB12 " is stored as "ab12".
                            newGP.CrmReference = dr["CrmReference"].ToString().Trim().ToLower();
                            newGP.GPPractice = dr["GPPractice"].ToString();
                            newGP.GPTelephoneNumber = dr["GPTelephoneNumber"].ToString();
                            // A NULL IsActive throws here, as it does for GP contacts.
                            newGP.IsActive = (bool)dr["IsActive"];
                            trust.GPs[newGP.GPId] = newGP;
                        }
                    }
                    
                    //DeliveryOptions
                    if (trustDataSet.Tables.Count > 5)
                    {
                        // Table 5 holds delivery options. They are id, short code and description
                        // triples keyed by DeliveryOptionId.
                        foreach (DataRow dr in trustDataSet.Tables[5].Rows)
                        {
                            DeliveryOption newDeliveryOption = new DeliveryOption();
                            newDeliveryOption.DeliveryOptionId = dr["DeliveryOptionId"].ToString();
                            newDeliveryOption.DeliveryOptionShortcode = dr["DeliveryOptionShortCode"].ToString();
                            newDeliveryOption.DeliveryOptionDescription = dr["DeliveryOptionDescription"].ToString();
                            trust.DeliveryOptions[newDeliveryOption.DeliveryOptionId] = newDeliveryOption;
                        }
                    }
                    //ReferringHealthBoards
                    if (trustDataSet.Tables.Count > 6)
                    {
                        // Table 6 holds referring health boards as id and name pairs. This
                        // collection is filled even though the trust's own IsReferringHealthBoard
                        // flag is not read in this method.
                        foreach (DataRow dr in trustDataSet.Tables[6].Rows)
                        {
                            ReferringHealthBoard newReferringHealthBoard = new ReferringHealthBoard();
                            newReferringHealthBoard.ReferringHealthBoardId = dr["ReferringHealthBoardId"].ToString();
                            newReferringHealthBoard.ReferringHealthBoardName = dr["ReferringHealthBoardName"].ToString();
                            trust.ReferringHealthBoards[newReferringHealthBoard.ReferringHealthBoardId] = newReferringHealthBoard;
                        }
                    }
                    //ClinicalTeams
                    if (trustDataSet.Tables.Count > 7)
                    {
                        // Table 7 holds clinical teams as id and name pairs. A repeated id keeps
                        // the last name.
                        foreach (DataRow dr in trustDataSet.Tables[7].Rows)
                        {
                            ClinicalTeam newClinicalTeam = new ClinicalTeam();
                            newClinicalTeam.ClinicalTeamId = dr["ClinicalTeamId"].ToString();
                            newClinicalTeam.ClinicalTeamName = dr["ClinicalTeamName"].ToString();
                             trust.ClinicalTeams[newClinicalTeam.ClinicalTeamId] = newClinicalTeam;
                        }
                    }
                    //PatientAreas
                    if (trustDataSet.Tables.Count > 8)
                    {
                        // Table 8 holds patient areas, keyed by PatientAreaId.
                        foreach (DataRow dr in trustDataSet.Tables[8].Rows)
                        {
                            PatientArea newPatientArea = new PatientArea();
                            newPatientArea.PatientAreaId = dr["PatientAreaId"].ToString();
                            newPatientArea.PatientAreaName = dr["PatientAreaName"].ToString();
                            trust.PatientAreas[newPatientArea.PatientAreaId] = newPatientArea;
                        }
                    }
                    //TubeTypes
                    if (trustDataSet.Tables.Count > 9)
                    {
                        // Table 9 holds tube types, keyed by TubeTypeId.
                        foreach (DataRow dr in trustDataSet.Tables[9].Rows)
                        {
                            TubeType newTubeType = new TubeType();
                            newTubeType.TubeTypeId = dr["TubeTypeId"].ToString();
                            newTubeType.TubeTypeName = dr["TubeTypeName"].ToString();
                            trust.TubeTypes[newTubeType.TubeTypeId] = newTubeType;
                        }
                    }
                    //FeedAdministrations
                    if (trustDataSet.Tables.Count > 10)
                    {
                        // Table 10 holds feed administrations, keyed by FeedAdministrationId.
                        foreach (DataRow dr in trustDataSet.Tables[10].Rows)
                        {
                            FeedAdministration newFeedAdministration = new FeedAdministration();
                            newFeedAdministration.FeedAdministrationId = dr["FeedAdministrationId"].ToString();
                            newFeedAdministration.FeedAdministrationName = dr["FeedAdministrationName"].ToString();
                            trust.FeedAdministrations[newFeedAdministration.FeedAdministrationId] = newFeedAdministration;
                        }
                    }
                    //ReasonForStoppings
                    if (trustDataSet.Tables.Count > 11)
                    {
                        // Table 11 holds reasons for stopping, keyed by ReasonForStoppingId.
                        foreach (DataRow dr in trustDataSet.Tables[11].Rows)
                        {
                            ReasonForStopping newReasonForStopping = new ReasonForStopping();
                            newReasonForStopping.ReasonForStoppingId = dr["ReasonForStoppingId"].ToString();
                            newReasonForStopping.ReasonForStoppingName = dr["ReasonForStoppingName"].ToString();
                            trust.ReasonForStoppings[newReasonForStopping.ReasonForStoppingId] = newReasonForStopping;
                        }
                    }
                    //DiagnosisCategorys
                    if (trustDataSet.Tables.Count > 12)
                    {
                        // Table 12 holds diagnosis categories, stored in the trust's
                        // DiagnosisCategorys collection.
                        foreach (DataRow dr in trustDataSet.Tables[12].Rows)
                        {
                            DiagnosisCategory newDiagnosisCategory = new DiagnosisCategory();
                            newDiagnosisCategory.DiagnosisCategoryId = dr["DiagnosisCategoryId"].ToString();
                            newDiagnosisCategory.DiagnosisCategoryName = dr["DiagnosisCategoryName"].ToString();
                            trust.DiagnosisCategorys[newDiagnosisCategory.DiagnosisCategoryId] = newDiagnosisCategory;
                        }
                    }
                    //ACBSIndicators
                    if (trustDataSet.Tables.Count > 13)
                    {
                        // Table 13 holds ACBS indicators, keyed by ACBSIndicatorId.
                        foreach (DataRow dr in trustDataSet.Tables[13].Rows)
                        {
                            ACBSIndicator newACBSIndicator = new ACBSIndicator();
                            newACBSIndicator.ACBSIndicatorId = dr["ACBSIndicatorId"].ToString();
                            newACBSIndicator.ACBSIndicatorName = dr["ACBSIndicatorName"].ToString();
                            trust.ACBSIndicators[newACBSIndicator.ACBSIndicatorId] = newACBSIndicator;
                        }
                    }
                    //CommunityPrescribingOutcomeStatus
                    if (trustDataSet.Tables.Count > 14)
                    {
                        // Table 14 holds community prescribing outcome statuses. They are stored
                        // in the trust's OutcomeStatuss collection, keyed by OutcomeStatusId.
                        foreach (DataRow dr in trustDataSet.Tables[14].Rows)
                        {
                            CommunityPrescribingOutcomeStatus newOutcomeStatus = new CommunityPrescribingOutcomeStatus();
                            newOutcomeStatus.OutcomeStatusId = dr["OutcomeStatusId"].ToString();
                            newOutcomeStatus.OutcomeStatusName = dr["OutcomeStatusName"].ToString();
                            trust.OutcomeStatuss[newOutcomeStatus.OutcomeStatusId] = newOutcomeStatus;
                        }
                    }
                    //CommunityPrescribingLocationSeen
                    if (trustDataSet.Tables.Count > 15)
                    {
                        // Table 15 holds community prescribing locations seen. It is the last
                        // table read, so any further result sets from the procedure are ignored.
                        foreach (DataRow dr in trustDataSet.Tables[15].Rows)
                        {
                            CommunityPrescribingLocationSeen newLocationSeen = new CommunityPrescribingLocationSeen();
                            newLocationSeen.LocationSeenId = dr["LocationSeenId"].ToString();
                            newLocationSeen.LocationSeenName = dr["LocationSeenName"].ToString();
                            // Keyed by LocationSeenId. An empty id from a NULL column is still a
                            // valid key, so such rows collapse into one entry.
                            trust.LocationSeens[newLocationSeen.LocationSeenId] = newLocationSeen;
                        }
                    }
                }
            }
            //Return the trust
            return trust;

        }

    }
}
