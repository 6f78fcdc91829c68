/*
 * Delegate that receives the update-service state when polling starts or ends.
 */
using PelteTra.Components.POS.PosSetup.Models;

namespace Launcher.Core.Models
{
    public delegate void UpdateServiceStatePollingEventHandler(UpdateServiceStateInfo state);
}
