/*
 * Plain property bag describing a database connection record. It has no logic, and RelationNumber
 * and Port are nullable so a record can omit them.
 */
namespace Launcher.Core.Models
{
    public class DatabaseEntity
    {
        public int Id { get; set; }
        public long? RelationNumber { get; set; }
        public string HostEncrypted { get; set; }
        public int? Port { get; set; }
        public string DatabaseEncrypted { get; set; }
        public string SslMode { get; set; }
        public string OnlineAccessCode { get; set; }
        public string LicenseNumber { get; set; }
        public int ConfigVersion { get; set; }
        public string MidetraSchemaVersion { get; set; }
        public string Name { get; set; }
    }
}
