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

        public ErrorDownloadingFromUrlException(string message)
            : base($"error downloading from url '{message}'")
        {
        }

        public ErrorDownloadingFromUrlException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
