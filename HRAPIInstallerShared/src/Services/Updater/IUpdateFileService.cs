/*
 * Contract for updates in three asynchronous calls: find the update file for the settings, update
 * type and setup action, download its bytes, and fetch its binary into an application path. The
 * first two calls may yield null.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Services.Updater
{
    public interface IUpdateFileService
    {
        Task<UpdateFile?> GetUpdateFile(AppSettingsConfig appSettingsConfig,
            UpdateType updateType,
            SetupActions setupActions);

        Task<byte[]?> DownloadUpdateFile(UpdateFile updateFile);

        Task<bool> GetUpdateBinary(string appPath, UpdateFile updateFile, UpdateType updateType);
    }
}
