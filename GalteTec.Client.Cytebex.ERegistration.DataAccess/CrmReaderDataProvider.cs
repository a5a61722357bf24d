using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace GalteTec.Client.Cytebex.ERegistration.DataAccess
{
    /// <summary>
    /// Reads from the CRM database, through the "CrmReader" connection string.
    /// </summary>
    public static class CrmReaderDataProvider
    {
        /// <summary>
        /// Runs the query text as passed, with no parameters, against the CRM database.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataSet ExecuteDatasetQuery(string query)
        {
            Database crmReader = DatabaseFactory.CreateDatabase("CrmReader");
            DbCommand cmd = crmReader.GetSqlStringCommand(query);
            return crmReader.ExecuteDataSet(cmd);
        }
    }
}
