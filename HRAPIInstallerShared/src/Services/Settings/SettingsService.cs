/*
 * Holds the SQL Server and Oracle admin services for settings checks. HasDatabaseConnection
 * returns false for every product group without calling either of them.
 */
using HR.API.Installer.Shared.Services.OracleServer;
using HR.API.Installer.Shared.Services.SQLServer;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.Settings
{
    public class SettingsService : ISettingsService
    {
        private readonly ISQLServerAdmin _sqlServerAdmin;
        private readonly IOracleServerAdmin _oracleServerAdmin;

        public SettingsService(ISQLServerAdmin sqlServerAdmin, IOracleServerAdmin oracleServerAdmin) 
        { 
            _sqlServerAdmin = sqlServerAdmin;
            _oracleServerAdmin = oracleServerAdmin;
        }

        public bool HasDatabaseConnection(ProductGroup productGroup)
        {
            return false;
        }
    }
}
