/*
 * Outcome of an operation; FileService fills Result as the success flag and Message with text for
 * the user.
 */
using HR.API.Installer.Shared.Exceptions;

namespace HR.API.Installer.Shared.Models
{
    public class ResultData
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public string NameOfRules { get; set; }
        public WebApiException ApiException { get; set; }
    }
}
