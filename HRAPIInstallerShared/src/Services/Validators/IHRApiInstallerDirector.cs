/*
 * Contract that yields an HRAPI for a product group, either during setup or after installation,
 * and reports database connectivity. Every call takes the settings by ref, so it may change them.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Settings;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.Validators
{
    public interface IHRApiInstallerDirector
    {
        HRAPI GetApi(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig);
        HRAPI GetApiAfterInstalled(ref AppSettingsConfig appSettingsConfig);
        bool HasDatabaseConnection(ProductGroup productGroup, ref AppSettingsConfig appSettingsConfig);
    }
}
