/*
 * Sets the named culture for the current thread and as the default culture and UI culture for
 * threads that set none. The outcome is returned as an already completed task.
 */
namespace TelnoRix.Core.PackageLogic;

using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.interfaces;
using System;
using System.Globalization;
using System.Threading.Tasks;

public class SetCultureUseCase : ISetCultureUseCase
{

    public Task<SetCultureResult> SetCulture(string CultureInfoName)
    {
        SetCultureResult result;
        try
        {
            var cult = CultureInfo.GetCultureInfo(CultureInfoName);
            // On the current thread only CurrentCulture is changed; its CurrentUICulture is left
            // as it was.
            System.Threading.Thread.CurrentThread.CurrentCulture = cult;
            CultureInfo.DefaultThreadCurrentCulture = cult;
            CultureInfo.DefaultThreadCurrentUICulture = cult;

            result = new SetCultureResult { Success = true, UpdateServiceCultureInfoName = cult.Name };
        }
        catch (Exception ex)
        {
            result = new SetCultureResult
            {
                Success = false,
                ResultDescription = ex.Message,
                UpdateServiceCultureInfoName = System.Threading.Thread.CurrentThread.CurrentCulture.Name
            };
        }
        return Task.FromResult(result);
    }
}
