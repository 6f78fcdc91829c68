/*
 * Parses a boolean setting from text, accepting integers or true/false and otherwise keeping the
 * default.
 */
namespace TelnoRix.Core.util;

public static class StringSettingsParser
{
    public static bool ParseBoolean(string? settingString, bool defaultSetting)
    {
        var setting = defaultSetting;

        if (settingString is not null)
        {
            // Integers are tried first: "2" gives true, "0" or "-1" gives false, and unparseable
            // text keeps the default.
            if (int.TryParse(settingString, out var valueInt))
            {
                setting = valueInt > 0;
            }
            else if (bool.TryParse(settingString, out var valueBool))
            {
                setting = valueBool;
            }
        }

        return setting;
    }
}
