/*
 * Language picker page with English, German and Dutch radio buttons. The constructor preselects
 * the button that matches the current UI language and localizes the labels. SelectedCulture then
 * turns the checked button into a culture name.
 */
using System.Threading;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Launcher.ViewModels;
using Microsoft.Windows.ApplicationModel.Resources;

namespace Launcher.Views
{
   public sealed partial class SelectLanguageDialog : Page
   {
      private LauncherViewModel ViewModel;
      private ResourceLoader ResourceLoader;

      public SelectLanguageDialog(LauncherViewModel viewModel, ResourceLoader resourceLoader)
      {
         this.ResourceLoader = resourceLoader;

         InitializeComponent();

         ViewModel = viewModel;
         // Only "nl", "en" and "de" preselect a button; any other UI language leaves all three
         // unchecked.
         switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
         {
            case "nl":
               Dutch.IsChecked = true;
               break;

            case "en":
               English.IsChecked = true;
               break;

            case "de":
               German.IsChecked = true;
               break;
         }
         English.Content = ResourceLoader.GetString("English");
         German.Content = ResourceLoader.GetString("German");
         Dutch.Content = ResourceLoader.GetString("Dutch");
      }

      /// <summary>
      /// Checks the buttons in order English, German, Dutch. If none is checked, it falls back to
      /// "nl-NL", so a culture name is always returned.
      /// </summary>
      public string SelectedCulture()
      {
         if (English.IsChecked == true)
         {
            return "en-US";
         }
         else if (German.IsChecked == true)
         {
            return "de-DE";
         }
         else if (Dutch.IsChecked == true)
         {
            return "nl-NL";
         }
         return "nl-NL";
      }
   }

}
