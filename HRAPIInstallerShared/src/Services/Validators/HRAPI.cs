using HR.API.Installer.Shared.Models;

namespace HR.API.Installer.Shared.Services.Validators
{
    /// <summary>
    /// Outcome of the builder checks: one flag per check, the last result, every result in order,
    /// and whether the whole chain passed.
    /// </summary>
    public class HRAPI
    {
        public bool HasAdminRights { get; set; }
        public bool HasOsWindowsServer2012AndUp { get; set; }
        public bool HasInternetConnection { get; set; }
        public bool HasDirectoryAccess { get; set; }
        public bool HasFileAccess { get; set; }
        public bool HasLorleNexConnection { get; set; }
        public bool HasInstalledIIS { get; set; }
        public bool HasValidIISVersion { get; set; }
        public bool IsFolderExistsOnIIS { get; set; }
        public bool CheckIfWebAPIExists { get; set; }
        public bool IsPoolExist { get; set; }
        public bool HasPortFree { get; set; }
        public bool HasTheSameNameInPoolIIS { get; set; }
        public bool HasMSSQLServerConnection { get; set; }
        public bool HasOracleSQLServerConnection { get; set; }
        public bool HasCorrectFilesCount { get; set; }
        public bool HasCorrectVersion { get; set; }
        public bool HasFileSizeUpToFiveMbytes { get; set; }
        public bool IsValid { get; set; }
        public ResultData ResultData { get; set; }
        public List<ResultData> Results { get; } = new List<ResultData>();

        /// <summary>
        /// The messages of the failed checks, one a line.
        /// </summary>
        public string GetErrorMessage()
        {
            return string.Join(Environment.NewLine, Results.Where(r => !r.Result).Select(r => r.Message));
        }
    }
}
