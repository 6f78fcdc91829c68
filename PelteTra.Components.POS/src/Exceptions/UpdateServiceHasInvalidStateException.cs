/*
 * Thrown by UpdateServiceStateInfo when the update service has no valid state, with error number
 * 2.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class UpdateServiceHasInvalidStateException : InstallationRequirementExceptions
    {
        public UpdateServiceHasInvalidStateException() : 
            base(2, "UpdateServiceInvalidState", "Error while getting data from the updateservice")
        {
        }
    }
}
