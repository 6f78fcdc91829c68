/*
 * Runs a Windows Installer package with the built-in UI switched off and this class's callback
 * receiving every installer message. InstallTask swaps in the callback, installs the package and
 * restores the earlier UI settings in a finally block. OnExternalUI answers each message type;
 * progress messages go to a per-install MsiProgressState, and common-data text is split by
 * ParseCommonData.
 */
using System;
using System.Text.RegularExpressions;

namespace TelnoRix.MSI
{
    class MsiInstaller
    {
        MsiProgressState _progressState = new MsiProgressState();

        public void InstallTask(string msiPackage)
        {
            // Each install gets a new MsiProgressState instead of reusing the one from an earlier
            // call.
            _progressState = new MsiProgressState();
            var oldContext = IntPtr.Zero;
            // The level that was in force before is kept so the finally block can put it back.
            MsiInstallUILevel previousInternalUi = MsiInterop.MsiSetInternalUI(MsiInstallUILevel.None, ref oldContext);
            // The callback stays referenced until the finally block, so the collector cannot free it
            // while msi.dll still calls it.
            MsiInstallUIHandler externalUi = OnExternalUI;
            // The handler that was in force before (null when there was none); the finally block
            // puts it back only when the callback was actually installed.
            MsiInstallUIHandler previousExternalUi = null;
            var externalUiInstalled = false;

            try
            {
                previousExternalUi = MsiInterop.MsiSetExternalUI(
                    externalUi,
                    MsiInstallLogMode.ExternalUI,
                    IntPtr.Zero);
                externalUiInstalled = true;

                // The package runs with an empty command line, and any result other than Success
                // becomes an exception naming the error code.
                MsiError ret = MsiInterop.MsiInstallProduct(msiPackage, "");
                if (ret != MsiError.Success)
                    throw new ApplicationException(string.Format("Failed to install -- {0}", ret));
            }
            finally
            {
                if (externalUiInstalled)
                    MsiInterop.MsiSetExternalUI(previousExternalUi, MsiInstallLogMode.None, IntPtr.Zero);

                MsiInterop.MsiSetInternalUI(previousInternalUi, ref oldContext);
                GC.KeepAlive(externalUi);
            }
        }

        /// <summary>
        /// Takes up to three "digit:word" tokens, each followed by whitespace, and keeps the part
        /// after the colon. For example, "1:0 2:5 " gives ["0","5",""], and missing fields stay
        /// empty. A fourth match returns an empty array.
        /// </summary>
        private string[] ParseCommonData(string s)
        {
            string[] textData = new string[] { "", "", "" };
            var regEx = new Regex(@"\d:\w+\s");
            var results = regEx.Matches(s);
            int i = 0;

            foreach (Match match in results)
            {
                if (i > 2)
                    return new string[0];

                textData[i++] = match.Value.Substring(match.Value.IndexOf(":") + 1).Trim();
            }

            return textData;
        }

        int OnExternalUI(IntPtr context, uint messageType, string message)
        {
            // The message type is in the top byte, so the mask drops the flag bits held in the
            // lower bytes.
            MsiInstallMessage messageTypeId = (MsiInstallMessage)(messageType & 0xFF000000L);

            switch (messageTypeId)
            {
                case MsiInstallMessage.ActionData:
                    _progressState.DoActionDataProgress();
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.ActionStart:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.CommonData:
                    var textData = ParseCommonData(message);
                    // This guards against the empty array returned for too many fields and against
                    // an empty first field.
                    if (textData.Length > 0 && textData[0].Length > 0)
                    {
                        switch (textData[0][0])
                        {
                            case '0': //MsiDisplayIndeterminateProgress
                                break;

                            case '1':
                                break;

                            case '2': //Set status
                                break;

                            default:
                                break;
                        }
                    }
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.FatalExit:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.Error:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.FilesInUse:
                    // Returning 0 tells Windows Installer that this handler did not process the
                    // message.
                    return 0;

                case MsiInstallMessage.Info:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.Initialize:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.ResolveSource:
                    return 0;

                case MsiInstallMessage.ShowDialog:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.Terminate:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.Progress:
                    // For progress messages only, the reply comes from the progress state instead
                    // of being a fixed IDOK.
                    return _progressState.HandleMessage(message);

                case MsiInstallMessage.User:
                    return (int)MsiProgressResult.IDOK;

                case MsiInstallMessage.Warning:
                    return (int)MsiProgressResult.IDOK;

                default:
                    break;
            }
            // Message types that are not listed fall through to 0, meaning not handled.
            return 0;
        }
    }

    internal sealed class MsiAdvertiseProductFlag
    {
        private MsiAdvertiseProductFlag() { }

        public static readonly string MachineAssign = ((Char)0x0).ToString();
        public static readonly string UserAssign = ((Char)0x1).ToString();
    }
}
