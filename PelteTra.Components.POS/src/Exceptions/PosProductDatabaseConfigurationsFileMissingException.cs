/*
 * Thrown when the database.dat file is missing and, during format detection, when the ini file is
 * missing as well.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductDatabaseConfigurationsFileMissingException : InstallationRequirementExceptions
    {
        public PosProductDatabaseConfigurationsFileMissingException() : base()
        {

        }
    }
}
