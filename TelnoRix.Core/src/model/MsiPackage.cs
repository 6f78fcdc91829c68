/*
 * Treats an MSI package as installed when any installed product's name and manufacturer both match
 * the filter's regular expressions. Matching is unanchored, and the scan stops at the first hit.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.interfaces;
using System.Text.RegularExpressions;

namespace TelnoRix.Core.model
{
    public class MsiPackage : ISoftwarePackageType
    {
        public MsiProductFilter ProductFilter { get; set; } = new MsiProductFilter();

        public bool IsInstalled(IInstalledMsiProductsService installed_msis)
        {
            var installed_products = installed_msis.GetInstalledProducts();
            // The empty default patterns match everything; an invalid pattern throws
            // ArgumentException here.
            var name_filter = new Regex(ProductFilter.ProductNameRegex);
            var manufacturer_filter = new Regex(ProductFilter.ManufacturerRegex);
            foreach (var product in installed_products)
            {
                if (name_filter.IsMatch(product.ProductName) && manufacturer_filter.IsMatch(product.Manufacturer))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
