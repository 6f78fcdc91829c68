/*
 * Thrown when the last-used selection file is absent from the product's folder under local
 * application data.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductLastUsedDatabaseConfigurationsFileMissingException : InstallationRequirementExceptions
    {
        public PosProductLastUsedDatabaseConfigurationsFileMissingException(): base()
        {

        }
    }
}
