namespace Launcher.Core.Contracts
{
    public enum LauncherEventType
    {
        Unknown,
        Info,
        ExecuteCommand,
        ChangeLanguage,
        ShowAboutBox,
        Exit
    }
}
