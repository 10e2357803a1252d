/*
 * Builds SQL Server connections with System.Data.SqlClient and runs the test query that
 * Utils.BuildQueryPerProductGroup returns for a product group. One overload builds the connection
 * from AppSettingsConfig and writes the connection string back through ref. The other runs on a
 * connection the caller supplies and still owns.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using System.Data;
using System.Data.SqlClient;

namespace HR.API.Installer.Shared.Services.SQLServer
{
    public class SQLServerAdmin : ISQLServerAdmin
    {
        /// <summary>
        /// Returns an unopened connection that uses SQL authentication with the given values; the
        /// caller opens and disposes it.
        /// </summary>
        public IDbConnection GetSQLServerConnection(string Server, string User, string Password, string Database)
        {
            return new SqlConnection(new SqlConnectionStringBuilder
            {
                UserID = User,
                Password = Password,
                InitialCatalog = Database,
                DataSource = Server
            }.ConnectionString);
        }

        private IDbConnection GetDBConnection(ref AppSettingsConfig appSettingsConfig)
        {
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            string encDbPasswd = "";
            // A null stored password becomes empty before Decrypt. Unlike the Oracle version, the
            // database name goes into InitialCatalog rather than being joined to the server.
            if (appSettingsConfig.DatabasePassword != null)
                encDbPasswd = appSettingsConfig.DatabasePassword;
            sqlConnectionStringBuilder.UserID = appSettingsConfig.DatabaseUsername;
            sqlConnectionStringBuilder.Password = encDbPasswd.Decrypt();
            sqlConnectionStringBuilder.InitialCatalog = appSettingsConfig.DatabaseName;
            sqlConnectionStringBuilder.DataSource = appSettingsConfig.DatabaseServer;
            // The built string, password included, is written back so the caller's config holds it
            // after the check.
            appSettingsConfig.ConnectionString = sqlConnectionStringBuilder.ConnectionString;
            return new SqlConnection(sqlConnectionStringBuilder.ConnectionString);
        }

        public ResultData CheckIfDatabaseExistsAndHasCorrectDB(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig)
        {
            string sqlQueryForTest = Utils.BuildQueryPerProductGroup(productGroup);

            bool successOperation = false;
            try
            {
                using(IDbConnection connection = GetDBConnection(ref appSettingsConfig))
                {
                    connection.Open();
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        // The test query is given 9 seconds before it times out.
                        cmd.CommandTimeout = 9;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlQueryForTest;
                        string message = "Επιτυχής σύνδεση με την βάση δεδομένων.";
                        try
                        {
                            cmd.ExecuteScalar();
                            successOperation = true;
                        }
                        catch (Exception ex)
                        {
                            successOperation = false;
                            message = ex.Message;
                        }
                        return new ResultData { Result = successOperation, Message = message };
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure to build or open the connection returns only the exception message,
                // with Result false.
                return new ResultData { Result = successOperation, Message = ex.Message };
            }
        }

        public ResultData CheckIfDatabaseExistsAndHasCorrectDB(ProductGroup productGroup, IDbConnection conn)
        {
            string sqlQueryForTest = Utils.BuildQueryPerProductGroup(productGroup);

            bool successOperation = false;
            try
            {
                // The supplied connection must be closed on entry: for SqlConnection, an already
                // open one makes Open throw into the outer catch. After the query it is closed but
                // not disposed, so disposal stays with the caller.
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandTimeout = 9;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlQueryForTest;
                    string message = "Επιτυχής σύνδεση με την βάση δεδομένων.";
                    try
                    {
                        cmd.ExecuteScalar();
                        successOperation = true;
                    }
                    catch (Exception ex)
                    {
                        successOperation = false;
                        message = ex.Message;
                    }
                conn.Close();
                    return new ResultData { Result = successOperation, Message = message };
                }
                
            }
            catch (Exception ex)
            {
                // A failure to open the connection returns the full exception text, stack trace
                // included.
                return new ResultData { Result = successOperation, Message = ex.ToString() };
            }
        }
    }
}
