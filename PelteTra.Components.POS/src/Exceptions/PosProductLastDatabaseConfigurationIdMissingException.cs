/*
 * Thrown when the last-used id matches no known environment. The dat reader catches it and falls
 * back to the first environment.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductLastDatabaseConfigurationIdMissingException : InstallationRequirementExceptions
    {
        public PosProductLastDatabaseConfigurationIdMissingException() : base()
        {

        }
    }
}
