using HR.API.Installer.Shared.Services.Interfaces;
using HR.API.Installer.Shared.Utilities;
using Microsoft.Win32;
using System.Diagnostics;

namespace HR.API.Installer.Shared.Services
{
    /// <summary>
    /// Finds the .NET 8 shared frameworks in the registry values that the .NET installers write
    /// (one value per installed version) and installs the missing ones silently with winget.
    /// </summary>
    public class DotNetInstallerService : IDotNetInstallerService
    {
        private const string SharedFxKey = @"SOFTWARE\dotnet\Setup\InstalledVersions\x64\sharedfx\";

        /// <summary>
        /// Reports which of the two .NET 8 frameworks, the runtime and ASP.NET Core, are present.
        /// </summary>
        public DotnetInstall LatestDotnetInstalled()
        {
            bool net = HasVersion8("Microsoft.NETCore.App");
            bool aspNet = HasVersion8("Microsoft.AspNetCore.App");
            if (net && aspNet)
                return DotnetInstall.Both;
            if (net)
                return DotnetInstall.OnlyNet;
            return aspNet ? DotnetInstall.OnlyAspNet : DotnetInstall.None;
        }

        public bool HasRightDotNetVersion()
        {
            return LatestDotnetInstalled() == DotnetInstall.Both;
        }

        public async Task DownloadAndInstallDotNet()
        {
            DotnetInstall installed = LatestDotnetInstalled();
            // Installs only what is missing. OnlyNet skips the runtime, OnlyAspNet skips ASP.NET
            // Core, and Both installs nothing.
            if (installed != DotnetInstall.Both && installed != DotnetInstall.OnlyNet)
                await InstallWithWinget("Microsoft.DotNet.Runtime.8");
            if (installed != DotnetInstall.Both && installed != DotnetInstall.OnlyAspNet)
                await InstallWithWinget("Microsoft.DotNet.AspNetCore.8");
        }

        private static bool HasVersion8(string framework)
        {
            // The installers write these keys in the 32-bit view of the registry.
            using RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            using RegistryKey key = baseKey.OpenSubKey(SharedFxKey + framework);
            // Each installed version is a value name. So "8.0.11" counts, while "7.0.20" or a
            // missing key does not.
            return key != null && key.GetValueNames().Any(version => version.StartsWith("8."));
        }

        private static async Task InstallWithWinget(string package)
        {
            var psi = new ProcessStartInfo
            {
                FileName = "winget.exe",
                Arguments = $"install {package} --silent --accept-package-agreements --accept-source-agreements",
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(psi);
            // Standard error is read to the end before waiting, so a full pipe buffer cannot block
            // the exit.
            string error = await process.StandardError.ReadToEndAsync();
            await process.WaitForExitAsync();
            // A non-zero exit code becomes an exception carrying winget's error output.
            if (process.ExitCode != 0)
                throw new Exception($"Winget failed (code {process.ExitCode}): {error}");
        }
    }
}
