/*
 * Code-behind for a button control whose constructor clears its shadow before loading its markup.
 */
using global::Microsoft.UI.Xaml.Media;

namespace Launcher.Controls
{
    // DOCS: https://docs.microsoft.com/en-us/windows/uwp/design/controls-and-patterns/buttons
    public partial class NoFocusButton
    {
        public NoFocusButton()
        {
            this.Shadow = null;
            this.InitializeComponent();
        }
    }
}
