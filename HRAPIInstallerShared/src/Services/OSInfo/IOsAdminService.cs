/*
 * Contract for operating system checks: version and build number, Windows Server level,
 * administrator rights, directory and file permissions, and .NET Core runtime presence. The checks
 * that report to the user return ResultData.
 */
using HR.API.Installer.Shared.Models;
using System.Runtime.Versioning;
using System.Security.AccessControl;

namespace HR.API.Installer.Shared.Services.OSInfo
{
    public interface IOsAdminService
    {
        string GetOSVersion();
        int GetOSBuildNumber();
        bool IsOSVersionUpOfWindowsServer2012();
        bool IsOSVersionUpOfWindowsServer2016();
        ResultData CheckOSVersion();
        public ResultData HasAdminRightsOnWindows();
        public ResultData HasDirectoryPermissions(string pathName);
        public ResultData HasFilePermissions(string fileName);
        public ResultData CheckIfExistsDotNetCoreRunTime();
    }
}
