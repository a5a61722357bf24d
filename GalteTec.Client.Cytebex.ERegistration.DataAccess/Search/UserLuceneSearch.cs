/*
 * Keeps a Lucene.Net index of User records in a folder on disk and searches it. Every operation
 * uses the lazily opened shared directory. Each write method opens its own IndexWriter with a
 * StandardAnalyzer, does its work, and disposes both, so the changes are committed before it
 * returns. Any error raised by the later cleanup in finally is passed to ExceptionHandler. Search
 * builds either an AND of wildcard field filters or one parsed query over several fields, then
 * maps each hit's stored fields back into a User. With no filter and no search term it returns
 * every live document through GetAllIndexRecords.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis;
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
using Directory = System.IO.Directory;
using Lucene.Net.Util;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess.Search
{
  public static class UserLuceneSearch
  {
    /// <summary>
    /// The index lives in the "Search/U" subfolder of the configured folder. GetAllIndexRecords
    /// also lists this path directly to check that the folder has files before opening a reader.
    /// </summary>
    private static string _luceneDir =
      Path.Combine(ConfigurationHelper.AppSettingConfigurationFolderPath, "Search/U");

    /// <summary>
    /// Cache behind _directory, null until the property is first read; being static, it is shared
    /// by every method for the life of the process.
    /// </summary>
    private static FSDirectory _directoryTemp;

    /// <summary>
    /// Opens the FSDirectory on the first read and returns the same instance on every later read.
    /// </summary>
    private static FSDirectory _directory
    {
      get
      {
        if (_directoryTemp != null) return _directoryTemp;
        _directoryTemp = FSDirectory.Open(new DirectoryInfo(_luceneDir));
        // The first read of this property removes any write lock left on the folder, first through Lucene
        // and then by deleting write.lock itself. An IndexWriter opened afterwards therefore never
        // waits on or fails over a leftover lock.
        if (IndexWriter.IsLocked(_directoryTemp)) IndexWriter.Unlock(_directoryTemp);
        // The lock path is built from the same _luceneDir the FSDirectory was opened on, so the
        // file deleted here belongs to this index.
        var lockFilePath = Path.Combine(_luceneDir, "write.lock");
        try
        {
          if (File.Exists(lockFilePath)) File.Delete(lockFilePath);
        }
        catch (Exception ex)
        {
          // A failed delete is reported but not rethrown, so the property still returns the opened
          // directory.
          ExceptionHandler.ProcessException(ex);
        }

        return _directoryTemp;
      }
    }

    /// <summary>
    /// Adds or replaces one user: deleting by the exact UserId term before adding leaves a single
    /// live document per id, even after repeated calls. The caller owns the writer, and nothing is
    /// committed until that writer is disposed.
    /// </summary>
    private static void _addToLuceneIndex(User user, IndexWriter writer)
    {
      var searchQuery = new TermQuery(new Term("UserId", user.UserId));
      writer.DeleteDocuments(searchQuery);

      var doc = new Document();
      // NOT_ANALYZED fields are indexed as one exact token with case kept. ANALYZED fields are
      // split into words and lower-cased by the StandardAnalyzer, which is what the lowercased
      // wildcard filters in Search rely on.
      doc.Add(new Field("UserId", user.UserId, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("FirstName", user.FirstName, Field.Store.YES, Field.Index.ANALYZED));
      doc.Add(new Field("LastName", user.LastName, Field.Store.YES, Field.Index.ANALYZED));
      // Null optional values are stored as empty strings, so the field is still present and reads
      // back as empty rather than missing.
      doc.Add(new Field("MiddleName", string.IsNullOrEmpty(user.MiddleName) ? "" : user.MiddleName,
        Field.Store.YES, Field.Index.ANALYZED));
      doc.Add(new Field("EmailAddress", string.IsNullOrEmpty(user.EmailAddress) ? "" : user.EmailAddress,
        Field.Store.YES, Field.Index.ANALYZED));
      doc.Add(new Field("MobileNumber", string.IsNullOrEmpty(user.MobileNumber) ? "" : user.MobileNumber,
        Field.Store.YES, Field.Index.ANALYZED));
      doc.Add(new Field("Username", user.Username, Field.Store.YES, Field.Index.ANALYZED));
      doc.Add(new Field("RoleId", user.RoleId, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("RoleDescription", user.RoleDescription, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("HospitalId", user.HospitalId, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("HospitalName", string.IsNullOrEmpty(user.HospitalName) ? "" : user.HospitalName,
        Field.Store.YES, Field.Index.NOT_ANALYZED));
      // DateTime.ToString() writes the current culture's format and GetDate reads it back with
      // Convert.ToDateTime, also culture-based. A missing date is stored as an empty string, which
      // GetDate maps to null.
      doc.Add(new Field("DateLastLoggedIn",
        user.DateLastLoggedIn.HasValue ? user.DateLastLoggedIn.Value.ToString() : "", Field.Store.YES,
        Field.Index.NOT_ANALYZED));
      doc.Add(new Field("DateCurrentLoggedIn",
        user.DateCurrentLoggedIn.HasValue ? user.DateCurrentLoggedIn.Value.ToString() : "", Field.Store.YES,
        Field.Index.NOT_ANALYZED));
      // bool.ToString() gives "True" or "False", which Convert.ToBoolean in
      // _mapLuceneDocumentToData parses back.
      doc.Add(new Field("IsAccountLocked", user.IsAccountLocked.ToString(), Field.Store.YES,
        Field.Index.NOT_ANALYZED));
      doc.Add(new Field("ContractId", user.ContractId, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("ContractName", string.IsNullOrEmpty(user.ContractName) ? "" : user.ContractName,
        Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("UserTrustsAsString", user.UserTrustsAsString, Field.Store.YES,
        Field.Index.NOT_ANALYZED));
      doc.Add(new Field("TrustId", user.TrustId, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("TrustName", string.IsNullOrEmpty(user.TrustName) ? "" : user.TrustName,
        Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("JobTitleShortCode", user.JobTitleShortCode, Field.Store.YES, Field.Index.NOT_ANALYZED));
      doc.Add(new Field("JobTitleDescription", user.JobTitleDescription, Field.Store.YES,
        Field.Index.NOT_ANALYZED));
      doc.Add(new Field("RoleId", user.RoleId, Field.Store.YES, Field.Index.NOT_ANALYZED));
      
      // AddDocument only buffers the document in the writer; readers see it after the writer
      // commits on dispose.
      writer.AddDocument(doc);
    }

    /// <summary>
    /// Indexes all given users in one writer session. A null or empty sequence returns before any
    /// writer is opened. Errors from opening the writer or indexing propagate to the caller.
    /// </summary>
    public static void AddUpdateLuceneIndex(IEnumerable<User> users)
    {
      if (users == null || users.Count() == 0) return;

      var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
      IndexWriter indexWriter = null;
      try
      {
        // The default OpenMode of IndexWriterConfig is CREATE_OR_APPEND: an empty folder gets a
        // new index and an existing index is appended to.
        using (indexWriter = new IndexWriter(_directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
        {
          foreach (var user in users) _addToLuceneIndex(user, indexWriter);

          analyzer.Dispose();
          // Disposing the writer here commits the buffered deletions and additions before the
          // block ends.
          indexWriter.Dispose();
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      finally
      {
       

        try
        {
          // Cleanup failures are only reported, so they cannot replace an exception that is
          // already propagating from the try block.
          analyzer.Dispose();
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }

        try
        {
            if (indexWriter != null)
            {
                indexWriter.Dispose();
            }
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }
      }
    }

    /// <summary>
    /// Wraps the user in a one-element list, so a null user passes the empty check and fails once
    /// its UserId is read.
    /// </summary>
    public static void AddUpdateLuceneIndex(User user)
    {
      AddUpdateLuceneIndex(new List<User> { user });
    }

    /// <summary>
    /// Deletes every document whose UserId term equals userId exactly, with case kept. If none
    /// match, the index is left as it was, but a writer is still opened and committed.
    /// </summary>
    public static void ClearLuceneIndexRecord(string userId)
    {
      var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
      IndexWriter indexWriter = null;
      try
      {
        using (indexWriter = new IndexWriter(_directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
        {
          var searchQuery = new TermQuery(new Term("UserId", userId));
          indexWriter.DeleteDocuments(searchQuery);

          analyzer.Dispose();
          indexWriter.Dispose();
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      finally
      {
        

        try
        {
          analyzer.Dispose();
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }

        try
        {
            if (indexWriter != null)
            {
                indexWriter.Dispose();
            }
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }
      }
    }

    /// <summary>
    /// Empties the whole index. Unlike the other write methods, it reports a failure and returns
    /// false instead of throwing.
    /// </summary>
    public static bool ClearLuceneIndex()
    {
      var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
      IndexWriter indexWriter = null;
      try
      {
        // OpenMode.CREATE opens the index fresh, discarding existing segments, and
        // DeleteAll then clears anything still buffered.
        using (indexWriter = new IndexWriter(_directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE }))
        {
          indexWriter.DeleteAll();
          analyzer.Dispose();
          indexWriter.Dispose();
        }
      }
      catch (Exception ex)
      {
        ExceptionHandler.ProcessException(ex);
        return false;
      }
      finally
      {
       

        try
        {
          analyzer.Dispose();
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }

        try
        {
            if (indexWriter != null)
            {
                indexWriter.Dispose();
            }
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }
      }

      return true;
    }

    /// <summary>
    /// Merges the index into one segment. The analyzer can be disposed first because merging never
    /// analyzes text.
    /// </summary>
    public static void Optimize()
    {
      var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
      IndexWriter indexWriter = null;
      try
      {
        using (indexWriter = new IndexWriter(_directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer)))
        {
          analyzer.Dispose();
          // ForceMerge(1) merges the index segments into one.
          indexWriter.ForceMerge(1);
          indexWriter.Dispose();
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      finally
      {
        

        try
        {
          analyzer.Dispose();
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }

        try
        {
            if (indexWriter != null)
            {
                indexWriter.Dispose();
            }
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }
      }
    }

    /// <summary>
    /// Rebuilds a User from stored fields. Document.Get returns null for an absent field, so only
    /// MiddleName and MobileNumber are normalized to empty; the other fields stay null.
    /// Convert.ToBoolean maps a null IsAccountLocked to false but throws on other text such as
    /// "yes". In that case the document is written to the error file and the exception is rethrown.
    /// </summary>
    private static User _mapLuceneDocumentToData(Document doc)
    {
      try
      {
        return new User
        {
          UserId = doc.Get("UserId"),
          FirstName = doc.Get("FirstName"),
          LastName = doc.Get("LastName"),
          MiddleName = string.IsNullOrEmpty(doc.Get("MiddleName")) ? string.Empty : doc.Get("MiddleName"),
          MobileNumber =
            string.IsNullOrEmpty(doc.Get("MobileNumber")) ? string.Empty : doc.Get("MobileNumber"),
          JobTitleDescription = doc.Get("JobTitleDescription"),
          JobTitleShortCode = doc.Get("JobTitleShortCode"),
          EmailAddress = doc.Get("EmailAddress"),
          Username = doc.Get("Username"),
          RoleId = doc.Get("RoleId"),
          RoleDescription = doc.Get("RoleDescription"),
          HospitalId = doc.Get("HospitalId"),
          HospitalName = doc.Get("HospitalName"),
          DateLastLoggedIn = GetDate(doc.Get("DateLastLoggedIn")),
          DateCurrentLoggedIn = GetDate(doc.Get("DateCurrentLoggedIn")),
          IsAccountLocked = Convert.ToBoolean(doc.Get("IsAccountLocked")),
          ContractId = doc.Get("ContractId"),
          ContractName = doc.Get("ContractName"),
          TrustId = doc.Get("TrustId"),
          TrustName = doc.Get("TrustName"),
          UserTrustsAsString = doc.Get("UserTrustsAsString")
        };
      }
      catch (Exception)
      {
        ExceptionHandler.WriteErrorToFile(doc.ToString());
        throw;
      }
    }

    /// <summary>
    /// An empty value gives null, and so does text that does not parse as a date. Example: "" and
    /// "abc" both map to null, so a bad date never stops the mapping of a user.
    /// </summary>
    private static DateTime? GetDate(string date)
    {
      try
      {
        return string.IsNullOrEmpty(date) ? null : (DateTime?)Convert.ToDateTime(date);
      }
      catch (Exception ex)
      {
        return null;
      }
    }

    private static List<User> _mapLuceneToDataList(IEnumerable<Document> hits)
    {
      return hits.Select(_mapLuceneDocumentToData).ToList();
    }

    /// <summary>
    /// hit.Doc is the internal document id, loaded through the same searcher. Users come back in
    /// the order of ScoreDocs, best score first.
    /// </summary>
    private static List<User> _mapLuceneToDataList(IEnumerable<ScoreDoc> hits, IndexSearcher searcher)
    {
      return hits.Select(hit => _mapLuceneDocumentToData(searcher.Doc(hit.Doc))).ToList();
    }

    /// <summary>
    /// Parses the text as typed, and on a ParseException parses it again with every query-syntax
    /// character escaped. Escape also escapes the "*" added by Search. Example: "*smith(*" fails,
    /// and the retry searches for the literal text "*smith(*". A ParseException from the second
    /// parse propagates.
    /// </summary>
    private static Query parseQuery(string searchQuery, QueryParser parser)
    {
      Query query;
      try
      {
        query = parser.Parse(searchQuery.Trim());
      }
      catch (ParseException)
      {
        query = parser.Parse(QueryParser.Escape(searchQuery.Trim()));
      }

      return query;
    }

    /// <summary>
    /// When SearchTerm is empty, each filled filter adds a MUST wildcard "*value*", so all of them
    /// must match. Example: FirstName "Ann" and LastName "Lee" give FirstName:*ann* AND
    /// LastName:*lee*. When SearchTerm is set, these filters are ignored and SearchTerm is parsed
    /// instead.
    /// </summary>
    public static List<User> Search(UserSearch userSearch)
    {
      var searchQuery = new BooleanQuery();

      // Becomes true once any field filter is added; it then selects the filter branch below.
      var noFilterSpecified = false;

      if (string.IsNullOrEmpty(userSearch.SearchTerm))
      {
        if (!string.IsNullOrEmpty(userSearch.FirstName))
        {
          var firstNameTerm = new WildcardQuery(new Term("FirstName", "*" + userSearch.FirstName.ToLower() + "*"));
          searchQuery.Add(firstNameTerm, Occur.MUST);
          noFilterSpecified = true;
        }

        if (!string.IsNullOrEmpty(userSearch.LastName))
        {
          var lastNameTerm = new WildcardQuery(new Term("LastName", "*" + userSearch.LastName.ToLower() + "*"));
          searchQuery.Add(lastNameTerm, Occur.MUST);
          noFilterSpecified = true;
        }

        if (!string.IsNullOrEmpty(userSearch.Username))
        {
          var usernameTerm = new WildcardQuery(new Term("Username", "*" + userSearch.Username.ToLower() + "*"));
          searchQuery.Add(usernameTerm, Occur.MUST);
          noFilterSpecified = true;
        }

        // Non-analyzed fields such as ContractId, TrustId, HospitalId and RoleId keep their stored
        // case, so these lowercased patterns match only ids whose letters are lower case.
        if (!string.IsNullOrEmpty(userSearch.ContractId))
        {
          var contractIdTerm =
            new WildcardQuery(new Term("ContractId", "*" + userSearch.ContractId.ToLower() + "*"));
          searchQuery.Add(contractIdTerm, Occur.MUST);
          noFilterSpecified = true;
        }

        if (!string.IsNullOrEmpty(userSearch.TrustId))
        {
          var trustIdTerm = new WildcardQuery(new Term("TrustId", "*" + userSearch.TrustId.ToLower() + "*"));
          searchQuery.Add(trustIdTerm, Occur.MUST);
          noFilterSpecified = true;
        }

        if (!string.IsNullOrEmpty(userSearch.HospitalId))
        {
          var hospitalIdTerm =
            new WildcardQuery(new Term("HospitalId", "*" + userSearch.HospitalId.ToLower() + "*"));
          searchQuery.Add(hospitalIdTerm, Occur.MUST);
          noFilterSpecified = true;
        }

        if (!string.IsNullOrEmpty(userSearch.RoleId))
        {
          var roleIdTerm = new WildcardQuery(new Term("RoleId", "*" + userSearch.RoleId.ToLower() + "*"));
          searchQuery.Add(roleIdTerm, Occur.MUST);
          noFilterSpecified = true;
        }
      }

      IndexSearcher searcher = null;
      var analyzer = new StandardAnalyzer(LuceneVersion.LUCENE_48);
      try
      {
        // A new reader is opened on every call, so each search sees the most recently committed
        // index.
        searcher = new IndexSearcher(DirectoryReader.Open(_directory));
        using (searcher.IndexReader)
        {
          // Passing int.MaxValue as the hit count returns every match rather than a top-N page.
          var totalHits = int.MaxValue;
          if (noFilterSpecified)
          {
            var result =
              _mapLuceneToDataList(searcher.Search(searchQuery, null, totalHits).ScoreDocs, searcher);
            
            analyzer.Dispose();
            searcher.IndexReader.Dispose();

            return result;
          }
          else
          {
            // No filter and no term falls back to the full listing. The finally block still runs
            // to dispose the analyzer and the reader.
            if (string.IsNullOrEmpty(userSearch.SearchTerm)) return GetAllIndexRecords();

            // The term is matched against four fields; IsANAHospitalSearch swaps Username for
            // HospitalName.
            var parser = new MultiFieldQueryParser(LuceneVersion.LUCENE_48,
              new[] { "FirstName", "LastName", "Username", "EmailAddress" }, analyzer);
            if (userSearch.IsANAHospitalSearch)
              parser = new MultiFieldQueryParser(LuceneVersion.LUCENE_48,
                new[] { "FirstName", "LastName", "HospitalName", "EmailAddress" }, analyzer);

            // Needed because the term is wrapped in a leading "*". Example: "Jo" becomes "*Jo*".
            // The classic parser lower-cases wildcard terms by default and joins the fields with
            // OR, so it matches "jo" anywhere in any of the four fields.
            parser.AllowLeadingWildcard = true;
            var query = parseQuery("*" + userSearch.SearchTerm + "*", parser);
            var result =
              _mapLuceneToDataList(searcher.Search(query, null, totalHits).ScoreDocs, searcher);

            
            analyzer.Dispose();
            searcher.IndexReader.Dispose();

            return result;
          }
        }
      }
      catch (Exception ex)
      {
        throw;
      }
      finally
      {
        

        try
        {
          analyzer.Dispose();
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }

        try
        {
            if (searcher != null)
            {
                searcher.IndexReader.Dispose();
            }
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }
      }
    }

    /// <summary>
    /// Returns every live document as a User, or an empty list if the folder holds no files.
    /// Directory.GetFiles throws if the folder does not exist.
    /// </summary>
    public static List<User> GetAllIndexRecords()
    {
      if (Directory.GetFiles(_luceneDir).Length == 0) return new List<User>();

      IndexSearcher searcher = null;
      IndexReader indexReader = null;
      try
      {
        indexReader = DirectoryReader.Open(_directory);
        searcher = new IndexSearcher(indexReader);
        var docs = new List<Document>();

        // Every document id below MaxDoc that is not deleted is visited (null live docs means no
        // deletions), so each stored user is collected once.
        var liveDocs = MultiFields.GetLiveDocs(indexReader);
        for (var i = 0; i < indexReader.MaxDoc; i++) if (liveDocs == null || liveDocs.Get(i)) docs.Add(searcher.Doc(i));

        // The reader can be closed before mapping, because the Document objects are already loaded
        // into docs.
        indexReader.Dispose();

        return _mapLuceneToDataList(docs);
      }
      catch (Exception ex)
      {
        throw;
      }
      finally
      {
       

        try
        {
            indexReader.Dispose();
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }

        try
        {
            if (searcher != null)
            {
                searcher.IndexReader.Dispose();
            }
        }
        catch (Exception ex)
        {
          ExceptionHandler.ProcessException(ex);
        }
      }
    }
  }
}
