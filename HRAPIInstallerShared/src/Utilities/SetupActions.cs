/*
 * Whether a run is a first setup or an update; update file lookup takes it.
 */
namespace HR.API.Installer.Shared.Utilities
{
    public enum SetupActions
    {
        IsInitSetup,
        IsUpdate
    }
}
