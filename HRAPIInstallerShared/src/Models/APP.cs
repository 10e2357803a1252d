/*
 * Plain data holder for a product name, a version string and the two string values S1 and S3.
 */
using System;

namespace HR.API.Installer.Shared.Models
{
    public class APP
    {
        public String PRODUCTNAME { get; set; }
        public String VERSION { get; set; }
        public String S1 { get; set; }
        public String S3 { get; set; }
    }
}
