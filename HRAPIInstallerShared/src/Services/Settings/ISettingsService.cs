/*
 * Contract with a single member, which reports whether a database connection is available for the
 * given product group.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.DTOs;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;
using static HR.API.Installer.Shared.Extension.StringExtensions;

namespace HR.API.Installer.Shared.Services.Settings
{
    public interface ISettingsService
    {
        bool HasDatabaseConnection(ProductGroup productGroup);
    }
}
