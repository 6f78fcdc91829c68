/*
 * Decides whether an executable carries an Authenticode signature from the expected publisher and
 * whether Windows trusts that signature. The embedded signature is read through the WinCrypt query
 * functions as a raw PKCS #7 message and decoded into a SignedCms. The signer certificates in that
 * SignedCms are then searched for the publisher common name. Only after that does WinVerifyTrust
 * run the generic verify action on the file itself, with WINTRUST_FILE_INFO and WINTRUST_DATA
 * marshalled into unmanaged memory for the call.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace GarraNor.Core.Util
{
    public static class AuthenticodeTools
    {
        /// <summary>
        /// CryptQueryObject reports this code as the last error when the file holds no object of
        /// the kinds queried. The unchecked cast is needed because the value has its high bit set
        /// and does not fit an int otherwise.
        /// </summary>
        const int CRYPT_E_NO_MATCH = unchecked((int)0x80092009);

        /// <summary>
        /// Raw entry point; the string overload below builds its three arguments. The native
        /// function returns zero when the file's signature is trusted.
        /// </summary>
        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
        private static extern uint WinVerifyTrust(
            IntPtr hWnd,
            IntPtr pgActionID,
            IntPtr pWinTrustData);

        /// <summary>
        /// The checks run in order and each one short-circuits. An unsigned file gives false
        /// without calling into Wintrust, and a signature from another publisher gives false before
        /// trust is verified. Only a zero WinVerifyTrust result yields true.
        /// </summary>
        public static bool IsFilePublishedByUs(string filename)
        {
            SignedCms? signedCms = DecodeExeSignature(filename);
            return signedCms is not null
                && IsPublishedByUs(signedCms)
                && WinVerifyTrust(filename) == 0;
        }

        public static SignedCms? DecodeExeSignature(string filename)
        {
            IntPtr hStore = IntPtr.Zero;
            IntPtr hMsg = IntPtr.Zero;
            IntPtr pContext = IntPtr.Zero;


            // The content and format flag arguments select which object kinds and formats the
            // query accepts; hMsg receives the message handle that both CryptMsgGetParam calls
            // below read.
            if (!WinCrypt.CryptQueryObject(WinCrypt.CERT_QUERY_OBJECT_FILE,
                    Marshal.StringToHGlobalUni(filename),
                    16382,
                    14,
                    0, out _, out _, out _, ref hStore, ref hMsg, ref pContext))
            {
                int error = Marshal.GetLastWin32Error();
                if (error == CRYPT_E_NO_MATCH)
                {
                    // Not a (signed) file
                    return null;
                }
                else
                {
                    throw new Win32Exception(error);
                }
            }

            // The first call passes no buffer, so cData comes back holding the required byte
            // count.
            int cData = 0;
            if (!WinCrypt.CryptMsgGetParam(hMsg, WinCrypt.CMSG_ENCODED_MESSAGE,
                    0, IntPtr.Zero, ref cData))
            {
                throw CreateWin32Exception();
            }

            byte[] msgData = new byte[cData];
            // cData is passed again by reference and comes back holding the number of bytes
            // actually written.
            if (!WinCrypt.CryptMsgGetParam(hMsg, WinCrypt.CMSG_ENCODED_MESSAGE,
                    0, msgData, ref cData))
            {
                throw CreateWin32Exception();
            }

            // Decode only parses the PKCS #7 bytes and throws CryptographicException if they are
            // malformed; it does not check the signature, which WinVerifyTrust does later.
            SignedCms signedCms = new SignedCms();
            signedCms.Decode(msgData);
            return signedCms;
        }


        private static Win32Exception CreateWin32Exception()
        {
            return new Win32Exception(Marshal.GetLastWin32Error());
        }


        /// <summary>
        /// Returns true if signedCms contains a counter-signature
        /// and false if it isn't
        /// </summary>
        public static bool IsTimestamped(SignedCms signedCms)
        {
            // A single counter-signature attribute on any signer is enough, and an empty signer
            // list gives false.
            foreach (SignerInfo signerInfo in signedCms.SignerInfos)
            {
                foreach (CryptographicAttributeObject attrib in signerInfo.UnsignedAttributes)
                {
                    if (attrib.Oid.Value == WinCrypt.szOID_RSA_counterSign)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the subject of a signer certificate in signedCms
        /// contains our publisher's common name.
        /// </summary>
        public static bool IsPublishedByUs(SignedCms signedCms)
        {
            // The subject is split on commas without trimming, so an entry matches only if it has
            // no leading space. In the usual ", "-separated form, only the first entry has no
            // leading space. A signer without a certificate contributes an empty subject and never
            // matches.
            foreach (SignerInfo signerInfo in signedCms.SignerInfos)
            {
                string subject = signerInfo.Certificate?.Subject ?? "";
                foreach (string entry in subject.Split(','))
                {
                    if (entry == "CN=Lanmemex Software")
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Copies the action GUID and the WINTRUST_DATA into HGlobal blocks owned by the using
        /// scopes and passes their addresses to the native call. The result is kept in a local
        /// before the scopes free that memory.
        /// </summary>
        private static uint WinVerifyTrust(string fileName)
        {
            Guid wintrust_action_generic_verify_v2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            uint result;
            using (WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO(fileName, System.Guid.Empty))
            using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
            using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
            {
                using WINTRUST_DATA wd = new WINTRUST_DATA(fileInfo);
                IntPtr pGuid = guidPtr;
                IntPtr pData = wvtDataPtr;
                Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                Marshal.StructureToPtr(wd, pData, true);
                result = WinVerifyTrust(IntPtr.Zero, pGuid, pData);
            }
            return result;
        }
    }
}
