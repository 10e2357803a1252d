/*
 * Follows the InnerException chain to its end and returns the innermost exception, or the input
 * itself when it wraps none.
 */
namespace HR.API.Installer.Shared.Extension
{
    public static class ExceptionExtensions
    {
        public static Exception? GetRootException(this Exception ex)
        {
            Exception? current = ex;
            while (current.InnerException != null)
                current = current.InnerException;

            return current;
        }
    }
}
