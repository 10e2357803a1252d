/*
 * Fluent contract for pre-install checks. Each method returns the concrete HRApiBuilder so that
 * calls can be chained. The checks cover internet and other connectivity, SQL Server or Oracle
 * access, IIS presence, package size and file count.
 */
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.Validators
{
    public interface IHRApiBuilder
    {
        HRApiBuilder HasInternetConnection();
        HRApiBuilder HasLorleNexConnection();
        HRApiBuilder HasMSSQLConnection(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig);
        HRApiBuilder HasOracleSQLConnection(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig);
        HRApiBuilder HasIISInstalled();
        HRApiBuilder HasFileSizeUpToFiveMbytes(AppSettingsConfig appSettingsConfig);
        HRApiBuilder HasCorrectFilesCount(AppSettingsConfig appSettingsConfig);
    }
}
