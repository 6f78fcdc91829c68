/*
 * Lists installed MSI products; MsiPackage.IsInstalled filters this list by regex.
 */
using TelnoRix.Core.dto;

namespace TelnoRix.Core.interfaces
{
    public interface IInstalledMsiProductsService
    {
        public List<MsiProduct> GetInstalledProducts();
    }
}
