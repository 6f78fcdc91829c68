/*
 * Asynchronously applies a culture name and reports the outcome in a SetCultureResult.
 */
using TelnoRix.Core.model;

namespace TelnoRix.Core.PackageLogic.interfaces
{
    public interface ISetCultureUseCase
    {
        public Task<SetCultureResult> SetCulture(String CultureInfoName);
    }
}
