/*
 * Snapshot of the update service's answer: connection and validity flags, version and update
 * texts, a deadline, ids and workplace details. CheckForStartUpdate turns the two flags into
 * exceptions before an update may start.
 */
using PelteTra.Components.POS.Exceptions;

namespace PelteTra.Components.POS.PosSetup.Models
{
    public class UpdateServiceStateInfo
    {
        public bool IsConnected { get; set; }
        public string PosVersionText { get; set; } = "";
        public string LastServiceResponse { get; set; } = "";

        public bool HasValidState { get; set; }

        public bool HasAvailableUpdates { get; set; }

        public string AvailableUpdateText { get; set; } = "";
        public DateTime UpdateBeforeDateTime { get; set; }
        public long CloudEnvironmentId { get; set; } = -1;
        public int NextUpdateSoftwarePackageId { get; set; } = -1;
        public string LicenseDescription { get; set; } = "";
        public Version MidetraVersion { get; set; } = new Version(0, 0, 0);

        public WorkplaceDetails Workplace { get; set; } = new WorkplaceDetails();

        /// <summary>
        /// Connection is checked first, so a disconnected service reports error 1 even when its
        /// state is also invalid. The method returns normally only when both flags are true.
        /// </summary>
        public void CheckForStartUpdate()
        {
            if (!IsConnected) 
            {
                throw new UpdateServiceNotConnectedException();
            }

            if (!HasValidState) 
            {
                throw new UpdateServiceHasInvalidStateException();
            }
        }
    }
}
