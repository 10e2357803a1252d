/*
 * Shapes the JSON settings file of a deployed API for Newtonsoft.Json: logging levels, allowed
 * hosts, token validation values, backend database details and a list of users.
 */
using HR.API.Installer.Shared.Models.Installer;
using Newtonsoft.Json;

namespace HR.API.Installer.Shared.Models.DTOs
{

    public class AppSettings
    {
        public Logging Logging { get; set; }
        public string AllowedHosts { get; set; }
        public JWT JWT { get; set; }
        public Backend Backend { get; set; }
        /// <summary>
        /// Reuses the installer's User model for each entry.
        /// </summary>
        public List<User> Users { get; set; }
    }

    public class Logging
    {
        public LogLevel LogLevel { get; set; }
    }

    public class LogLevel
    {
        public string Default { get; set; }

        /// <summary>
        /// Maps the dotted JSON key, which cannot be a C# identifier.
        /// </summary>
        [JsonProperty("Microsoft.AspNetCore")]
        public string MicrosoftAspNetCore { get; set; }
    }

    public class JWT
    {
        public string ValidAudience { get; set; }
        public string ValidIssuer { get; set; }
        public string Secret { get; set; }
    }

    /// <summary>
    /// Holds the backend type and connection details as plain strings, including Valid.
    /// </summary>
    public class Backend
    {
        public string Type { get; set; }
        public string ConnString { get; set; }
        public string Usr { get; set; }
        public string Pwd { get; set; }
        public string Valid { get; set; }
    }
}
