/*
 * Update-service contract to read state, start an update, query the version and validate the POS
 * state before an update.
 */
using PelteTra.Components.POS.PosSetup.Models;
using TelnoRix.UpdateServiceFrontendProtocol;

namespace Launcher.Core.Contracts.Services
{
    public interface IUpdateServiceStateInfoService
    {
        UpdateServiceStateInfo GetUpdateServiceStateInfo();
        UpdateServiceStateInfo StartUpdate();
        VersionResponse GetUpdateServiceVersion();
        void ValidateLanmemexQStateForUpdate();
    }
}
