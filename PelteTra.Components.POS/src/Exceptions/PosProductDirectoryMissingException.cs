/*
 * Thrown when the product's folder under the common application data folder does not exist.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductDirectoryMissingException : InstallationRequirementExceptions
    {
        public PosProductDirectoryMissingException() : base()
        {

        }
    }
}
