/*
 * Keeps a file-based Lucene index of patients in a configured folder and answers patient searches
 * from it. The add, delete, clear and merge methods each open a new IndexWriter on one cached
 * directory, do their single job and dispose the writer. Each search method opens its own
 * DirectoryReader and maps stored fields back into Patient objects. Updates are upserts keyed on
 * the exact PatientId term. A search either ANDs per-field wildcard filters or parses a free
 * search term across the name, number and address fields, optionally limited to a patient type.
 * Search and SearchAPI return every live document when given nothing. Progress messages are
 * written to hourly text files when configuration enables them.
 */
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using GalteTec.Client.Cytebex.ERegistration.Common.Search;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using Directory = System.IO.Directory;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Search
{
    /// <summary>
    /// All state is static: the folder path and one cached FSDirectory shared by every method.
    /// Beyond that the class holds only the writers, readers and analyzers local to each call.
    /// </summary>
    public static class PatientLuceneSearch
    {
        /// <summary>
        /// Index folder: the configured application folder joined with the relative path Search/P.
        /// GetAllIndexRecords checks this folder directly, and the _directory property opens it.
        /// </summary>
        private static string _luceneDir = Path.Combine(ConfigurationHelper.AppSettingConfigurationFolderPath, "Search/P");

        #region Properties

        /// <summary>
        /// Backing field for _directory. It is null until the first access; after that the same
        /// FSDirectory is returned for the life of the process.
        /// </summary>
        private static FSDirectory _directoryTemp;
        /// <summary>
        /// Every writer and reader in this class gets its directory through this property, so the
        /// first call of any method triggers the lock clean-up below.
        /// </summary>
        private static FSDirectory _directory
        {
            get
            {
                // Captured before the assignment below so the lock clean-up runs only on the first
                // access in this process, not every time a writer or reader is created.
                bool isFirstOpen = _directoryTemp == null;
                if (_directoryTemp == null)
                {
                    // FSDirectory.Open picks a file-system implementation for the folder; the
                    // object is reused by all later calls.
                    _directoryTemp = FSDirectory.Open(new DirectoryInfo(_luceneDir));
                }
                // A write lock left behind by a process that ended while holding a writer would
                // make every new IndexWriter fail to get the lock. So on first open any existing
                // lock is released.
                if (isFirstOpen && IndexWriter.IsLocked(_directoryTemp)) 
                {
                    IndexWriter.Unlock(_directoryTemp);
                }
                var lockFilePath = Path.Combine(_luceneDir, "write.lock");
                try
                {
                    // The lock file is also removed from disk on first open. A failure here, for
                    // example the file being in use, is reported to ExceptionHandler and the
                    // directory is still returned.
                    if (isFirstOpen && File.Exists(lockFilePath))
                    {
                        File.Delete(lockFilePath);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ProcessException(ex);
                }
                // Later calls skip both clean-up steps and return the cached instance unchanged.
                return _directoryTemp;
            }
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Adds to lucene index.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="writer">The writer.</param>
        private static void _addToLuceneIndex(Patient patient, IndexWriter writer)
        {
            // remove older index entry
            var searchQuery = new TermQuery(new Term("PatientId", patient.PatientId));
            // Delete-then-add makes this an upsert keyed on PatientId. The id field is
            // NOT_ANALYZED, so the term matches the stored value exactly. Lucene applies a
            // buffered delete to documents added earlier through the same writer, so if one batch
            // holds the same PatientId twice, the later patient is the one kept.
            writer.DeleteDocuments(searchQuery);
            // add new index entry
            var doc = new Document();
            // add lucene fields mapped to db fields
            doc.Add(new Field("PatientId", patient.PatientId, Field.Store.YES, Field.Index.NOT_ANALYZED));
            // ANALYZED fields go through StandardAnalyzer, which splits them into lowercased
            // tokens. That is what lets the lowercased wildcard filters in Search match: a
            // LastName of "Smith-Jones" gives the tokens "smith" and "jones", so "*jon*" matches.
            // NOT_ANALYZED fields keep the whole value as one term, with its original case.
            doc.Add(new Field("FirstName", patient.FirstName, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("LastName", patient.LastName, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("PatientHospitalNumberFormatted", patient.PatientHospitalNumberFormatted, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("PatientHospitalNumber", patient.PatientHospitalNumber, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("AdultPaediatric", patient.AdultPaediatric, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("AdultPaediatricDescription", patient.AdultPaediatricDescription, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field("AddressPostcode", patient.AddressPostcode, Field.Store.YES, Field.Index.ANALYZED));
            // Status, type and id fields are indexed unchanged. A wildcard filter on them runs
            // against the raw stored value as a whole rather than against tokens.
            doc.Add(new Field("PatientStatusDescription", patient.PatientStatusDescription, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientStatusId", patient.PatientStatusId, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientSubmissionStatusId", patient.PatientSubmissionStatusId, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientSubmissionStatusDescription", patient.PatientSubmissionStatusDescription, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientSubmissionStatusDescriptionWithDate", patient.PatientSubmissionStatusDescriptionWithDate, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientTypeDescription", patient.PatientTypeDescription, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientTypeId", patient.PatientTypeId, Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("TrustId", patient.TrustId, Field.Store.YES, Field.Index.NOT_ANALYZED));
            // The discharge receiving HCP id is stored under the name HcpId. Both the HcpId filter
            // and the mapper use that name.
            doc.Add(new Field("HcpId", patient.DischargeReceivingHcpId, Field.Store.YES, Field.Index.NOT_ANALYZED));
            // Counts are stored as decimal strings and parsed back with Convert.ToInt32 in
            // _mapLuceneDocumentToData.
            doc.Add(new Field("ProductCountFeed", patient.ProductCountFeed.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("ProductCountPlastic", patient.ProductCountPlastic.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientSubmissionStatusSequenceOrder", patient.PatientSubmissionStatusSequenceOrder.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
            // bool.ToString() gives "True" or "False". Convert.ToBoolean accepts either case, so
            // the mapper reads it back without lowercasing.
            doc.Add(new Field("IsHcpDeleted", patient.IsHcpDeleted.ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
            // Lowercased so that the wildcard built from the nullable search value, for example
            // "*true*", matches the stored term "true".
            doc.Add(new Field("DischargeIsVatExemption", patient.DischargeIsVatExemption.ToString().ToLower(), Field.Store.YES, Field.Index.NOT_ANALYZED));
            doc.Add(new Field("PatientProductOnHold", patient.PatientProductOnHold.ToString().ToLower(), Field.Store.YES, Field.Index.NOT_ANALYZED));           
            // In a .NET custom format '/' stands for the current culture's date separator. In a
            // culture that uses '-', this stores, for example, "05-03-1990". The mapper turns '-'
            // back into '/' before parsing with the invariant culture.
            doc.Add(new Field("DateOfBirth", patient.DateOfBirth.ToString("dd/MM/yyyy"), Field.Store.YES, Field.Index.NOT_ANALYZED));
            // add entry to index
            writer.AddDocument(doc);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the update lucene index.
        /// </summary>
        /// <param name="patients">The patients.</param>
        public static void AddUpdateLuceneIndex(IEnumerable<Patient> patients)
        {
            // Messages reach a file only when logging is enabled in configuration; see
            // LogAPIMessagesToFile.
            LogAPIMessagesToFile("start of AddUpdateLuceneIndex");
            // patients is enumerated here, again on the next line and once more in the loop. A
            // lazily evaluated sequence is therefore evaluated up to three times.
            LogAPIMessagesToFile("count of patients from db :" + (patients?.Count() ?? 0).ToString());
            // A null or empty batch returns before any writer is opened, so the index and its lock
            // are left untouched.
            if (patients == null || patients.Count() == 0) return;
            // init lucene
            var analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);
            // Declared outside the try so the finally block can still dispose it if an exception
            // leaves the using block early.
            IndexWriter writer = null;
            try
            {
                // Counts patients passed to _addToLuceneIndex, both for the progress log and the
                // final total.
                int i = 0;
                // Opening the writer takes the directory's write lock. A second IndexWriter opened
                // on this folder while this one is live fails to get the lock, so these writer
                // methods cannot overlap.
                using (writer = new IndexWriter(_directory, new IndexWriterConfig(Lucene.Net.Util.LuceneVersion.LUCENE_48, analyzer)))
                {
                    // add data to lucene search index (replaces older entry if any)
                    foreach (var patient in patients)
                    {
                        _addToLuceneIndex(patient, writer);
                        // The check runs before i is incremented, so it fires after the 1st,
                        // 5001st and 10001st patients, when i is 0, 5000 and 10000.
                        if (i % 5000 == 0)
                        {
                            LogAPIMessagesToFile(i.ToString() + " records are added in lucene");
                        }
                        i++;
                    }

                    // close handles
                    analyzer.Dispose();
                    // Disposing the writer commits the pending deletes and additions and releases
                    // the write lock. The using block and the finally block then dispose it again;
                    // any error from those later calls goes to ExceptionHandler.
                    writer.Dispose();
                }

                // At this point i equals the number of patients written in this batch.
                LogAPIMessagesToFile("end of AddUpdateLuceneIndex , total records added are : "+ i.ToString());

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; the finally block runs as the exception
                // propagates.
                throw;
            }
            finally
            {
                try
                {
                    // Clean-up errors are logged instead of thrown, so they cannot replace an
                    // exception already propagating from the try block.
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
        }

        /// <summary>
        /// Adds the update lucene index.
        /// </summary>
        /// <param name="patient">The patient.</param>
        public static void AddUpdateLuceneIndex(Patient patient)
        {
            // Wraps the single patient in a one-item list so it follows the same upsert path,
            // logging and commit as a batch.
            AddUpdateLuceneIndex(new List<Patient> { patient });
        }

        /// <summary>
        /// Clears the lucene index record.
        /// </summary>
        /// <param name="patientId">The patient id.</param>
        public static void ClearLuceneIndexRecord(string patientId)
        {
            // IndexWriterConfig requires an analyzer, although a delete by term never analyzes any
            // text.
            var analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);
            IndexWriter writer = null;
            try
            {
                using (writer = new IndexWriter(_directory, new IndexWriterConfig(Lucene.Net.Util.LuceneVersion.LUCENE_48, analyzer)))
                {
                    // remove older index entry
                    var searchQuery = new TermQuery(new Term("PatientId", patientId));
                    // Deletes every document whose PatientId term equals patientId exactly. An id
                    // with no match leaves the documents unchanged; the writer is still disposed
                    // and committed.
                    writer.DeleteDocuments(searchQuery);

                    // close handles
                    analyzer.Dispose();
                    writer.Dispose();
                }
            }
            catch (Exception)
            {
                // Errors opening the writer, for example a lock held by another writer, propagate
                // to the caller after the finally block runs.
                throw;
            }
            finally
            {
                try
                {
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
        }

        /// <summary>
        /// Clears the lucene index.
        /// </summary>
        /// <returns></returns>
        public static bool ClearLuceneIndex()
        {
            var analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);
            IndexWriter writer = null;
            try
            {
                // OpenMode.CREATE starts a new empty index in the folder, and DeleteAll drops
                // anything buffered as well. After a successful dispose, the index holds no
                // documents.
                using (writer = new IndexWriter(_directory, new IndexWriterConfig(Lucene.Net.Util.LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE }))
                {
                    // remove older index entries
                    writer.DeleteAll();

                    // close handles
                    analyzer.Dispose();
                    writer.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Unlike the other writer methods, this one logs a failure and returns false
                // instead of throwing. The finally block still runs before the return.
                ExceptionHandler.ProcessException(ex);
                return false;
            }
            finally
            {
                try
                {
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
            // Reached only when the try block completed, including the writer's dispose.
            return true;
        }

        /// <summary>
        /// Optimizes this instance.
        /// </summary>
        public static void Optimize()
        {
            var analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);
            IndexWriter writer = null;
            try
            {
                // A normal open (create or append) so the existing documents are kept for the
                // merge.
                using (writer = new IndexWriter(_directory, new IndexWriterConfig(Lucene.Net.Util.LuceneVersion.LUCENE_48, analyzer)))
                {
                    // Merging copies segments that are already indexed and never analyzes text, so
                    // the analyzer is not needed after the writer is built.
                    analyzer.Dispose();
                    // Merges all segments into one. This rewrites the whole index, so it takes
                    // time and temporary disk space that grow with the index size.
                    writer.ForceMerge(1);
                    writer.Dispose();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
        }

        /// <summary>
        /// Maps the lucene document to data.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns></returns>
        private static Patient _mapLuceneDocumentToData(Document doc)
        {
            // Rebuilds a Patient from stored fields only; fields the indexer writes but this list
            // omits, such as AdultPaediatricDescription, are not restored. A field absent from the
            // document comes back as null from Get. Convert.ToInt32 and Convert.ToBoolean turn
            // null into 0 and false, while a null DateOfBirth throws at Replace.
            return new Patient
            {
                PatientId = doc.Get("PatientId"),
                FirstName = doc.Get("FirstName"),
                LastName = doc.Get("LastName"),
                PatientHospitalNumber = doc.Get("PatientHospitalNumber"),
                PatientHospitalNumberFormatted = doc.Get("PatientHospitalNumberFormatted"),
                AdultPaediatric = doc.Get("AdultPaediatric"),
                AddressPostcode = doc.Get("AddressPostcode"),
                PatientStatusId = doc.Get("PatientStatusId"),
                PatientStatusDescription = doc.Get("PatientStatusDescription"),
                PatientSubmissionStatusId = doc.Get("PatientSubmissionStatusId"),
                PatientSubmissionStatusDescription = doc.Get("PatientSubmissionStatusDescription"),
                PatientTypeDescription = doc.Get("PatientTypeDescription"),
                PatientTypeId = doc.Get("PatientTypeId"),
                TrustId = doc.Get("TrustId"),
                IsHcpDeleted = Convert.ToBoolean(doc.Get("IsHcpDeleted")),
                HcpId = doc.Get("HcpId"),
                ProductCountFeed = Convert.ToInt32(doc.Get("ProductCountFeed")),
                ProductCountPlastic = Convert.ToInt32(doc.Get("ProductCountPlastic")),
                PatientSubmissionStatusSequenceOrder = Convert.ToInt32(doc.Get("PatientSubmissionStatusSequenceOrder")),
                DischargeIsVatExemption = Convert.ToBoolean(doc.Get("DischargeIsVatExemption")),
                PatientProductOnHold = Convert.ToInt32(doc.Get("PatientProductOnHold")),
                DateOfBirth = DateTime.ParseExact(doc.Get("DateOfBirth").Replace('-','/'), "dd/MM/yyyy", CultureInfo.InvariantCulture),
            };
        }

        /// <summary>
        /// Maps the lucene to data list.
        /// </summary>
        /// <param name="hits">The hits.</param>
        /// <returns></returns>
        private static List<Patient> _mapLuceneToDataList(IEnumerable<Document> hits)
        {
            // Used by GetAllIndexRecords, which has already loaded every document itself.
            return hits.Select(_mapLuceneDocumentToData).ToList();
        }

        /// <summary>
        /// Maps the lucene to data list.
        /// </summary>
        /// <param name="hits">The hits.</param>
        /// <param name="searcher">The searcher.</param>
        /// <returns></returns>
        private static List<Patient> _mapLuceneToDataList(IEnumerable<ScoreDoc> hits,
            IndexSearcher searcher)
        {
            // Loads each hit's stored document through the searcher, keeping score order. The
            // searcher's reader must still be open while this runs, which is why callers map
            // before disposing it.
            return hits.Select(hit => _mapLuceneDocumentToData(searcher.Doc(hit.Doc))).ToList();
        }

        /// <summary>
        /// Parses the query.
        /// </summary>
        /// <param name="searchQuery">The search query.</param>
        /// <param name="parser">The parser.</param>
        /// <returns></returns>
        private static Query parseQuery(string searchQuery, QueryParser parser)
        {
            Query query;
            try
            {
                // Parses the text as query syntax first, so wildcards, quotes and operators typed
                // by the user take effect. For example, "*john smith*" splits at the space into
                // "*john" and "smith*". Each part is searched across all the parser's fields, and
                // the parts are combined with the parser's default OR.
                query = parser.Parse(searchQuery.Trim());
            }
            catch (ParseException)
            {
                // On a syntax error, for example an unbalanced "(", every special character is
                // escaped and the text is parsed again. That includes the asterisks added by
                // callers, so in this fallback they match literally.
                query = parser.Parse(QueryParser.Escape(searchQuery.Trim()));
            }
            return query;
        }

        /// <summary>
        /// The search term over the name, number and address fields, together with the patient type.
        /// </summary>
        private static Query termAndTypeQuery(PatientSearch patientSearch, StandardAnalyzer analyzer)
        {
            // Same field list as the plain term search, so the only difference from that search is
            // the added type clause.
            var typeFieldsQueryParser = new MultiFieldQueryParser(Lucene.Net.Util.LuceneVersion.LUCENE_48, new[] { "FirstName", "LastName", "PatientHospitalNumber", "PatientHospitalNumberFormatted", "AddressPostcode", "AddressLine1", "AddressLine2", "AddressLine3" }, analyzer);
            // The classic parser rejects a leading wildcard unless this is set, and the "*term*"
            // pattern built below starts with one.
            typeFieldsQueryParser.AllowLeadingWildcard = true;
            BooleanQuery typeQuery = new BooleanQuery();
            // Both clauses are MUST. A hit must match the term in at least one field and also have
            // a PatientTypeId that contains the lowercased type value.
            typeQuery.Add(parseQuery(String.Concat("*", patientSearch.SearchTerm.Trim(), "*"), typeFieldsQueryParser), Occur.MUST);
            // PatientTypeId is NOT_ANALYZED, so this wildcard runs against the whole stored id.
            // For example, "*3*" matches both "3" and "13".
            typeQuery.Add(new WildcardQuery(new Term("PatientTypeId", "*" + patientSearch.PatientTypeId.ToLower() + "*")), Occur.MUST);
            return typeQuery;
        }

        #endregion

        #region Search Main
        /// <summary>
        /// Builds one of four query shapes. With no SearchTerm, each filled filter becomes a MUST
        /// wildcard clause. With a SearchTerm, the filter block is skipped entirely, so every
        /// filter except PatientTypeId is ignored.
        /// </summary>
        public static List<Patient> Search(PatientSearch patientSearch)
        {
            BooleanQuery masterQuery = new BooleanQuery();
            bool queryFlag = false;
            LogAPIMessagesToFile("before Multi search :");
            // Filters are read only when SearchTerm is null or empty.
            if (String.IsNullOrEmpty(patientSearch.SearchTerm))
            {
                if (!String.IsNullOrEmpty(patientSearch.FirstName))
                {
                    // Wildcard terms are not analyzed, so the value is lowercased here to match
                    // the lowercased tokens of the ANALYZED name fields. Against NOT_ANALYZED
                    // fields it matches only where the stored text has the same lowercase letters.
                    Query firstNameQuery = new WildcardQuery(new Term("FirstName", "*" + patientSearch.FirstName.ToLower() + "*"));
                    masterQuery.Add(firstNameQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : FirstName");
                }

                if (!String.IsNullOrEmpty(patientSearch.LastName))
                {
                    Query lastNameQuery = new WildcardQuery(new Term("LastName", "*" + patientSearch.LastName.ToLower() + "*"));
                    masterQuery.Add(lastNameQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : LastName");
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientHospitalNumber))
                {
                    Query hospitalNumberQuery = new WildcardQuery(new Term("PatientHospitalNumber", "*" + patientSearch.PatientHospitalNumber.ToLower() + "*"));
                    masterQuery.Add(hospitalNumberQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : PatientHospitalNumber");
                }
                if (!String.IsNullOrEmpty(patientSearch.HcpId))
                {
                    Query HcpIdQuery = new WildcardQuery(new Term("HcpId", "*" + patientSearch.HcpId.ToLower() + "*"));
                    masterQuery.Add(HcpIdQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : HcpId");
                }
                if (!String.IsNullOrEmpty(patientSearch.TrustId))
                {
                    Query TrustIdQuery = new WildcardQuery(new Term("TrustId", "*" + patientSearch.TrustId.ToLower() + "*"));
                    masterQuery.Add(TrustIdQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : TrustId");
                }
                if (!String.IsNullOrEmpty(patientSearch.AdultPaediatric))
                {
                    // The AdultPaediatric filter is matched against the AdultPaediatricDescription
                    // field, not against the AdultPaediatric code field.
                    Query AdultPaediatricDescriptionQuery = new WildcardQuery(new Term("AdultPaediatricDescription", "*" + patientSearch.AdultPaediatric.ToLower() + "*"));
                    masterQuery.Add(AdultPaediatricDescriptionQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : AdultPaediatricDescription");
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientTypeId))
                {
                    Query PatientTypeIdQuery = new WildcardQuery(new Term("PatientTypeId", "*" + patientSearch.PatientTypeId.ToLower() + "*"));
                    masterQuery.Add(PatientTypeIdQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : PatientTypeId");
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientSubmissionStatusId))
                {
                    Query PatientSubmissionStatusIdQuery = new WildcardQuery(new Term("PatientSubmissionStatusId", "*" + patientSearch.PatientSubmissionStatusId.ToLower() + "*"));
                    masterQuery.Add(PatientSubmissionStatusIdQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : PatientSubmissionStatusId");
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientStatusId))
                {
                    Query PatientStatusIdQuery = new WildcardQuery(new Term("PatientStatusId", "*" + patientSearch.PatientStatusId.ToLower() + "*"));
                    masterQuery.Add(PatientStatusIdQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : PatientStatusId");
                }
                // Nullable filters apply whenever they have a value, including false. For example,
                // false becomes "*false*", which matches the lowercased stored term.
                if (patientSearch.DischargeIsVatExemption != null)
                {
                    Query DischargeIsVatExemptionQuery = new WildcardQuery(new Term("DischargeIsVatExemption", "*" + patientSearch.DischargeIsVatExemption.ToString().ToLower() + "*"));
                    masterQuery.Add(DischargeIsVatExemptionQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : DischargeIsVatExemption");
                }
                if (patientSearch.PatientProductOnHold != null)
                {
                    Query PatientProductOnHoldQuery = new WildcardQuery(new Term("PatientProductOnHold", "*" + patientSearch.PatientProductOnHold.ToString().ToLower() + "*"));
                    masterQuery.Add(PatientProductOnHoldQuery, Occur.MUST);
                    queryFlag = true;
                    LogAPIMessagesToFile("inside Multi search : PatientProductOnHold");
                }

            }
            // Written on every call, whichever filters were added above.
            LogAPIMessagesToFile("inside Multi search : PatientProductOnHold");

            IndexSearcher luceneSearch = null;
            // Used only by the query parsers in the term branches; it is disposed on every path by
            // the finally block.
            StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);

            try
            {


                // The reader is a point-in-time view, so writes committed after this line are not
                // seen by this search.
                luceneSearch = new IndexSearcher(DirectoryReader.Open(_directory));
                // Disposes the reader when the block exits, including on the early returns below.
                using (luceneSearch.IndexReader)
                {
                    // With int.MaxValue, every match is returned, ordered by score.
                    const int hits_limit = int.MaxValue;

                    LogAPIMessagesToFile("hits_limit : " + hits_limit.ToString());


                    // At least one filter was added, so the search runs the AND of all filter
                    // clauses.
                    if (queryFlag == true)
                    {
                        LogAPIMessagesToFile("inside Multi search fetch records");
                        List<Patient> results_x = _mapLuceneToDataList(luceneSearch.Search(masterQuery, hits_limit).ScoreDocs, luceneSearch);
                        LogAPIMessagesToFile("results :" + results_x.Count);
                        // Disposed early here as well; the using block and the finally block
                        // dispose again on the way out.
                        analyzer.Dispose();
                        luceneSearch.IndexReader.Dispose();
                        return results_x;
                    }
                    else
                    {
                        LogAPIMessagesToFile("inside Multi search else part");

                        // Reached only with no SearchTerm and no filters, so the result is every
                        // live document. GetAllIndexRecords opens its own reader.
                        if (String.IsNullOrEmpty(patientSearch.SearchTerm))
                        {
                            LogAPIMessagesToFile("inside getall records");
                            return PatientLuceneSearch.GetAllIndexRecords();
                        }

                        // SearchTerm is non-empty from here on. If PatientTypeId is also set, the
                        // term search is narrowed to that type.
                        if (!String.IsNullOrEmpty(patientSearch.PatientTypeId) && !String.IsNullOrEmpty(patientSearch.SearchTerm))
                        {
                            LogAPIMessagesToFile("inside getall records");
                            List<Patient> results_return = _mapLuceneToDataList(luceneSearch.Search(termAndTypeQuery(patientSearch, analyzer), hits_limit).ScoreDocs, luceneSearch);
                            LogAPIMessagesToFile("results count:" + results_return.Count);
                            return results_return;
                        }

                        LogAPIMessagesToFile("Last get details part");

                        // Term only: the term, wrapped in wildcards, is matched across the name,
                        // hospital number and address fields.
                        var multiFieldsQueryParser = new MultiFieldQueryParser(Lucene.Net.Util.LuceneVersion.LUCENE_48, new[] { "FirstName", "LastName", "PatientHospitalNumber", "PatientHospitalNumberFormatted", "AddressPostcode","AddressLine1","AddressLine2","AddressLine3" }, analyzer);
                        multiFieldsQueryParser.AllowLeadingWildcard = true;
                        var query = parseQuery(String.Concat("*", patientSearch.SearchTerm.Trim(), "*"), multiFieldsQueryParser);
                        var results_n = _mapLuceneToDataList(luceneSearch.Search(query, hits_limit).ScoreDocs, luceneSearch);

                        analyzer.Dispose();
                        luceneSearch.IndexReader.Dispose();
                        LogAPIMessagesToFile("results count:" + results_n.Count);
                        return results_n;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (luceneSearch != null)
                    {
                        // Reader and analyzer are disposed here on every exit path; errors from
                        // these calls are logged.
                        luceneSearch.IndexReader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
        }
        #endregion

        #region Search Patient

        /// <summary>
        /// Searches the patient.
        /// </summary>
        /// <param name="patientSearch">The patient search.</param>
        /// <returns></returns>
        public static List<Patient> SearchPatient(PatientSearch patientSearch)
        {
            // Works like the term branches of Search, but with no filter fields, no fallback to
            // all records, and results capped at 50000.
            LogAPIMessagesToFile("Lucerne start :");

            IndexSearcher luceneSearch = null;
            StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);

            try
            {

                luceneSearch = new IndexSearcher(DirectoryReader.Open(_directory));
                using (luceneSearch.IndexReader)
                {
                    // At most 50000 top-scoring hits are mapped; any further matches are dropped.
                    const int hits_limit = 50000;

                    LogAPIMessagesToFile("hits_limit : " + hits_limit.ToString());

                    LogAPIMessagesToFile("inside Multi search else part");

                    // The same type-restricted term search as in Search.
                    if (!String.IsNullOrEmpty(patientSearch.PatientTypeId) && !String.IsNullOrEmpty(patientSearch.SearchTerm))
                    {
                        LogAPIMessagesToFile("inside getall records");
                        List<Patient> results_return = _mapLuceneToDataList(luceneSearch.Search(termAndTypeQuery(patientSearch, analyzer), hits_limit).ScoreDocs, luceneSearch);
                        LogAPIMessagesToFile("resultss count:" + results_return.Count);
                        return results_return;
                    }

                    LogAPIMessagesToFile("Inside fetch 50000 records :");

                    var multiFieldsQueryParser = new MultiFieldQueryParser(Lucene.Net.Util.LuceneVersion.LUCENE_48, new[] { "FirstName", "LastName", "PatientHospitalNumber", "PatientHospitalNumberFormatted", "AddressPostcode", "AddressLine1", "AddressLine2", "AddressLine3" }, analyzer);
                    multiFieldsQueryParser.AllowLeadingWildcard = true;
                    // SearchTerm must be non-null here: Trim on null throws a
                    // NullReferenceException, which the catch rethrows.
                    var query = parseQuery(String.Concat("*", patientSearch.SearchTerm.Trim(), "*"), multiFieldsQueryParser);
                    var results = _mapLuceneToDataList(luceneSearch.Search(query, hits_limit).ScoreDocs, luceneSearch);
                    analyzer.Dispose();
                    luceneSearch.IndexReader.Dispose();
                    LogAPIMessagesToFile("results count:" + results.Count);
                    return results;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (luceneSearch != null)
                    {
                        luceneSearch.IndexReader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
        }
        #endregion

        #region Search Main Used By API

        /// <summary>
        /// Searches the API.
        /// </summary>
        /// <param name="patientSearch">The patient search.</param>
        /// <returns></returns>
        public static List<Patient> SearchAPI(PatientSearch patientSearch)
        {
            // Builds the same filters as Search, without the log messages.
            BooleanQuery masterQuery = new BooleanQuery();
            bool queryFlag = false;

            if (String.IsNullOrEmpty(patientSearch.SearchTerm))
            {
                if (!String.IsNullOrEmpty(patientSearch.FirstName))
                {
                    Query firstNameQuery = new WildcardQuery(new Term("FirstName", "*" + patientSearch.FirstName.ToLower() + "*"));
                    masterQuery.Add(firstNameQuery, Occur.MUST);
                    queryFlag = true;
                }

                if (!String.IsNullOrEmpty(patientSearch.LastName))
                {
                    Query lastNameQuery = new WildcardQuery(new Term("LastName", "*" + patientSearch.LastName.ToLower() + "*"));
                    masterQuery.Add(lastNameQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientHospitalNumber))
                {
                    Query hospitalNumberQuery = new WildcardQuery(new Term("PatientHospitalNumber", "*" + patientSearch.PatientHospitalNumber.ToLower() + "*"));
                    masterQuery.Add(hospitalNumberQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.HcpId))
                {
                    Query HcpIdQuery = new WildcardQuery(new Term("HcpId", "*" + patientSearch.HcpId.ToLower() + "*"));
                    masterQuery.Add(HcpIdQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.TrustId))
                {
                    Query TrustIdQuery = new WildcardQuery(new Term("TrustId", "*" + patientSearch.TrustId.ToLower() + "*"));
                    masterQuery.Add(TrustIdQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.AdultPaediatric))
                {
                    Query AdultPaediatricDescriptionQuery = new WildcardQuery(new Term("AdultPaediatricDescription", "*" + patientSearch.AdultPaediatric.ToLower() + "*"));
                    masterQuery.Add(AdultPaediatricDescriptionQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientTypeId))
                {
                    Query PatientTypeIdQuery = new WildcardQuery(new Term("PatientTypeId", "*" + patientSearch.PatientTypeId.ToLower() + "*"));
                    masterQuery.Add(PatientTypeIdQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientSubmissionStatusId))
                {
                    Query PatientSubmissionStatusIdQuery = new WildcardQuery(new Term("PatientSubmissionStatusId", "*" + patientSearch.PatientSubmissionStatusId.ToLower() + "*"));
                    masterQuery.Add(PatientSubmissionStatusIdQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (!String.IsNullOrEmpty(patientSearch.PatientStatusId))
                {
                    Query PatientStatusIdQuery = new WildcardQuery(new Term("PatientStatusId", "*" + patientSearch.PatientStatusId.ToLower() + "*"));
                    masterQuery.Add(PatientStatusIdQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (patientSearch.DischargeIsVatExemption != null)
                {
                    Query DischargeIsVatExemptionQuery = new WildcardQuery(new Term("DischargeIsVatExemption", "*" + patientSearch.DischargeIsVatExemption.ToString().ToLower() + "*"));
                    masterQuery.Add(DischargeIsVatExemptionQuery, Occur.MUST);
                    queryFlag = true;
                }
                if (patientSearch.PatientProductOnHold != null)
                {
                    Query PatientProductOnHoldQuery = new WildcardQuery(new Term("PatientProductOnHold", "*" + patientSearch.PatientProductOnHold.ToString().ToLower() + "*"));
                    masterQuery.Add(PatientProductOnHoldQuery, Occur.MUST);
                    queryFlag = true;
                }

            }

            IndexSearcher luceneSearch = null;
            StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);

            try
            {
                luceneSearch = new IndexSearcher(DirectoryReader.Open(_directory));
                using (luceneSearch.IndexReader)
                {
                    const int hits_limit = int.MaxValue;

                    // Filter clauses present: the search runs their AND with no limit on hits.
                    if (queryFlag == true)
                    {
                        List<Patient> results_x = _mapLuceneToDataList(luceneSearch.Search(masterQuery, hits_limit).ScoreDocs, luceneSearch);
                        analyzer.Dispose();
                        luceneSearch.IndexReader.Dispose();
                        return results_x;
                    }
                    else
                    {
                        // No SearchTerm and no filters, so every live document is returned.
                        if (String.IsNullOrEmpty(patientSearch.SearchTerm))
                        {
                            return PatientLuceneSearch.GetAllIndexRecords();
                        }

                        // Unlike Search, there is no PatientTypeId branch here, so with a
                        // SearchTerm the type is not applied.
                        var multiFieldsQueryParser = new MultiFieldQueryParser(Lucene.Net.Util.LuceneVersion.LUCENE_48, new[] { "FirstName", "LastName", "PatientHospitalNumber", "PatientHospitalNumberFormatted", "AddressPostcode", "AddressLine1", "AddressLine2", "AddressLine3" }, analyzer);
                        multiFieldsQueryParser.AllowLeadingWildcard = true;
                        var query = parseQuery(String.Concat("*", patientSearch.SearchTerm.Trim(), "*"), multiFieldsQueryParser);
                        var results_n = _mapLuceneToDataList(luceneSearch.Search(query, hits_limit).ScoreDocs, luceneSearch);
                        analyzer.Dispose();
                        luceneSearch.IndexReader.Dispose();
                        return results_n;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    analyzer.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (luceneSearch != null)
                    {
                        luceneSearch.IndexReader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }
        }
        #endregion

        #region Get All Records

        /// <summary>
        /// Gets all index records.
        /// </summary>
        /// <returns></returns>
        public static List<Patient> GetAllIndexRecords()
        {
            // Returns an empty list when the folder has no files, so a never-built index does not
            // reach DirectoryReader.Open. A missing folder makes GetFiles throw
            // DirectoryNotFoundException instead.
            if (Directory.GetFiles(_luceneDir).Count() == 0)
            {
                //return empty list
                return new List<Patient>();
            }

            // set up lucene searcher
            IndexSearcher searcher = null;
            IndexReader reader = null;
            try
            {
                // Opened directly rather than through a searcher-owned using, so the reader is
                // disposed explicitly below and in the finally block.
                reader = DirectoryReader.Open(_directory);
                searcher = new IndexSearcher(reader);

                var docs = new List<Document>();
                // Null when the index has no deletions, meaning every slot below MaxDoc is live.
                var liveDocs = MultiFields.GetLiveDocs(reader);
                // Walks every document slot and keeps the live ones. For example, MaxDoc 5 with
                // slot 2 deleted gives liveDocs.Get(2) false and four documents. No query or
                // scoring is involved, so the order is index order.
                for (var i = 0; i < reader.MaxDoc; i++)
                {
                    if (liveDocs == null || liveDocs.Get(i)) docs.Add(searcher.Doc(i));
                }

                // The documents are already in memory, so mapping after the reader closes needs no
                // open index. The finally block disposes the reader again.
                reader.Dispose();
                return _mapLuceneToDataList(docs);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                try
                {
                    // If DirectoryReader.Open threw, reader is still null. The resulting
                    // NullReferenceException from this call is caught and logged, and the original
                    // exception continues.
                    reader.Dispose();
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
                try
                {
                    if (searcher != null)
                    {
                        // searcher.IndexReader is the same reader object disposed above.
                        searcher.IndexReader.Dispose();
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandler.ProcessException(e);
                }
            }

        }
        #endregion

        #region Get All Records Config - Sample

        /// <summary>
        /// Gets the configuration value.
        /// </summary>
        /// <param name="configurationKey">The configuration key.</param>
        /// <returns></returns>
        public static string GetConfigurationValue(string configurationKey)
        {
            // Returns the raw appSettings value, or an empty string when the key is absent, so
            // callers can compare strings without null checks.
            if (ConfigurationManager.AppSettings[configurationKey] != null)
            {
                return ConfigurationManager.AppSettings[configurationKey].ToString();
            }
            return "";
        }
        #endregion

        #region Get All Records - Log

        /// <summary>
        /// Logs the API messages to file.
        /// </summary>
        /// <param name="Message">The message.</param>
        public static void LogAPIMessagesToFile(string Message)
        {
            // Logging is on only when EnableMessageLogging is exactly "1". Any other value, or an
            // absent key, skips all file work.
            if (GetConfigurationValue("EnableMessageLogging") == "1")
            {
                string WebAPILoggingFilePath = GetConfigurationValue("WebAPILoggingFilePath");
                // File names carry the hour in the format yyyyMMddhh, where hh is the 12-hour
                // clock. Lines written at 09:15 and at 21:15 on the same day both go to the file
                // ending 09.
                string APIMessagesFileName = "\\APIMessages_";
                // Uses the lock object exposed by ExceptionHandler, so writes here are serialized
                // within this process with any other code locking on it.
                lock (ExceptionHandler.LogFileLock)
                lock (ExceptionHandler.LogFileLock)
                using (FileStream fs = new FileStream(WebAPILoggingFilePath + APIMessagesFileName + (DateTime.Now).ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
                {
                    StreamWriter sw = new StreamWriter(fs);
                    // OpenOrCreate leaves the position at offset 0, so seeking to the end makes
                    // each write append instead of overwriting earlier lines.
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    sw.WriteLine(DateTime.Now.ToString() + ": " + Message);
                    // Closing the writer flushes the line and also closes the underlying
                    // FileStream before the using block ends.
                    sw.Close();
                }
            }

        }
        #endregion

        #region Error Log

        /// <summary>
        /// Logs the API error to file.
        /// </summary>
        /// <param name="Message">The message.</param>
        public static void LogAPIErrorToFile(string Message)
        {
            // Unlike LogAPIMessagesToFile, this writes every time, with no EnableMessageLogging
            // check. It uses the same folder, hourly naming and append logic, with the APIError_
            // prefix.
            string WebAPILoggingFilePath = GetConfigurationValue("WebAPILoggingFilePath");
            string APIMessagesFileName = "\\APIError_";
            // Same shared lock as the message log, so error and message writes within this process
            // do not interleave.
            lock (ExceptionHandler.LogFileLock)
            using (FileStream fs = new FileStream(WebAPILoggingFilePath + APIMessagesFileName + (DateTime.Now).ToString("yyyyMMddhh") + ".txt", FileMode.OpenOrCreate, FileAccess.Write))
            {
                StreamWriter sw = new StreamWriter(fs);
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine(DateTime.Now.ToString() + ": " + Message);
                sw.Close();
            }

        }
        #endregion
    }
}
