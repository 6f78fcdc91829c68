/*
 * Copies each public string property of any settings object into the writer and, by matching
 * names, into a new LauncherSettings, which is returned wrapped in LauncherAppSettings.
 */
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
            foreach (var settingsProperty in typeof(C).GetProperties())
            {
                if (settingsProperty.PropertyType == typeof(string))
                {
                    var propertyName = settingsProperty.Name;
                    var propertyValue = (string)settingsProperty.GetValue(settingsCollectionObject);
                    // Null values are skipped entirely, so they are neither written nor copied;
                    // empty strings are still written.
                    if (propertyValue != null)
                    {
                        writer.Write(propertyName, propertyValue);
                        // A property with no LauncherSettings property of the same name is only
                        // written to the store; a matching property must accept a string, or
                        // SetValue throws.
                        launcherProperties.Where(p => p.Name == propertyName).FirstOrDefault()?.SetValue(launcherSettings, propertyValue);
                    }
                }
            }
            return new LauncherAppSettings() { appSettings = launcherSettings };
        }
    }
}
