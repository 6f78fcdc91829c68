using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.Foundation;
using Windows.Foundation.Collections;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace Launcher.Views.Dialogs;

public sealed partial class AlertDialog : Page
{   

    public AlertDialog(string alertLine1, string alertLine2, string alertLine3 = "")
    {   
        this.InitializeComponent();
               
        this.AlertLine1.Text = alertLine1;
        this.AlertLine2.Text = alertLine2;
        this.AlertLine3.Text = alertLine3;
    }
}
