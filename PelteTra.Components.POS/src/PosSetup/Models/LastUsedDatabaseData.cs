/*
 * JSON shape of the last-used file, holding only the id of the chosen database configuration.
 */
namespace PelteTra.Components.POS.PosSetup.Models
{
    internal class LastUsedDatabaseData
    {
        public Guid Laatstgebruikt { get; set; }
    }
}
