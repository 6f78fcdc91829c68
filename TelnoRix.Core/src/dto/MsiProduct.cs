/*
 * Describes an installed MSI product. Its strings default to empty and ProductVersion defaults to
 * 0.0.
 */
namespace TelnoRix.Core.dto
{
    public class MsiProduct
    {
        public Guid ProductId { get; set; }
        public string Manufacturer { get; set; } = string.Empty;
        public Version ProductVersion { get; set; } = new Version();
        public string ProductName { get; set; } = string.Empty;
    }
}
