#pragma warning disable 1591

namespace Launcher.Launcher_XamlTypeInfo
{
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Controls;
    using global::Microsoft.UI.Xaml.Controls.Primitives;
    using global::Microsoft.UI.Xaml.Documents;
    using global::Microsoft.UI.Xaml.Media;
    using global::Microsoft.UI.Xaml.Media.Animation;
    using global::Microsoft.UI.Xaml.Navigation;
    using global::Microsoft.UI.Xaml.Shapes;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.CompilerServices;
    using global::System.Text;
    using global::System.CodeDom;
    using global::System.Diagnostics;

    internal partial class XamlTypeInfoProvider
    {
        private object Activate_68_ItemCollectionTransitionProvider()
        {
            return new global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider();
        }
        private object Activate_73_WebView2()
        {
            return new global::Microsoft.UI.Xaml.Controls.WebView2();
        }
        private object Activate_76_DealerLoginPage()
        {
            return new global::Launcher.Views.DealerLoginPage();
        }
        private object Activate_77_ProgressRing()
        {
            return new global::Microsoft.UI.Xaml.Controls.ProgressRing();
        }
        private object Activate_80_AlertCloseLanmemexQDialog()
        {
            return new global::Launcher.Views.Dialogs.AlertCloseLanmemexQDialog();
        }
        private object Activate_82_ConfirmAbortLauncherConfigDialog()
        {
            return new global::Launcher.Views.ConfirmAbortLauncherConfigDialog();
        }
        private object Activate_83_ConfirmAbortLauncherDialog()
        {
            return new global::Launcher.Views.ConfirmAbortLauncherDialog();
        }
        private object Activate_84_ConfirmAbortWorkplaceSelectionDialog()
        {
            return new global::Launcher.Views.ConfirmAbortWorkplaceSelectionDialog();
        }
        private object Activate_85_ConfirmReconfigureLanmemexQDialog()
        {
            return new global::Launcher.Views.ConfirmReconfigureLanmemexQDialog();
        }
        private object Activate_89_ExitLauncherDialog()
        {
            return new global::Launcher.Views.ExitLauncherDialog();
        }
        private object Activate_91_BreadcrumbBar()
        {
            return new global::Microsoft.UI.Xaml.Controls.BreadcrumbBar();
        }
        private object Activate_92_BreadcrumbBarItem()
        {
            return new global::Microsoft.UI.Xaml.Controls.BreadcrumbBarItem();
        }
        private object Activate_93_LauncherPage()
        {
            return new global::Launcher.Views.LauncherPage();
        }
        private object Activate_97_LoginPage()
        {
            return new global::Launcher.Views.LoginPage();
        }
        private object Activate_99_MainPage()
        {
            return new global::Launcher.Views.MainPage();
        }
        private object Activate_101_LanmemexHomePage()
        {
            return new global::Launcher.Views.LanmemexHomePage();
        }
        private object Activate_104_LanmemexOnlinePage()
        {
            return new global::Launcher.Views.LanmemexOnlinePage();
        }
        private object Activate_106_UpdateProgressStepValueConverter()
        {
            return new global::Launcher.Views.UpdateProgressStepValueConverter();
        }
        private object Activate_107_UpdateProgressStep1BackColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep1BackColorConverter();
        }
        private object Activate_108_UpdateProgressStep2BackColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep2BackColorConverter();
        }
        private object Activate_109_UpdateProgressStep3BackColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep3BackColorConverter();
        }
        private object Activate_110_UpdateProgressStep4BackColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep4BackColorConverter();
        }
        private object Activate_111_UpdateProgressStep1ForeColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep1ForeColorConverter();
        }
        private object Activate_112_UpdateProgressStep2ForeColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep2ForeColorConverter();
        }
        private object Activate_113_UpdateProgressStep3ForeColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep3ForeColorConverter();
        }
        private object Activate_114_UpdateProgressStep4ForeColorConverter()
        {
            return new global::Launcher.Views.UpdateProgressStep4ForeColorConverter();
        }
        private object Activate_115_LanmemexQUpdatePage()
        {
            return new global::Launcher.Views.LanmemexQUpdatePage();
        }
        private object Activate_118_BehaviorCollection()
        {
            return new global::Microsoft.Xaml.Interactivity.BehaviorCollection();
        }
        private object Activate_120_NavigationViewHeaderBehavior()
        {
            return new global::Launcher.Behaviors.NavigationViewHeaderBehavior();
        }
        private object Activate_124_NavigationHeader()
        {
            return new global::Launcher.Views.NavigationHeader();
        }
        private object Activate_126_NotificationPage()
        {
            return new global::Launcher.Views.NotificationPage();
        }
        private object Activate_128_ReleaseNotesPage()
        {
            return new global::Launcher.Views.ReleaseNotesPage();
        }
        private object Activate_130_WorkplaceSelectionPage()
        {
            return new global::Launcher.Views.WorkplaceSelectionPage();
        }
        private object Activate_131_WorkplaceAvailableCountBackgroundColorConverter()
        {
            return new global::Launcher.Views.WorkplaceAvailableCountBackgroundColorConverter();
        }
        private object Activate_132_WorkplaceAvailableCountForegroundColorConverter()
        {
            return new global::Launcher.Views.WorkplaceAvailableCountForegroundColorConverter();
        }
        private object Activate_133_SelectBranchPage()
        {
            return new global::Launcher.Views.SelectBranchPage();
        }
        private object Activate_134_SelectLicencePage()
        {
            return new global::Launcher.Views.SelectLicencePage();
        }
        private object Activate_135_WorkplaceAvailableBackgroundColorConverter()
        {
            return new global::Launcher.Views.WorkplaceAvailableBackgroundColorConverter();
        }
        private object Activate_136_WorkplaceAvailableForegroundColorConverter()
        {
            return new global::Launcher.Views.WorkplaceAvailableForegroundColorConverter();
        }
        private object Activate_137_SelectWorkplacePage()
        {
            return new global::Launcher.Views.SelectWorkplacePage();
        }
        private object Activate_138_ServicePartnerLoginPage()
        {
            return new global::Launcher.Views.ServicePartnerLoginPage();
        }
        private object Activate_140_Validation()
        {
            return new global::Launcher.Validation.Validation();
        }
        private object Activate_143_SettingsPage()
        {
            return new global::Launcher.Views.SettingsPage();
        }
        private object Activate_145_NavHelper()
        {
            return new global::Launcher.Helpers.NavHelper();
        }
        private object Activate_147_TreeViewNode()
        {
            return new global::Microsoft.UI.Xaml.Controls.TreeViewNode();
        }
        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> collection = (global::System.Collections.Generic.IDictionary<object, object> )instance;
            object typedKey = (object) key;
            object typedItem = (object) item;
                collection.Add(typedKey, typedItem);
        }

        private void VectorAdd_25_ObservableCollection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Launcher.Core.Contracts.IAdministration> collection = (global::System.Collections.Generic.ICollection<global::Launcher.Core.Contracts.IAdministration> )instance;
            global::Launcher.Core.Contracts.IAdministration typedItem = (global::Launcher.Core.Contracts.IAdministration) item;
                collection.Add(typedItem);
        }

        private void VectorAdd_26_Collection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Launcher.Core.Contracts.IAdministration> collection = (global::System.Collections.Generic.ICollection<global::Launcher.Core.Contracts.IAdministration> )instance;
            global::Launcher.Core.Contracts.IAdministration typedItem = (global::Launcher.Core.Contracts.IAdministration) item;
                collection.Add(typedItem);
        }

        private void VectorAdd_43_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<object> collection = (global::System.Collections.Generic.ICollection<object> )instance;
            object typedItem = (object) item;
                collection.Add(typedItem);
        }

        private void VectorAdd_118_BehaviorCollection(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.DependencyObject> )instance;
            global::Microsoft.UI.Xaml.DependencyObject typedItem = (global::Microsoft.UI.Xaml.DependencyObject) item;
                collection.Add(typedItem);
        }

        private void VectorAdd_148_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode> )instance;
            global::Microsoft.UI.Xaml.Controls.TreeViewNode typedItem = (global::Microsoft.UI.Xaml.Controls.TreeViewNode) item;
                collection.Add(typedItem);
        }

    }
}

#pragma warning restore 1591
