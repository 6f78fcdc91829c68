/*
 * Wraps a failure while parsing the database.dat list. The message names the file and the inner
 * exception keeps the cause.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductDatabaseConfigurationsReadErrorException : InstallationRequirementExceptions
    {
        public PosProductDatabaseConfigurationsReadErrorException(string message, Exception innerException) : 
            base(message, innerException)
        {

        }
    }
}
