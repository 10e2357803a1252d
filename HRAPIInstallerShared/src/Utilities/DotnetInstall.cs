/*
 * Which .NET runtimes are present: none, only ASP.NET, only .NET, or both.
 */
namespace HR.API.Installer.Shared.Utilities
{
    public enum DotnetInstall
    {
        None,
        OnlyAspNet,
        OnlyNet,
        Both
    }
}
