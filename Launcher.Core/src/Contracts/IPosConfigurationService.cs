/*
 * Service contract to get, load and reset the POS configuration model.
 */
using PelteTra.Components.POS.PosSetup.Models;

namespace Launcher.Core.Contracts
{
    public interface IPosConfigurationService
    {
        PosConfiguration GetPosConfiguration();
        PosConfiguration LoadPosConfiguration();
        void ResetPosConfiguration();
    }
}
