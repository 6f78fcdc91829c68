/*
 * Converts between dealer image URIs and short upper-case dealer codes in both directions, so a
 * settings field can show a code instead of a long address. EncodeDealerImageUri turns a known URI
 * into its code, and ExtractDealerImageUriValue turns a code back into its URI. Anything that is
 * not in their tables passes through unchanged. The two tables are kept in step by hand: both
 * PelteTra codes decode to DealerImageUri, but that URI always encodes to PelteTraDealerShortcut1,
 * so "PELTETRA" reads back as "LANMEMEX".
 */
using System.Collections;
using Launcher.Core.Contracts.Services;

namespace Launcher.Core.Models
{
    internal static class DealerImageTextCoder
    {
        /// <summary>
        /// Lookup compares the whole string exactly and is case-sensitive, so a URI that differs
        /// only in letter case or a trailing slash comes back unchanged.
        /// </summary>
        internal static string EncodeDealerImageUri(string uri)
        {

            string text = uri;
            // The table is rebuilt on every call. The collection initializer calls Add, so two
            // equal URIs in it would throw ArgumentException each time the method runs.
            var shortcuts = new Hashtable()
            {
                { DefaultLauncherSettings.BoltDealerImageUri, DefaultLauncherSettings.BoltDealerShortcut },
                { DefaultLauncherSettings.AltatorDealerImageUri, DefaultLauncherSettings.AltatorDealerShortcut},
                { DefaultLauncherSettings.BosDealerImageUri, DefaultLauncherSettings.BosDealerShortcut },
                { DefaultLauncherSettings.EversDealerImageUri, DefaultLauncherSettings.EversDealerShortcut },
                { DefaultLauncherSettings.DorlaroDealerImageUri, DefaultLauncherSettings.DorlaroDealerShortcut },
                { DefaultLauncherSettings.IxlenoDealerImageUri, DefaultLauncherSettings.IxlenoDealerShortcut },
                { DefaultLauncherSettings.QuasaroDealerImageUri, DefaultLauncherSettings.QuasaroDealerShortcut },
                { DefaultLauncherSettings.BelsaRelDealerImageUri, DefaultLauncherSettings.BelsaRelDealerShortcut },
                { DefaultLauncherSettings.StnDealerImageUri, DefaultLauncherSettings.StnDealerShortcut },
                { DefaultLauncherSettings.WekaDealerImageUri, DefaultLauncherSettings.WekaDealerShortcut },
                { DefaultLauncherSettings.DealerImageUri, DefaultLauncherSettings.PelteTraDealerShortcut1 }};
            // A null uri throws ArgumentNullException here, because Hashtable rejects null keys.
            if (shortcuts.ContainsKey(uri))
            {
                text = (string?)shortcuts[uri] ?? "";
            }            
            return text;
        }

        internal static string ExtractDealerImageUriValue(string input)
        {
            string uri;
            // Upper-casing makes codes case-insensitive: "weka" becomes "WEKA" and yields
            // WekaDealerImageUri. The case labels compile only because the shortcuts are const.
            switch (input.ToUpper())
            {
                case DefaultLauncherSettings.BoltDealerShortcut:
                    uri = DefaultLauncherSettings.BoltDealerImageUri;
                    break;
                case DefaultLauncherSettings.AltatorDealerShortcut:
                    uri = DefaultLauncherSettings.AltatorDealerImageUri;
                    break;
                case DefaultLauncherSettings.BosDealerShortcut:
                    uri = DefaultLauncherSettings.BosDealerImageUri;
                    break;
                case DefaultLauncherSettings.EversDealerShortcut:
                    uri = DefaultLauncherSettings.EversDealerImageUri;
                    break;
                case DefaultLauncherSettings.DorlaroDealerShortcut:
                    uri = DefaultLauncherSettings.DorlaroDealerImageUri;
                    break;
                case DefaultLauncherSettings.IxlenoDealerShortcut:
                    uri = DefaultLauncherSettings.IxlenoDealerImageUri;
                    break;
                case DefaultLauncherSettings.QuasaroDealerShortcut:
                    uri = DefaultLauncherSettings.QuasaroDealerImageUri;
                    break;
                case DefaultLauncherSettings.BelsaRelDealerShortcut:
                    uri = DefaultLauncherSettings.BelsaRelDealerImageUri;
                    break;
                case DefaultLauncherSettings.StnDealerShortcut:
                    uri = DefaultLauncherSettings.StnDealerImageUri;
                    break;
                case DefaultLauncherSettings.WekaDealerShortcut:
                    uri = DefaultLauncherSettings.WekaDealerImageUri;
                    break;
                case DefaultLauncherSettings.PelteTraDealerShortcut1:
                    uri = DefaultLauncherSettings.DealerImageUri;
                    break;
                case DefaultLauncherSettings.PelteTraDealerShortcut2:
                    uri = DefaultLauncherSettings.DealerImageUri;
                    break;
                // Unrecognised input, such as a full URL, is returned in its original casing
                // rather than upper-cased.
                default:
                    uri = input;
                    break;
            }

            return uri;
        }

    }
}
