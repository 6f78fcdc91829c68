/*
 * Extracts a PosNumber from an encrypted license key stream. The whole stream is Base64-decoded.
 * The first 16 bytes become the IV and the rest is ciphertext, which
 * OurConvert.DecryptStringFromBytes_Aes turns into an XML string. GetXmlNodeAsInt then reads two
 * integer nodes from that XML.
 */
using TelnoRix.Core.model;
using TelnoRix.Core.util;
using System.Xml;

namespace TelnoRix.Core.LanmemexQ
{
    public static class LicenseKey
    {
        public static PosNumber ReadPosNumberFromKey(Stream input)
        {
            // key password (placeholder, the real 16-byte key is supplied separately)
            var pw = new byte[16];

            // reader and decrypt
            byte[] readBytes;
            // Disposing the StreamReader also closes the caller's input stream, so that stream
            // cannot be reused afterwards.
            using (var sr = new StreamReader(input))
            {
                readBytes = Convert.FromBase64String(sr.ReadToEnd());
            }

            var iv = new byte[16];
            // A decoded payload shorter than 16 bytes makes this copy throw
            // IndexOutOfRangeException.
            for (int i = 0; i < 16; i++)
            {
                iv[i] = readBytes[i];
            }

            var encmsg = new byte[readBytes.Length - 16];
            Array.ConstrainedCopy(readBytes, 16, encmsg, 0, encmsg.Length);

            // decrypt xml
            var xmlstr = OurConvert.DecryptStringFromBytes_Aes(encmsg, pw, iv);

            // xml to string
            var doc = new XmlDocument();
            doc.LoadXml(xmlstr);

            return new PosNumber
            {
                Branch = GetXmlNodeAsInt(doc, "QKey/FiliaalNr"),
                Pos = GetXmlNodeAsInt(doc, "QKey/WerkplekNr")
            };
        }


        /// <summary>
        /// A missing node or non-integer text throws a plain Exception naming the XPath; for
        /// example, QKey/FiliaalNr text "12" yields 12, while "x" throws.
        /// </summary>
        private static int GetXmlNodeAsInt(XmlDocument document, String xpath)
        {
            var node = document.SelectSingleNode(xpath);
            if (node == null) throw new Exception("XmlNode not found " + xpath);

            if (int.TryParse(node.InnerText, out var result))
            {
                return result;
            }
            else
            {
                throw new Exception("Error in value " + node.InnerText + " of " + xpath);
            }
        }
    }
}
