/*
 * Product identifiers. Each value is also the folder name used for that product's configuration
 * under the application data folders.
 */
namespace PelteTra.Components.POS.PosSetup
{
    public class PosProductIdentifiers
    {
        public const string LanmemexQ = "LanmemexQ";
    }
}
