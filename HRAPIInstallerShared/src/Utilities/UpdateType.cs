/*
 * Which product an update targets: the installer itself or the API.
 */
namespace HR.API.Installer.Shared.Utilities
{
    public enum UpdateType
    {
        HRAPI_Installer,
        HRAPI
    }
}
