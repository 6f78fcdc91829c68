/*
 * Supplies the background brush; the activation worker requests a new one.
 */
using Microsoft.UI.Xaml.Media;

namespace Launcher.Services
{
    public interface IBackgroundImageBrushProviderService
    {
        ImageBrush GetBackgroundImageBrush();
        void SetNewBackgroundImageBrush();
    }
}
