using System.Collections;
using System.Net;

namespace HR.API.Installer.Shared.Exceptions
{
    /// <summary>
    /// Creates a new HTTP Exception. Can be thrown by any HTTP method
    /// </summary>
    public class WebApiException : Exception, IEnumerable<object>
    {
        /// <summary>
        /// Returns the optional HttpStatusCode
        /// </summary>
        public HttpStatusCode? StatusCode { get; set; }

        /// <summary>
        /// Gets or sets some custom text to be sent back.
        /// </summary>
        public string Tag { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a key/value collection that provides additional user-defined information about the exception.
        /// </summary>
        public IList<object> Details { get; } = new List<object>();

        public WebApiException()
        {
        }

        public WebApiException(string message)
            : base(message)
        {
        }

        public WebApiException(string message, HttpStatusCode statusCode)
            : base(message, null)
        {
            this.StatusCode = statusCode;
        }

        /// <summary>
        /// Wraps any exception. The status code and details are copied from a WebApiException; other
        /// exceptions leave StatusCode null.
        /// </summary>
        public WebApiException(Exception exception)
            : base(exception.Message, exception)
        {
            var webApiException = exception as WebApiException;

            if (webApiException != null)
            {
                StatusCode = webApiException.StatusCode;
                // Items are copied into this instance's own list, so adding to either list later
                // does not change the other.
                foreach (var value in webApiException.Details)
                    Details.Add(value);
            }
        }

        public WebApiException(string tag, string message, HttpStatusCode statusCode, Exception exception)
            : base(message, exception)
        {
            Tag = tag;
            StatusCode = statusCode;
        }

        public WebApiException(string tag, string message, Exception exception)
            : base(message, exception)
        {
            Tag = tag;
        }

        public WebApiException(string tag, string message, HttpStatusCode statusCode)
            : base(message, null)
        {
            Tag = tag;
            StatusCode = statusCode;
        }

        public WebApiException(string tag, string message)
            : base(message)
        {
            Tag = tag;
        }

        /// <summary>
        /// Enumerating the exception walks Details, so the exception can be used directly as a
        /// collection of details.
        /// </summary>
        public IEnumerator<object> GetEnumerator()
        {
            return Details.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Details.GetEnumerator();
        }
    }
}
