/*
 * Answers the installer's operating-system prerequisites: the Windows build number against fixed
 * thresholds, the .NET runtime hosting this process, whether the current user is an administrator,
 * and whether the access control of a directory or file can be read. The ResultData checks set
 * Message only on failure, so a passing result leaves it unset.
 */
using HR.API.Installer.Shared.Models;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace HR.API.Installer.Shared.Services.OSInfo
{
    public class OsAdminService : IOsAdminService
    {
        public string GetOSVersion()
        {
            return Environment.OSVersion.VersionString;
        }

        public int GetOSBuildNumber() 
        {
            return Environment.OSVersion.Version.Build;
        }

        /// <summary>
        /// Βοηθητική μέθοδος για έλεγχο εάν η έκδοση του Λειτουργικού Συστήματος είναι >= 2012
        /// </summary>
        /// <returns>Αληθής/Ψευδής</returns>
        public bool IsOSVersionUpOfWindowsServer2012()
        {
            // Only the build number is compared; Major and Minor play no part.
            return Environment.OSVersion.Version.Build >= 9200;
        }

        public bool IsOSVersionUpOfWindowsServer2016()
        {
            return Environment.OSVersion.Version.Build >= 14393;
        }

        public ResultData CheckOSVersion()
        {
            // Result is taken directly from the build check; a failing result also gets the
            // unsupported-OS message.
            ResultData resultData = new ResultData()
            {
                Result = IsOSVersionUpOfWindowsServer2012()
            };
            if (!resultData.Result)
            {
                resultData.Message = "Η Έκδοση του λειτουργικού δεν υποστηρίζει την εγκατάσταση του HR.API";
            }
            return resultData;
        }

        public ResultData CheckIfExistsDotNetCoreRunTime()
        {
            ResultData resultData = new ResultData();
            // FrameworkDescription describes the runtime executing this installer, not the
            // runtimes installed on the machine.
            string dotNetDescription = RuntimeInformation.FrameworkDescription;
            // Passes only on a version 6 runtime, e.g. ".NET 6.0.5"; ".NET 8.0.6" fails.
            resultData.Result = dotNetDescription.StartsWith(".NET 6.");
            if (!resultData.Result)
            {
                resultData.Message = "Δεν έχετε εγκαταστήσει .Net Core Runtime 6 ";
            }
            return resultData;
        }

        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        public ResultData HasAdminRightsOnWindows()
        {
            ResultData resultData = new ResultData();
            bool isAdmin;
            // IsInRole checks this process's token, so an administrator running the installer
            // without elevation under UAC gets false.
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            resultData.Result = isAdmin;
            if (!resultData.Result)
            {
                resultData.Message = "Δεν έχετε δικαιώματα διαχειριστή.";
            }
            return resultData;
        }

        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        public ResultData HasDirectoryPermissions(string pathName)
        {
            ResultData resultData = new ResultData();
            if (string.IsNullOrWhiteSpace(pathName))
            {
                resultData.Result = false;
                resultData.Message = "Δεν έχετε συμπληρώσει όνομα καταλόγου.";
                return resultData;
            }

            DirectoryInfo directoryInfo = new DirectoryInfo(pathName);

            if (!directoryInfo.Exists)
            {
                resultData.Result = false;
                resultData.Message = "Ο Κατάλογος " + pathName + " δεν υπάρχει.";
                return resultData;
            }

            try
            {
                // Reading the ACL is the probe, so success shows only that the access control can
                // be read. Only UnauthorizedAccessException becomes a failure result; other
                // exceptions reach the caller.
                _ = directoryInfo.GetAccessControl();
                resultData.Result = true;
                return resultData;
            }
            catch (UnauthorizedAccessException)
            {
                resultData.Result = false;
                resultData.Message = "Δεν έχετε δικαιώματα στον συγκεκριμένο κατάλογο " + pathName;
                return resultData;
            }
        }

        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        public ResultData HasFilePermissions(string fileName)
        {
            ResultData resultData = new ResultData();
            if (string.IsNullOrWhiteSpace(fileName))
            {
                resultData.Result = false;
                resultData.Message = "Δεν έχετε συμπληρώσει όνομα αρχείου.";
                return resultData;
            }

            FileInfo fileInfo = new FileInfo(fileName);

            if (!fileInfo.Exists)
            {
                resultData.Result = false;
                resultData.Message = "Το αρχείο " + fileName + " δεν υπάρχει";
                return resultData;
            }

            try
            {
                // Same probe as for directories: only UnauthorizedAccessException is caught, and
                // on success Message stays unset.
                _ = fileInfo.GetAccessControl();
                resultData.Result = true;
            }
            catch (UnauthorizedAccessException)
            {
                resultData.Result = false;
                resultData.Message = "Δεν έχετε δικαιώματα στο συγκεκριμένο αρχείο " + fileName;
            }
            
            return resultData;
        }
    }
}
