/*
 * Process-wide event hub for administration changes, update-service state, version updates and
 * exceptions, plus helpers that read or change the selected database configuration. The single
 * instance is created in the static constructor and reached through Instance, and the private
 * constructor prevents any other instance. Each Invoke method raises its event only when a handler
 * is attached, so raising an event with no subscribers does nothing. SetAdministration stores a
 * new choice through DatabaseFileConfiguration, then raises OnPosAdministrationChanged.
 */
using PelteTra.Components.POS.PosSetup.Models;

namespace PelteTra.Components.POS.PosSetup
{
    public class PosAdministrationHandler
    {
        public delegate void OnPosAdministrationUpdatedEvent();
        public delegate void OnPosAdministrationVersionUpdatedEvent(string updatedToVersion);
        public delegate void OnUpdateServiceStateChangedEvent(UpdateServiceStateInfo state);

        /// <summary>
        /// Runs once before the type is first used, so Instance is never null.
        /// </summary>
        static PosAdministrationHandler()
        {
            _posAdminHandlerInstance = new PosAdministrationHandler();
        }

        private PosAdministrationHandler()
        {
        }

        public static PosAdministrationHandler Instance
        {
            get { return _posAdminHandlerInstance; }
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread in subscription order. An exception
        /// thrown by a handler propagates to the caller of this method.
        /// </summary>
        public void InvokeUpdateServiceStateChanged(UpdateServiceStateInfo state)
        {
            if (OnUpdateServiceStateChanged != null)
            {
                OnUpdateServiceStateChanged(state);
            }
        }
        public void InvokePosAdministrationChanged()
        {
            if (OnPosAdministrationChanged != null)
            {
                OnPosAdministrationChanged();
            }
        }

        public void InvokePosAdministrationVersionUpdated(string updatedToVersionText)
        {
            if (OnPosAdministrationVersionUpdated != null)
            {
                OnPosAdministrationVersionUpdated(updatedToVersionText);
            }
        }

        /// <summary>
        /// Shared handler type for the two exception events declared below.
        /// </summary>
        public delegate void PosAdministrationExceptionEventHandler(Exception exception);
        public void InvokeHandlePosAdministrationException(Exception e)
        {
            if (OnPosAdministrationExceptionEvent != null)
            {
                OnPosAdministrationExceptionEvent(e);
            }
        }

        public void InvokeHandleInstallSoftwareUpdateException(Exception e)
        {
            if (OnInstallSoftwareUpdateExceptionEvent != null)
            {
                OnInstallSoftwareUpdateExceptionEvent(e);
            }
        }

        /// <summary>
        /// Static and independent of Instance. It fills only DatabaseEnvironment, leaving the
        /// licence, branch and workplace fields at their defaults. Exceptions from reading the
        /// configuration reach the caller.
        /// </summary>
        public static Administration GetAdministration(string posProductIdentifier)
        {
            var dbFileCfg = new DatabaseFileConfiguration(posProductIdentifier);
            var dbEnv = dbFileCfg.GetFirstOrLastUsedDatabaseEnvironment();

            return new Administration
            {
                DatabaseEnvironment = dbEnv,
            };
        }

        public void SetLanmemexQAdministration(Guid configId) 
        {
            SetAdministration(PosProductIdentifiers.LanmemexQ, configId);
        }

        /// <summary>
        /// Compares configId against the environment that would be picked now, and only when they
        /// differ stores the new id and raises the change event. For example, if the current id is
        /// A, passing B stores B and raises the event, while passing A does nothing. With a single
        /// environment the comparison is against that one, because the last-used file is not read
        /// in that case.
        /// </summary>
        public void SetAdministration(string posProductIdentifier, Guid configId)
        {
            var dbFileCfg = new DatabaseFileConfiguration(posProductIdentifier);

            var dbEnv = dbFileCfg.GetFirstOrLastUsedDatabaseEnvironment();

            // Id is a nullable Guid, and a null Id never equals configId, so in that case the
            // choice is written.
            if (!dbEnv.DatabaseConfiguration.Id.Equals(configId))
            {
                dbFileCfg.SelectDatabaseConfigurationToUse(configId);
                InvokePosAdministrationChanged();
            }
        }

        /// <summary>
        /// Raises the change event without reading or writing any configuration.
        /// </summary>
        public void RefreshLanmemexQAdministration()
        {
            InvokePosAdministrationChanged();
        }

        public event OnUpdateServiceStateChangedEvent? OnUpdateServiceStateChanged;
        public event OnPosAdministrationUpdatedEvent? OnPosAdministrationChanged;
        public event OnPosAdministrationVersionUpdatedEvent? OnPosAdministrationVersionUpdated;
        public event PosAdministrationExceptionEventHandler? OnPosAdministrationExceptionEvent;
        public event PosAdministrationExceptionEventHandler? OnInstallSoftwareUpdateExceptionEvent;

        /// <summary>
        /// Assigned only by the static constructor.
        /// </summary>
        private static readonly PosAdministrationHandler _posAdminHandlerInstance;
    }
}
