/*
 * SSL modes with implicit values from None at 0 to Require at 3; DatabaseIniFile casts a stored
 * integer straight to this type.
 */
namespace TelnoRix.Core.LanmemexQ;

public enum PostgresSslMode
{
    None,
    Allow,
    Prefer,
    Require
}
