/*
 * Thrown when the update service is not connected, with error number 1. This check runs before the
 * state check.
 */
namespace PelteTra.Components.POS.Exceptions
{
    public class UpdateServiceNotConnectedException : InstallationRequirementExceptions
    {
        public UpdateServiceNotConnectedException() : 
            base(1, "UpdateServiceNotConnected", "Connection to updateservice failed")
        {
        }
    }
}
