/*
 * Contract for Oracle checks: opening a connection from a server and credentials, which may return
 * null, or from the settings. It also verifies the database for a product group, taking the
 * settings by ref so they can be updated.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using System.Data;

namespace HR.API.Installer.Shared.Services.OracleServer
{
    public interface IOracleServerAdmin
    {
        public ResultData CheckIfDatabaseExistsAndHasCorrectDB(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig);
        public IDbConnection? GetOracleServerConnection(string Server, string User, string Password);
        public IDbConnection GetDBConnection(ref AppSettingsConfig appSettingsConfig);


    }
}
