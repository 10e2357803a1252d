/*
 * Contract for deploying the API to IIS from the installer settings, saving new database settings
 * for a named application pool, and applying edited settings to an installed site.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.IISService
{
    public interface IApiInstallOnIISService
    {
        public ResultData Start(AppSettingsConfig appSettingsConfig);
        public ResultData SaveNewDatabaseConfigs(AppSettingsConfig appSettingsConfig, string poolName);
        public ResultData EditAppSettingsChangesOnIIS(AppSettingsConfig appSettingsConfig);
    }
}
