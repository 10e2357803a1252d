/*
 * Connectivity checks the installer runs, each reporting through ResultData. The port check takes
 * the installer settings as its input.
 */
using HR.API.Installer.Shared.Models;
using HR.API.Installer.Shared.Models.Settings;
using System.Net.NetworkInformation;

namespace HR.API.Installer.Shared.Services.ConnectivityService
{
    public interface IConnectivity
    {
        public ResultData CheckInternetConnectivity();
        public ResultData CheckLorleNexConnectivity();
        public ResultData CheckForInternetConnection();

        public ResultData CheckIfPortFree(AppSettingsConfig appSettingsConfig);
    }
}
