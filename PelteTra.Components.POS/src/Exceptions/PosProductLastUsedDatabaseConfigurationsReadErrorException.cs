/*
 * Signals a failed read of the last-used file. The parameterless form is used when the JSON
 * deserializes to null. The other form wraps the parse error and carries the file name.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class PosProductLastUsedDatabaseConfigurationsReadErrorException : InstallationRequirementExceptions
    {
        public PosProductLastUsedDatabaseConfigurationsReadErrorException() : base()
        {

        }
        public PosProductLastUsedDatabaseConfigurationsReadErrorException(string? message, Exception e) : 
            base(message, e)
        {

        }
    }
}
