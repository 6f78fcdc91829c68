/*
 * Thrown when the product's folder under local application data is missing.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductLocalAppDataDirectoryMissingException : InstallationRequirementExceptions
    {
        public PosProductLocalAppDataDirectoryMissingException() : base()
        {
        }
    }
}
