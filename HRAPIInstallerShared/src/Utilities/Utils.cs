using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;

namespace HR.API.Installer.Shared.Utilities
{
    /// <summary>
    /// Shared values and helpers of the installer: package file names, versions, connection string
    /// builders, JWT values and the database test query.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// File names under which the API package and the installer package are downloaded into
        /// the installer's folder and then started.
        /// </summary>
        public const string HRAPIupd = "HRAPIupd.exe";
        public const string HRInstaller = "HRInstallerUpd.exe";

        /// <summary>
        /// Compares two versions part by part, missing parts counting as 0; a null, empty or
        /// unreadable version equals nothing.
        /// </summary>
        public static bool AreVersionsEqual(string a, string b)
        {
            if (!Version.TryParse(a, out var first) || !Version.TryParse(b, out var second))
                return false;
            return first.Major == second.Major && first.Minor == second.Minor &&
                Math.Max(first.Build, 0) == Math.Max(second.Build, 0) &&
                Math.Max(first.Revision, 0) == Math.Max(second.Revision, 0);
        }

        public static SqlConnectionStringBuilder GetConnSqlBuild(string conn)
        {
            return new SqlConnectionStringBuilder(conn);
        }

        public static OracleConnectionStringBuilder GetConnOracleBuild(string conn)
        {
            return new OracleConnectionStringBuilder(conn);
        }

        /// <summary>
        /// The JWT audience that the API validates; it is used as the issuer as well.
        /// </summary>
        public static string GetAudience()
        {
            return "CalneniaHR.API";
        }

        /// <summary>
        /// A new random JWT signing secret at each call.
        /// </summary>
        public static string GetSecretKey()
        {
            byte[] secret = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(secret);
            return Convert.ToBase64String(secret);
        }

        /// <summary>
        /// The installer's own file version, as sent to the update service.
        /// </summary>
        public static string GetVersion()
        {
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
        }

        /// <summary>
        /// The query that shows the database is the product's: it reads the APP table, and the
        /// same text runs on SQL Server and Oracle alike.
        /// </summary>
        public static string BuildQueryPerProductGroup(ProductGroup productGroup)
        {
            return "SELECT COUNT(*) FROM APP";
        }
    }
}
