/*
 * Connection settings for a configuration's local database as stored in database.dat. The
 * authentication method and SSL mode are plain integers, which the ini reader fills by casting its
 * enums.
 */
using System.Diagnostics.CodeAnalysis;

namespace PelteTra.Components.POS.PosSetup.Models
{
    public class Localdb
    {
        public int Auth_method { get; set; }
        public string Dbnaam { get; set; } = "";
        public string Hostadres { get; set; } = "";
        public int Poort { get; set; }
        public string Pw { get; set; } = "";
        public int Ssl { get; set; }
        public string User { get; set; } = "";
    }
}
