/*
 * JSON shape of one database.dat entry. The attribute fixes the name "heeft-master" regardless of
 * the naming policy. Localdb and Naam are marked null! but stay null when the JSON omits them.
 */
using System.Text.Json.Serialization;

namespace PelteTra.Components.POS.PosSetup.Models
{
    public class DatabaseConfiguration
    {
        [JsonPropertyName("heeft-master")]
        public bool? Heeftmaster { get; set; } = null;
        public Guid? Id { get; set; } = null;
        public Localdb Localdb { get; set; } = null!;
        public string Naam { get; set; } = null!;
    }
}
