/*
 * Checks a remote update service for a newer HRAPI or installer build and saves it to disk.
 * GetUpdateFile builds a query URL from the product, the installed version and an app number, and
 * returns the deserialised UpdateFile. GetUpdateBinary then passes that UpdateFile to
 * DownloadUpdateFile and writes the bytes under the application folder. Both requests share one
 * HttpClient per service instance. Failures become null, an empty UpdateFile or false rather than
 * exceptions, except for the serial lookup.
 */
using HR.API.Installer.Shared.Extension;
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using HR.API.Installer.Shared.Services.Files;
using HR.API.Installer.Shared.Services.Repositories;
using HR.API.Installer.Shared.Services.SQLServer;
using HR.API.Installer.Shared.Utilities;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace HR.API.Installer.Shared.Services.Updater
{
    public class UpdateFileService : IUpdateFileService
    {
        private readonly HttpClient _httpClient;
        private readonly ISQLServerAdmin _sqlServerAdmin;

        private readonly IEpsilonPayrollRepo _epsilonPayrollRepo;

        /// <summary>
        /// Base URL for update queries, read once per instance from HRAPI_UPDATE_ENDPOINT with a
        /// built-in fallback; GetUpdateFile appends path segments with no separator, so the value
        /// must end with a slash.
        /// </summary>
        private readonly string _endPoint = Environment.GetEnvironmentVariable("HRAPI_UPDATE_ENDPOINT") ?? "https://updates.example/es/";
        public UpdateFileService(
            IEpsilonPayrollRepo epsilonPayrollRepo,
            ISQLServerAdmin sqlServerAdmin
            )
        {
            // One client per service instance, reused by GetUpdateFile and DownloadUpdateFile.
            _httpClient = new HttpClient();
            _epsilonPayrollRepo = epsilonPayrollRepo;
            _sqlServerAdmin = sqlServerAdmin;
        }

        public async Task<byte[]> DownloadUpdateFile(UpdateFile updateFile)
        {
            try
            {

                // No request is made unless the UpdateFile exists, its Status equals
                // UpdateStatusType.On and it carries a URL; otherwise null is returned.
                if (updateFile != null && updateFile.Status == (int)UpdateStatusType.On && updateFile.FileUrl != null)
                {
                    var url = updateFile.FileUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                        ? "https://" + updateFile.FileUrl.Substring("http://".Length)
                        : updateFile.FileUrl;
                    byte[] bytes;
                    using (var file = await _httpClient.GetStreamAsync(url).ConfigureAwait(false))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            // The whole response is buffered in memory before being returned.
                            await file.CopyToAsync(memoryStream);
                            bytes = memoryStream.ToArray();
                        }
                    }
                    // An empty body is reported as null, the same as a failed download.
                    return bytes != null && bytes.Length > 0 ? bytes : null;

                }
                return null;
            }
            catch (Exception e)
            {
                // Any network or I/O failure also yields null, so callers see one result for every
                // kind of failure.
                return null;
            }
        }

        public async Task<UpdateFile> GetUpdateFile(
            AppSettingsConfig appSettingsConfig,
            UpdateType updateType,
            SetupActions setupActions)
        {

            // HRAPI updates use app number 19004 and every other UpdateType uses 19005; the number
            // is always the last URL segment and is sometimes also used as param.
            var APPNumber = updateType == UpdateType.HRAPI ? 19004 : 19005;
            var appVersion = updateType == UpdateType.HRAPI ? (setupActions == SetupActions.IsInitSetup ? "0.0.0.0" : FileService.GetFileVersion(appSettingsConfig.PathToInstall + "\\CalneniaHR.API.exe")) : Utils.GetVersion();
            var update = new UpdateFile();
            // For an initial HRAPI setup param is the app number. Otherwise, for the product kind
            // tested here, it is the serial read from SQL Server with the configured credentials
            // and the decrypted password; for other kinds it is the app number. This runs before
            // the try, so a failing database lookup reaches the caller.
            string param = updateType == UpdateType.HRAPI && setupActions == SetupActions.IsInitSetup ? APPNumber.ToString() :
                appSettingsConfig.ProductKind == ProductKind.Pylon ? _epsilonPayrollRepo.GetAppSerial(_sqlServerAdmin.GetSQLServerConnection(appSettingsConfig.DatabaseServer, appSettingsConfig.DatabaseUsername, appSettingsConfig.DatabasePassword.Decrypt(), appSettingsConfig.DatabaseName)) : APPNumber.ToString();
            string url = $"{_endPoint}updatefile/{param}/{appVersion}/{APPNumber}";
            LogWriterClass.LogWrite(url);
            try
            {
                using (var res = await _httpClient.GetAsync(url))
                {
                    try
                    {
                        // A non-success code throws here and is logged by the inner catch, leaving
                        // update empty.
                        res.EnsureSuccessStatusCode();
                        // Only 200 is deserialised; another 2xx code such as 204 also leaves
                        // update empty.
                        if (res.StatusCode == HttpStatusCode.OK)
                        {
                            var result = JsonConvert.DeserializeObject<UpdateFile>
                                (await res.Content.ReadAsStringAsync());
                            if (result != null)
                            {
                                update = result;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogWriterClass.LogWrite("error :" + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                LogWriterClass.LogWrite("error :" + e.Message);
            }
            // Never null: callers get a new, empty UpdateFile when the query or parsing fails.
            return update;
        }

        public async Task<bool> GetUpdateBinary(
            string appPath,
            UpdateFile updateFile,
            UpdateType updateType)
        {
            if (updateFile != null && updateFile.Status == (int)UpdateStatusType.On)
            {
                // DownloadUpdateFile repeats the status check and returns null for any failure.
                byte[] bytes = await DownloadUpdateFile(updateFile);
                var path = Path.Combine(appPath, updateType == UpdateType.HRAPI ? Utils.HRAPIupd : Utils.HRInstaller);
                // File.Create runs before the null check, so the target is created or truncated
                // even when the download failed, leaving a zero-length file.
                using (var outputFile = new BinaryWriter(File.Create(path)))
                {
                    if (bytes != null)
                    {
                        outputFile.Write(bytes);
                        outputFile.Flush();
                    }
                    // True only when downloaded bytes were written.
                    return bytes != null;
                }
            }
            return false;
        }
    }
}
