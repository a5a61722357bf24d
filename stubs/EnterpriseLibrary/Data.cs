// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data (not served by NuGet here): the members
// that the project calls, over MySqlConnector and the project's MariaDB.
// DatabaseFactory.CreateDatabase() opens the connection string that the config's
// <dataConfiguration defaultDatabase="..."/> section names. The code leaves a procedure's optional
// parameters off and relies on SQL Server's parameter defaults; MariaDB procedures have none, so
// each parameter that the procedure declares and the caller left off is sent as NULL, and the
// procedure applies its default.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>The config section &lt;dataConfiguration defaultDatabase="name"/&gt;.</summary>
    public class DatabaseSettings : ConfigurationSection
    {
        [ConfigurationProperty("defaultDatabase", IsRequired = true)]
        public string DefaultDatabase
        {
            get { return (string)this["defaultDatabase"]; }
            set { this["defaultDatabase"] = value; }
        }
    }

    public static class DatabaseFactory
    {
        public static Database CreateDatabase()
        {
            var settings = ConfigurationManager.GetSection("dataConfiguration") as DatabaseSettings;
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The dataConfiguration section with a defaultDatabase is missing.");
            }
            return CreateDatabase(settings.DefaultDatabase);
        }

        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings[name];
            if (connection == null)
            {
                throw new ConfigurationErrorsException("No connection string named '" + name + "'.");
            }
            return new Database(connection.ConnectionString);
        }
    }

    /// <summary>
    /// Unlike Enterprise Library's abstract Database, whose provider-specific subclasses choose the
    /// ADO.NET provider, this stub is a concrete class that always builds MySqlConnector commands
    /// and connections.
    /// </summary>
    public class Database
    {
        // procedure name (lower case) -> its declared parameter names, in order
        private static readonly ConcurrentDictionary<string, string[]> procedureParameters =
            new ConcurrentDictionary<string, string[]>();

        public Database(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; private set; }

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return new MySqlCommand(storedProcedureName) { CommandType = CommandType.StoredProcedure };
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return new MySqlCommand(query) { CommandType = CommandType.Text };
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, value, 0);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, ParameterDirection.Output, DBNull.Value, size);
        }

        private static void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, object value, int size)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;
            if (size > 0)
            {
                parameter.Size = size;
            }
            command.Parameters.Add(parameter);
        }

        public IDataReader ExecuteReader(DbCommand command)
        {
            MySqlConnection connection = Open(command);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (Open(command))
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(DbCommand command)
        {
            using (Open(command))
            {
                return command.ExecuteScalar();
            }
        }

        public DataSet ExecuteDataSet(DbCommand command)
        {
            using (Open(command))
            using (var adapter = new MySqlDataAdapter((MySqlCommand)command))
            {
                var dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private MySqlConnection Open(DbCommand command)
        {
            var connection = new MySqlConnection(ConnectionString);
            connection.Open();
            command.Connection = connection;
            if (command.CommandType == CommandType.StoredProcedure)
            {
                AddMissingParameters(connection, command);
            }
            return connection;
        }

        private static void AddMissingParameters(MySqlConnection connection, DbCommand command)
        {
            // Each procedure's declared parameter list is read from information_schema once per
            // schema and procedure name, then kept for the life of the process. A procedure whose
            // parameters change while the program runs keeps its old list here.
            string[] declared = procedureParameters.GetOrAdd(
                connection.Database + "." + command.CommandText.ToLowerInvariant(),
                key => ReadParameters(connection, command.CommandText));
            var given = new HashSet<string>(
                command.Parameters.Cast<DbParameter>().Select(p => p.ParameterName.TrimStart('@', '?')),
                StringComparer.OrdinalIgnoreCase);
            foreach (string name in declared.Where(n => !given.Contains(n)))
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@" + name;
                parameter.Value = DBNull.Value;
                command.Parameters.Add(parameter);
            }
        }

        private static string[] ReadParameters(MySqlConnection connection, string procedureName)
        {
            var names = new List<string>();
            using (var query = new MySqlCommand(
                "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
                "AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND PARAMETER_MODE IS NOT NULL " +
                "ORDER BY ORDINAL_POSITION", connection))
            {
                query.Parameters.AddWithValue("@name", procedureName);
                using (var reader = query.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                }
            }
            return names.ToArray();
        }
    }
}
