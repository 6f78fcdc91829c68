/*
 * Holds the built-in defaults for launcher settings as compile-time constants: remote-assistance
 * executable locations, web addresses, dealer image URIs with their short dealer codes, and on/off
 * flags written as text. IsValidDealerShortcut checks a code against the same codes that
 * DealerImageTextCoder decodes. GetDefaultRemoteAssistanceProcessFilePath picks whichever of the
 * two executable paths exists.
 */
using System.IO.Abstractions;

namespace Launcher.Core.Models;

public static class DefaultLauncherSettings
{
    /// <summary>
    /// GetDefaultRemoteAssistanceProcessFilePath tries this path first; the X86 path below is its
    /// fallback.
    /// </summary>
    public const string DefaultRemoteAssistanceProcessPathX64 = "C:\\Program Files\\TeamViewer\\TeamViewer.exe";
    public const string DefaultRemoteAssistanceProcessPathX86 = "C:\\Program Files (x86)\\TeamViewer\\TeamViewer.exe";
    public const string NewsUrl = "https://www.vendor.example/nieuws";
    public const string LanmemexHomeUrl = "http://vendor.example";
    public const string LanmemexOnlineUrl = "https://online.vendor.example";
    public const string LanmemexQReleasenotesUrl = "http://dealer.vendor.example/midetra/releasenotes/releases";
    public const string DealerImageUri = "";
    public const string DealerSupportPhoneNumber = "";
    public const string BoltDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer01.png";
    public const string AltatorDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer02.png";
    public const string BosDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer03.jpg";
    public const string EversDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer04.jpg";
    public const string DorlaroDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer05.png";
    public const string IxlenoDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer06.png";
    public const string QuasaroDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer07.jpg";
    public const string BelsaRelDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer08.png";
    public const string StnDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer09.png";
    public const string WekaDealerImageUri = "https://www.vendor.example/assets/dealer/img/dealer10.png";
    /// <summary>
    /// An ms-appx URI resolves to a file inside the app package, unlike the web addresses above.
    /// </summary>
    public const string PelteTraDealerImageUri = "ms-appx:///Assets/PelteTra_Logo_Wit.png";
    /// <summary>
    /// The codes are all upper case because both lookups upper-case their input before comparing.
    /// </summary>
    public const string BoltDealerShortcut = "BOLT";
    public const string AltatorDealerShortcut = "ALTATOR";
    public const string BosDealerShortcut = "BOS";
    public const string EversDealerShortcut = "EVERS";
    public const string DorlaroDealerShortcut = "DORLARO";
    public const string IxlenoDealerShortcut = "IXLENO";
    public const string QuasaroDealerShortcut = "QUASARO";
    public const string BelsaRelDealerShortcut = "BELSAREL";
    public const string StnDealerShortcut = "STN";
    public const string WekaDealerShortcut = "WEKA";
    public const string PelteTraDealerShortcut1 = "LANMEMEX";
    public const string PelteTraDealerShortcut2 = "PELTETRA";
    /// <summary>
    /// Kept as text, matching the string-typed UpdatesEnabled and LanmemexQSetupEnabled in
    /// LauncherSettings.
    /// </summary>
    public const string UpdatesEnabled = "false";
    public const string LanmemexQSetupEnabled = "false";
    /// <summary>
    /// These twelve accepted codes are the same set as the case labels in
    /// ExtractDealerImageUriValue. A code added to only one of the two lists is either rejected
    /// here or never decoded there.
    /// </summary>
    private static readonly string[] ValidDealerShortcuts = new[] { BoltDealerShortcut, AltatorDealerShortcut, BosDealerShortcut, EversDealerShortcut, DorlaroDealerShortcut, IxlenoDealerShortcut, QuasaroDealerShortcut, BelsaRelDealerShortcut, StnDealerShortcut, WekaDealerShortcut, PelteTraDealerShortcut1, PelteTraDealerShortcut2 };
    
    public static bool IsValidDealerShortcut(string shortcut)
    {
        // Comparison is ordinal after upper-casing, so "bos" and "BOS" both pass; a null shortcut
        // throws.
        return ValidDealerShortcuts.Contains(shortcut.ToUpper());
    }

    /// <summary>
    /// Existence is checked through the injected IFileSystem, so a substitute file system decides
    /// which path wins. Returns the X64 path if it exists, otherwise the X86 path if that exists,
    /// otherwise an empty string.
    /// </summary>
    public static string GetDefaultRemoteAssistanceProcessFilePath(IFileSystem fileSystem)
    {
        string result = DefaultRemoteAssistanceProcessPathX64;
        if (!fileSystem.File.Exists(result))
        {
            result = DefaultRemoteAssistanceProcessPathX86;
            if (!fileSystem.File.Exists(result))
            {
                result = "";
            }
        }
        return result;
    }

}
