/*
 * P/Invoke declarations for crypt32: CryptQueryObject opens a file's embedded signed message, and
 * CryptMsgGetParam reads parameters from that message handle.
 */
using System.Runtime.InteropServices;

namespace GarraNor.Core.Util
{
    /// <summary>
    /// The crypt32 functions and constants that <see cref="AuthenticodeTools"/> reads an embedded signature with.
    /// </summary>
    internal static class WinCrypt
    {
        public const int CERT_QUERY_OBJECT_FILE = 1;
        public const int CMSG_ENCODED_MESSAGE = 29;
        public const string szOID_RSA_counterSign = "1.2.840.113549.1.9.6";

        /// <summary>
        /// On success the returned store and message handles belong to the caller, who closes them
        /// with CertCloseStore and CryptMsgClose; SetLastError lets Marshal.GetLastWin32Error
        /// report a failure.
        /// </summary>
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool CryptQueryObject(
            int dwObjectType,
            IntPtr pvObject,
            int dwExpectedContentTypeFlags,
            int dwExpectedFormatTypeFlags,
            int dwFlags,
            out int pdwMsgAndCertEncodingType,
            out int pdwContentType,
            out int pdwFormatType,
            ref IntPtr phCertStore,
            ref IntPtr phMsg,
            ref IntPtr ppvContext);

        /// <summary>
        /// Called with IntPtr.Zero to learn the needed size in pcbData; the byte[] overload below
        /// then fills a buffer of that size.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptMsgGetParam(IntPtr hCryptMsg, int dwParamType, int dwIndex, IntPtr pvData, ref int pcbData);

        [DllImport("crypt32.dll", SetLastError = true)]
        public static extern bool CryptMsgGetParam(IntPtr hCryptMsg, int dwParamType, int dwIndex, [In, Out] byte[] pvData, ref int pcbData);
    }
}
