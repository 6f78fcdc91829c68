using System;
using TelnoRix.Core.LanmemexQ;

namespace TelnoRix.Core.model;

public static class DatabaseIniGuids
{
    public const string IniGuidStringFormat = "00000000-0000-0000-0000-0{0:D01}{1:D010}";

    public static Guid GetGuidFromConnectionNumber(int connectionNumber)
    {
        var number = connectionNumber;
        var guidVariant = 0;

        if (number < 0)
        {
            guidVariant = 1;
            number = Math.Abs(connectionNumber) + 1; // 1-999 becomes 2-1000 to not conflict with Guid.Empty
        }
        else
        {
            number = connectionNumber + 1; // 0-999 becomes 1-1000 to not conflict with Guid.Empty
        }

        return new Guid(string.Format(IniGuidStringFormat, guidVariant, number));
    }

    public static int GetConnectionNumberFromGuid(Guid id)
    {
        var result = -1; // Fail value
        if (!id.Equals(Guid.Empty))
        {
            // If the guid follows the numbering guid format: 00000000-0000-0000-0000-0NU2-34567890
            // 0     = Static to comply with Guid format
            // N     = GuidVariant (0 for normal, 1 for negative)
            // U     = Unused = Always 0
            // 2-1000= Value number to count up 
            var guidVariant = id.ToString().Substring(25, 1);
            var strValueNumber = id.ToString().Substring(26);
            if (int.TryParse(guidVariant, out var intGuidVariant)) // Should always pass
            {
                if (int.TryParse(strValueNumber, out var intValueNumber)) // Should always pass
                {
                    result = intValueNumber - 1;
                    if (intGuidVariant == 1) // Negative
                    {
                        result = -result;
                    }
                }
            }
        }

        return result;
    }
}
