/*
 * Builds Oracle connections with the managed Oracle data provider and uses one to confirm that the
 * configured database answers the test query Utils.BuildQueryPerProductGroup returns for a product
 * group. GetDBConnection writes the connection string it builds back into the passed
 * AppSettingsConfig, so callers of the check receive it through the ref parameter.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using Oracle.ManagedDataAccess.Client;
using System.Data;

namespace HR.API.Installer.Shared.Services.OracleServer
{
    public class OracleServerAdmin:IOracleServerAdmin
    {
        /// <summary>
        /// Returns an unopened connection built from the values as given; the caller opens and
        /// disposes it.
        /// </summary>
        public IDbConnection GetOracleServerConnection(string Server, string User, string Password)
        {
            return new OracleConnection(new OracleConnectionStringBuilder
            {
                UserID = User,
                Password = Password,
                DataSource = Server
            }.ConnectionString);
        }

        public IDbConnection GetDBConnection(ref AppSettingsConfig appSettingsConfig)
        {
            string encDbPasswd = "";
            // A null stored password becomes empty before Decrypt is applied.
            if (appSettingsConfig.DatabasePassword != null)
                encDbPasswd = appSettingsConfig.DatabasePassword;
            // DataSource joins server and database name with a slash, so server dbhost:1521 and
            // name ORCL give dbhost:1521/ORCL.
            OracleConnectionStringBuilder oracleConnectionStringBuilder = new OracleConnectionStringBuilder
            {
                UserID = appSettingsConfig.DatabaseUsername,
                Password = encDbPasswd.Decrypt(),
                DataSource = appSettingsConfig.DatabaseServer + "/" + appSettingsConfig.DatabaseName,
            };
            // The stored string contains the password as returned by Decrypt.
            appSettingsConfig.ConnectionString = oracleConnectionStringBuilder.ConnectionString;
            return new OracleConnection(oracleConnectionStringBuilder.ConnectionString);
        }

        public ResultData CheckIfDatabaseExistsAndHasCorrectDB(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig)
        {
            string sqlQueryForTest = Utils.BuildQueryPerProductGroup(productGroup);

            bool successOperation = false;
            try
            {
                using (IDbConnection connection = GetDBConnection(ref appSettingsConfig))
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
                            // A failing query keeps the provider's message. A failure to build or
                            // open the connection goes to the outer catch instead, which returns
                            // the full exception text, stack trace included.
                            message = ex.Message;
                        }
                        return new ResultData { Result = successOperation, Message = message };
                    }
                }
            }
            catch (Exception ex)
            {
                return new ResultData { Result = successOperation, Message = ex.ToString() };
            }
        }
    }
}
