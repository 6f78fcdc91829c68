/*
 * Holds the name and manufacturer regular expressions that MsiPackage matches against; the empty
 * defaults match any product.
 */
namespace TelnoRix.Core.model
{
    public class MsiProductFilter
    {
        public string ProductNameRegex { set; get; } = String.Empty;
        public string ManufacturerRegex { set; get; } = String.Empty;
    }
}
