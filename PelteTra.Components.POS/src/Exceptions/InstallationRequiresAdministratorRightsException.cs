/*
 * Thrown when the current process lacks administrator rights. It carries no error number or
 * resource code.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class InstallationRequiresAdministratorRightsException : InstallationRequirementExceptions
    {
        public InstallationRequiresAdministratorRightsException() : base() { }
    }
}
