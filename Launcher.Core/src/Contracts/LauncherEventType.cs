/*
 * Launcher event kinds. The later names alias the first six values, so Message equals Info and
 * About equals ShowAboutBox.
 */
namespace Launcher.Core.Contracts
{
    public enum LauncherEventType
    {
        Unknown,
        Info,
        ExecuteCommand,
        ChangeLanguage,
        ShowAboutBox,
        Exit,
        Message = Info,
        Invoke = ExecuteCommand,
        LanguageDialog = ChangeLanguage,
        About = ShowAboutBox,
        AboutDialog = ShowAboutBox,
        CloseApp = Exit
    }
}
