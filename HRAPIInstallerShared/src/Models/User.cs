/*
 * One entry of the Users list in appsettings.json, written with lowercase keys; reading also binds
 * capitalized keys, because Json.NET matches names case-insensitively.
 */
using Newtonsoft.Json;

namespace HR.API.Installer.Shared.Models
{
    public class User
    {
        [JsonProperty("afm")]
        public string AFM { get; set; }
        [JsonProperty("username")]
        public string UserName { get; set; }
        [JsonProperty("password")]
        public string PassWord { get; set; }
    }
}
