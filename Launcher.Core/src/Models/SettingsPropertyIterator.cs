using System.Linq;
using Launcher.Core.Contracts;
namespace Launcher.Core.Models
{
    public static class SettingsPropertyIterator
    {
        public static LauncherAppSettings WriteSettings<C>(C settingsCollectionObject, ISettingsReadWriter writer)
        {
            LauncherSettings launcherSettings = new LauncherSettings();
            var launcherProperties = typeof(LauncherSettings).GetProperties();
            foreach (var settingsCollectionType in typeof(C).GetProperties())
            {
                if (settingsCollectionType.PropertyType == typeof(string))
                {
                    var propertyName = settingsCollectionType.Name;
                    var propertyValue = (string)settingsCollectionType.GetValue(settingsCollectionObject);
                    if (propertyValue != null)
                    {
                        writer.Write(propertyName, propertyValue);
                        launcherProperties.Where(p => p.Name == propertyName).FirstOrDefault()?.SetValue(launcherSettings, propertyValue);
                    }
                }
            }
            return new LauncherAppSettings() { appSettings = launcherSettings };
        }
    }
}
