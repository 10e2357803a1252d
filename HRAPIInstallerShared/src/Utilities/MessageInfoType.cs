/*
 * Four message categories: Database, IIS, API_Settings and API_SettingsAndMulti.
 */
namespace HR.API.Installer.Shared.Utilities
{
    public enum MessageInfoType
    {
        Database,
        IIS,
        API_Settings,
        API_SettingsAndMulti
    }
}
