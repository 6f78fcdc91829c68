/*
 * Configuration file kinds; Ini implicitly takes the value 2.
 */
namespace PelteTra.Components.POS.PosSetup.Models
{
    public enum ConfigurationFileType
    {
        Unknown = 0,
        Dat = 1,
        Ini
    }

}
