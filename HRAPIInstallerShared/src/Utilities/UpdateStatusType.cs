namespace HR.API.Installer.Shared.Utilities
{
    /// <summary>
    /// Status of an update file: On when a newer file is offered, Offline while the servers are
    /// under maintenance.
    /// </summary>
    public enum UpdateStatusType
    {
        On = 1,
        Offline
    }
}
