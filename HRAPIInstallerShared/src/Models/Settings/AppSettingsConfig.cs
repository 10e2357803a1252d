/*
 * Carries the installer's collected choices between its services: install path and package, site
 * host and port, database and connection details, API credentials and token settings. Several
 * services take it by ref, so they can write values back into it.
 */
using HR.API.Installer.Shared.Utilities;

namespace HR.API.Installer.Shared.Models.Settings
{
    public class AppSettingsConfig
    {
        /// <summary>
        /// Starts as false and changes only through the setter.
        /// </summary>
        public bool IsColdStart { get; set; } = false;
        public string PathToInstall { get; set; }
        public string Zip { get; set; }

        public string Host { get; set; }

        /// <summary>
        /// The port is held twice, as the int PortNumber and as the string Port. Nothing here keeps
        /// the two in step.
        /// </summary>
        public int PortNumber { get; set; }


        public AppSettingsConfig()
        {
        }
        /// <summary>
        /// Defaults to Pylon, the enum's zero value, until it is set.
        /// </summary>
        public ProductKind ProductKind { get; set; }
        public string ZipLocation { get; set; }
        public string FilesLocation { get; set; }
        public string SiteName { get; set; }
        public string Port { get; set; }
        public string DatabaseServer { get; set; }
        public string DatabaseUsername { get; set; }
        public string DatabasePassword { get; set; }
        public string DatabaseName { get; set; }
        public string ConnectionString { get; set; }

        public string APIUsername { get; set; }
        public string APIPassword { get; set; }
        public string APIConnectionDuration { get; set; }
        public string Audience { get; set; }
        public string Issuer { get; set; }
        public string SecretKey { get; set; }
    }
}
