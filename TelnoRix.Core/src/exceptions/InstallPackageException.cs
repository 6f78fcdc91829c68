/*
 * Exceptions for failed package installation, both internal to the assembly; a download failure is
 * an InstallPackageException, so one catch of the base handles both.
 */
namespace TelnoRix.Core.exceptions
{
    class InstallPackageException : Exception
    {
        public InstallPackageException()
        {
        }

        public InstallPackageException(string message)
            : base(message)
        {
        }

        public InstallPackageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    class ErrorDownloadingFromUrlException : InstallPackageException
    {
        public ErrorDownloadingFromUrlException()
        {
        }

        /// <summary>
        /// Builds the message from the url; the two-argument constructor below takes a full message
        /// instead.
        /// </summary>
        public ErrorDownloadingFromUrlException(string url)
            : base($"error downloading from url '{url}'")
        {
        }

        public ErrorDownloadingFromUrlException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
