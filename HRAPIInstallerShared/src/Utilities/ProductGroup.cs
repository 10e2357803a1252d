/*
 * Product lines paired with their database engine, numbered 0 to 6; ESS carries no engine suffix.
 */
namespace HR.API.Installer.Shared.Utilities
{
    public enum ProductGroup
    {
        PylonHRM_MSSQL,
        ScanHRMS_ORACLE,
        PremiumHRM_MSSQL,
        HCM_MSSQL,
        HCM_ORACLE,
        SHR_MSSQL,
        ESS

    }
}
