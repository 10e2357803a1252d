/*
 * Contract for SQL Server checks: opening a connection from server, credentials and database name,
 * which may return null. It also verifies a product group's database, either from settings passed
 * by ref or from an already open connection.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using System.Data;

namespace HR.API.Installer.Shared.Services.SQLServer
{
    public interface ISQLServerAdmin
    {

        public ResultData CheckIfDatabaseExistsAndHasCorrectDB(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig);

        public IDbConnection? GetSQLServerConnection(string Server, string User, string Password, string Database);

        public ResultData CheckIfDatabaseExistsAndHasCorrectDB(ProductGroup productGroup, IDbConnection conn);
    }
}
