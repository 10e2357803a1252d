/*
 * Contract for inspecting and managing IIS: service start and version, ASP.NET module and Windows
 * authentication checks, and whether the site, pool and folder exist. It also covers opening or
 * closing a site and pool, recycling the pool and listing installed APIs. Most calls take the
 * installer settings to identify the site.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;

namespace HR.API.Installer.Shared.Services.IISService
{
    public interface IAdminIIS
    {
        public ResultData TryStart();
        public ResultData TryVersion();
        Version GetVersion();
        bool CheckASPNETModuleInstalled();
        ResultData WindowsAuthInIIS();
        bool ChechIfSiteOpen(AppSettingsConfig appSettingsConfig);
        void RecycleApplicationPool(AppSettingsConfig appSettingsConfig);
        /// <summary>
        /// SwitchSite and OpenClosePoolSite share the toOpen flag. The first reports a bool and the
        /// second a ResultData.
        /// </summary>
        bool SwitchSite(bool toOpen, AppSettingsConfig appSettingsConfig);
        ResultData OpenClosePoolSite(bool toOpen, AppSettingsConfig appSettingsConfig);
        /// <summary>
        /// newSite is optional and defaults to null, here and in the next two checks.
        /// </summary>
        ResultData CheckIfFolderExists(AppSettingsConfig appSettingsConfig, string newSite = null);
        public ResultData IsFolderAlreadyExists(AppSettingsConfig appSettingsConfig, string newSite = null);
        ResultData CheckIfSiteExists(AppSettingsConfig appSettingsConfig, bool reverse, string newSite = null);
        ResultData CheckIfPoolExists(bool isUpdate, AppSettingsConfig appSettingsConfig);
        bool CheckAspNetModule();
        List<ServerInfo> GetInstalledHRApis();
        bool IsApplicationPoolRunning(string poolName);
        bool IsIISRunning();
    }
}
