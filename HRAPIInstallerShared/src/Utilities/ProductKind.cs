/*
 * Products whose display names sit in Description attributes, which ToDescriptionString reads.
 * Values are explicit and not contiguous.
 */
using System.ComponentModel;

namespace HR.API.Installer.Shared.Utilities
{

    public enum ProductKind
    {
        /// <summary>
        /// Pylon is 0, so it is also the default value.
        /// </summary>
        [Description("Epsilon Μισθοδοσία")]
        Pylon,
        [Description("Scan HRMS")]
        ScanHRMS = 4,
        [Description("Premium HRM")]
        PremiumHRM = 5,
        [Description("HCM (SQL Server)")]
        HCM = 6,
        /// <summary>
        /// HCMO follows HCM and takes 7; no member takes 1 to 3.
        /// </summary>
        [Description("HCMO (Oracle)")]
        HCMO,
        [Description("SHR")]
        SHR = 8,
        /// <summary>
        /// ESS follows SHR and takes 9.
        /// </summary>
        [Description("ESS")]
        ESS
    }
}
