/*
 * Plain data holder for an update download: Serial, Dkey, file URL, length, version, a numeric
 * Status and a response description.
 */
namespace HR.API.Installer.Shared.Models
{
    public class UpdateFile
    {
        public string Serial { get; set; }

        public string Dkey { get; set; }

        public string FileUrl { get; set; }

        public int Length { get; set; }

        public string Version { get; set; }

        public int Status { get; set; }

        public string ResponseDescription { get; set; }
    }
}
