/*
 * Thrown when no database environment can be chosen because the configuration list is empty.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductDatabaseConfigurationsEmptyException : InstallationRequirementExceptions
    {
        public PosProductDatabaseConfigurationsEmptyException() : base()
        {

        }
    }
}
