/*
 * Gives callers one entry point for the installer validations: each method builds a new
 * HRApiBuilder from the injected services and runs a single validation pass on it. Because a
 * builder accumulates results, a fresh one per call keeps Results and IsValid free of entries from
 * earlier runs. appSettingsConfig is passed by ref all the way to the database services, so
 * changes they make reach the caller.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.ConnectivityService;
using HR.API.Installer.Shared.Services.IISService;
using HR.API.Installer.Shared.Services.OracleServer;
using HR.API.Installer.Shared.Services.OSInfo;
using HR.API.Installer.Shared.Services.SQLServer;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.Validators
{
    public class HRApiInstallerDirector : IHRApiInstallerDirector
    {
        private readonly ISQLServerAdmin _sqlServerAdmin;
        private readonly IOracleServerAdmin _oracleServerAdmin;
        private readonly IConnectivity _connectivity;
        private readonly IAdminIIS _checkIIS;
        private readonly IOsAdminService _checkOSVersion;
        private readonly IApiInstallOnIISService _apiInstallOnIISService;

        /// <summary>
        /// The injected services are only stored here and handed unchanged to every builder this
        /// class creates.
        /// </summary>
        public HRApiInstallerDirector(
            ISQLServerAdmin sqlServerAdmin,
            IOracleServerAdmin oracleServerAdmin,
            IConnectivity connectivity,
            IAdminIIS checkIIS,
            IOsAdminService osVersionCheck,
            IApiInstallOnIISService apiInstallOnIISService)
        {
            _sqlServerAdmin = sqlServerAdmin;
            _oracleServerAdmin = oracleServerAdmin;
            _connectivity = connectivity;
            _checkIIS = checkIIS;
            _checkOSVersion = osVersionCheck;
            _apiInstallOnIISService = apiInstallOnIISService;
        }

        /// <summary>
        /// Pre-install validation: the environment checks followed by the database check for the
        /// product group.
        /// </summary>
        public HRAPI GetApi(
            ProductGroup productGroup,
            ref AppSettingsConfig appSettingsConfig)
        {
            var hrApiBuilder = new HRApiBuilder(
                _sqlServerAdmin,
                _oracleServerAdmin,
                _connectivity,
                _checkIIS,
                _checkOSVersion,
                _apiInstallOnIISService);
            return hrApiBuilder.Build(productGroup, ref appSettingsConfig);
        }

        /// <summary>
        /// Post-install validation of the file count and the dll and exe versions.
        /// </summary>
        public HRAPI GetApiAfterInstalled(ref AppSettingsConfig appSettingsConfig)
        {
            var hrApiBuilder = new HRApiBuilder(
                _sqlServerAdmin,
                _oracleServerAdmin,
                _connectivity,
                _checkIIS,
                _checkOSVersion,
                _apiInstallOnIISService);
            return hrApiBuilder.BuildAfterInstalled(ref appSettingsConfig);
        }

        /// <summary>
        /// Database-only check without the environment checks; returns false for product groups the
        /// builder does not handle.
        /// </summary>
        public bool HasDatabaseConnection(
            ProductGroup productGroup,
            ref AppSettingsConfig appSettingsConfig)
        {
            var hrApiBuilder = new HRApiBuilder(
                _sqlServerAdmin,
                _oracleServerAdmin,
                _connectivity,
                _checkIIS,
                _checkOSVersion,
                _apiInstallOnIISService);
            return hrApiBuilder.HasDatabaseConnection(productGroup, ref appSettingsConfig);
        }
    }
}
