/*
 * Contract for reporting which .NET runtimes are present as a DotnetInstall value, and for
 * downloading and installing .NET asynchronously.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.Interfaces
{
    public interface IDotNetInstallerService
    {
        Task DownloadAndInstallDotNet();
        DotnetInstall LatestDotnetInstalled();
        bool HasRightDotNetVersion();
    }
}
