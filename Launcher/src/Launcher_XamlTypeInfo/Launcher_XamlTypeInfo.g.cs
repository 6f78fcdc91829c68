using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Launcher;
#pragma warning disable 649, 169, 414

namespace Launcher.Launcher_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2310")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class XamlTypeInfoProvider
    {

        private string[] _typeNameTable;
        private global::System.Type[] _typeTable;
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
                {
                    return xamlType;
                }
                int typeIndex = LookupTypeIndexByType(type);
                if (typeIndex !=  -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }
                XamlUserType tryUserType = xamlType as XamlUserType;
                if (((xamlType == null)||( (tryUserType != null) 
                                            && tryUserType.IsReturnTypeStub) 
                                            && (!tryUserType.IsLocalType)))
                {
                    global::Microsoft.UI.Xaml.Markup.IXamlType hasXT = CheckOtherMetadataProvidersForType(type);
                    if (hasXT != null)
                    {
                        if (hasXT.IsConstructible || xamlType == null)
                        {
                            xamlType = hasXT;
                        }
                    }
                }

                if(xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }
                int typeIndex = LookupTypeIndexByName(typeName);
                if (typeIndex !=  -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }
                XamlUserType tryUserType = xamlType as XamlUserType;
                if (((xamlType == null)||( (tryUserType != null) 
                                            && tryUserType.IsReturnTypeStub) 
                                            && (!tryUserType.IsLocalType)))
                {
                    global::Microsoft.UI.Xaml.Markup.IXamlType hasXT = CheckOtherMetadataProvidersForName(typeName);
                    if (hasXT != null)
                    {
                        if (hasXT.IsConstructible || xamlType == null)
                        {
                            xamlType = hasXT;
                        }
                    }
                }
                if(xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }

            return xamlType;
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
                return null;
            global::Microsoft.UI.Xaml.Markup.IXamlMember xamlMember;
            lock (_xamlMembers)
            {
                if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }
                xamlMember = CreateXamlMember(longMemberName);
                if (xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
            }

            return xamlMember;
        }

        private void InitTypeTables()
        {
            _typeNameTable = new string[150];

            _typeNameTable[0] = "Microsoft.UI.Xaml.Controls.XamlControlsResources";
            _typeNameTable[1] = "Microsoft.UI.Xaml.ResourceDictionary";
            _typeNameTable[2] = "Object";
            _typeNameTable[3] = "Boolean";
            _typeNameTable[4] = "Windows.UI.Color";
            _typeNameTable[5] = "System.ValueType";
            _typeNameTable[6] = "Byte";
            _typeNameTable[7] = "Microsoft.UI.Xaml.Media.AcrylicBrush";
            _typeNameTable[8] = "Microsoft.UI.Xaml.Media.XamlCompositionBrushBase";
            _typeNameTable[9] = "Double";
            _typeNameTable[10] = "System.Nullable`1<Double>";
            _typeNameTable[11] = "TimeSpan";
            _typeNameTable[12] = "Microsoft.UI.Xaml.CornerRadius";
            _typeNameTable[13] = "Microsoft.UI.Xaml.Thickness";
            _typeNameTable[14] = "Launcher.Controls.NoFocusButton";
            _typeNameTable[15] = "Microsoft.UI.Xaml.Controls.Button";
            _typeNameTable[16] = "Microsoft.UI.Xaml.Controls.ContentControl";
            _typeNameTable[17] = "Launcher.Controls.LaunchButtonControl";
            _typeNameTable[18] = "Microsoft.UI.Xaml.Controls.UserControl";
            _typeNameTable[19] = "String";
            _typeNameTable[20] = "Microsoft.UI.Xaml.Media.ImageSource";
            _typeNameTable[21] = "Microsoft.UI.Xaml.Visibility";
            _typeNameTable[22] = "Microsoft.UI.Xaml.GridLength";
            _typeNameTable[23] = "Int64";
            _typeNameTable[24] = "System.Windows.Input.ICommand";
            _typeNameTable[25] = "System.Collections.ObjectModel.ObservableCollection`1<Launcher.Core.Contracts.IAdministration>";
            _typeNameTable[26] = "System.Collections.ObjectModel.Collection`1<Launcher.Core.Contracts.IAdministration>";
            _typeNameTable[27] = "Launcher.Core.Contracts.IAdministration";
            _typeNameTable[28] = "System.Nullable`1<Guid>";
            _typeNameTable[29] = "Guid";
            _typeNameTable[30] = "System.Version";
            _typeNameTable[31] = "Microsoft.UI.Xaml.HorizontalAlignment";
            _typeNameTable[32] = "Launcher.MainWindow";
            _typeNameTable[33] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[34] = "Windows.UI.Text.FontWeight";
            _typeNameTable[35] = "Microsoft.UI.Xaml.Controls.ComboBox";
            _typeNameTable[36] = "Microsoft.UI.Xaml.Controls.ImageIcon";
            _typeNameTable[37] = "Microsoft.UI.Xaml.Controls.IconElement";
            _typeNameTable[38] = "Microsoft.UI.Xaml.Controls.Primitives.ToggleButton";
            _typeNameTable[39] = "Microsoft.UI.Xaml.Controls.NavigationViewItem";
            _typeNameTable[40] = "Microsoft.UI.Xaml.Controls.NavigationViewItemBase";
            _typeNameTable[41] = "Microsoft.UI.Xaml.Controls.InfoBadge";
            _typeNameTable[42] = "Microsoft.UI.Xaml.Controls.Control";
            _typeNameTable[43] = "System.Collections.Generic.IList`1<Object>";
            _typeNameTable[44] = "Microsoft.UI.Xaml.Controls.NavigationView";
            _typeNameTable[45] = "Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible";
            _typeNameTable[46] = "System.Enum";
            _typeNameTable[47] = "Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode";
            _typeNameTable[48] = "Microsoft.UI.Xaml.Style";
            _typeNameTable[49] = "Microsoft.UI.Xaml.Controls.AutoSuggestBox";
            _typeNameTable[50] = "Microsoft.UI.Xaml.UIElement";
            _typeNameTable[51] = "Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode";
            _typeNameTable[52] = "Microsoft.UI.Xaml.DataTemplate";
            _typeNameTable[53] = "Microsoft.UI.Xaml.Controls.StyleSelector";
            _typeNameTable[54] = "Microsoft.UI.Xaml.Controls.DataTemplateSelector";
            _typeNameTable[55] = "Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode";
            _typeNameTable[56] = "Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus";
            _typeNameTable[57] = "Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled";
            _typeNameTable[58] = "Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings";
            _typeNameTable[59] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[60] = "Microsoft.UI.Xaml.Controls.ProgressBar";
            _typeNameTable[61] = "Microsoft.UI.Xaml.Controls.Primitives.RangeBase";
            _typeNameTable[62] = "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings";
            _typeNameTable[63] = "Launcher.Validation.ValidationEnabledConverter";
            _typeNameTable[64] = "Microsoft.UI.Xaml.Controls.TextBox";
            _typeNameTable[65] = "Microsoft.UI.Xaml.Controls.ItemsRepeater";
            _typeNameTable[66] = "Microsoft.UI.Xaml.FrameworkElement";
            _typeNameTable[67] = "Microsoft.UI.Xaml.Media.Brush";
            _typeNameTable[68] = "Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider";
            _typeNameTable[69] = "Microsoft.UI.Xaml.Controls.ItemsSourceView";
            _typeNameTable[70] = "Microsoft.UI.Xaml.Controls.Layout";
            _typeNameTable[71] = "Launcher.Views.AppCrashPage";
            _typeNameTable[72] = "Microsoft.UI.Xaml.Controls.Page";
            _typeNameTable[73] = "Microsoft.UI.Xaml.Controls.WebView2";
            _typeNameTable[74] = "Microsoft.Web.WebView2.Core.CoreWebView2";
            _typeNameTable[75] = "System.Uri";
            _typeNameTable[76] = "Launcher.Views.DealerLoginPage";
            _typeNameTable[77] = "Microsoft.UI.Xaml.Controls.ProgressRing";
            _typeNameTable[78] = "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings";
            _typeNameTable[79] = "Launcher.Views.AboutDialog";
            _typeNameTable[80] = "Launcher.Views.Dialogs.AlertCloseLanmemexQDialog";
            _typeNameTable[81] = "Launcher.Views.Dialogs.AlertDialog";
            _typeNameTable[82] = "Launcher.Views.ConfirmAbortLauncherConfigDialog";
            _typeNameTable[83] = "Launcher.Views.ConfirmAbortLauncherDialog";
            _typeNameTable[84] = "Launcher.Views.ConfirmAbortWorkplaceSelectionDialog";
            _typeNameTable[85] = "Launcher.Views.ConfirmReconfigureLanmemexQDialog";
            _typeNameTable[86] = "Launcher.Views.ConfirmStartUpdateDialog";
            _typeNameTable[87] = "Launcher.Views.ConfirmWorkplaceSelectionDialog";
            _typeNameTable[88] = "Launcher.Views.ErrorDialog";
            _typeNameTable[89] = "Launcher.Views.ExitLauncherDialog";
            _typeNameTable[90] = "Launcher.Views.SelectLanguageDialog";
            _typeNameTable[91] = "Microsoft.UI.Xaml.Controls.BreadcrumbBar";
            _typeNameTable[92] = "Microsoft.UI.Xaml.Controls.BreadcrumbBarItem";
            _typeNameTable[93] = "Launcher.Views.LauncherPage";
            _typeNameTable[94] = "Launcher.ViewModels.LauncherViewModel";
            _typeNameTable[95] = "CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient";
            _typeNameTable[96] = "CommunityToolkit.Mvvm.ComponentModel.ObservableObject";
            _typeNameTable[97] = "Launcher.Views.LoginPage";
            _typeNameTable[98] = "Launcher.ViewModels.LoginViewModel";
            _typeNameTable[99] = "Launcher.Views.MainPage";
            _typeNameTable[100] = "Launcher.ViewModels.MainViewModel";
            _typeNameTable[101] = "Launcher.Views.LanmemexHomePage";
            _typeNameTable[102] = "Launcher.ViewModels.LanmemexHomeViewModel";
            _typeNameTable[103] = "Launcher.ViewModels.WebViewNavigationViewModel";
            _typeNameTable[104] = "Launcher.Views.LanmemexOnlinePage";
            _typeNameTable[105] = "Launcher.ViewModels.LanmemexOnlineViewModel";
            _typeNameTable[106] = "Launcher.Views.UpdateProgressStepValueConverter";
            _typeNameTable[107] = "Launcher.Views.UpdateProgressStep1BackColorConverter";
            _typeNameTable[108] = "Launcher.Views.UpdateProgressStep2BackColorConverter";
            _typeNameTable[109] = "Launcher.Views.UpdateProgressStep3BackColorConverter";
            _typeNameTable[110] = "Launcher.Views.UpdateProgressStep4BackColorConverter";
            _typeNameTable[111] = "Launcher.Views.UpdateProgressStep1ForeColorConverter";
            _typeNameTable[112] = "Launcher.Views.UpdateProgressStep2ForeColorConverter";
            _typeNameTable[113] = "Launcher.Views.UpdateProgressStep3ForeColorConverter";
            _typeNameTable[114] = "Launcher.Views.UpdateProgressStep4ForeColorConverter";
            _typeNameTable[115] = "Launcher.Views.LanmemexQUpdatePage";
            _typeNameTable[116] = "Launcher.ViewModels.LanmemexQUpdateViewModel";
            _typeNameTable[117] = "Microsoft.Xaml.Interactivity.Interaction";
            _typeNameTable[118] = "Microsoft.Xaml.Interactivity.BehaviorCollection";
            _typeNameTable[119] = "Microsoft.UI.Xaml.DependencyObjectCollection";
            _typeNameTable[120] = "Launcher.Behaviors.NavigationViewHeaderBehavior";
            _typeNameTable[121] = "Microsoft.Xaml.Interactivity.Behavior`1<Microsoft.UI.Xaml.Controls.NavigationView>";
            _typeNameTable[122] = "Microsoft.Xaml.Interactivity.Behavior";
            _typeNameTable[123] = "Launcher.Behaviors.NavigationViewHeaderMode";
            _typeNameTable[124] = "Launcher.Views.NavigationHeader";
            _typeNameTable[125] = "Launcher.ViewModels.ShellViewModel";
            _typeNameTable[126] = "Launcher.Views.NotificationPage";
            _typeNameTable[127] = "Launcher.ViewModels.NotificationViewModel";
            _typeNameTable[128] = "Launcher.Views.ReleaseNotesPage";
            _typeNameTable[129] = "Launcher.ViewModels.ReleaseNotesViewModel";
            _typeNameTable[130] = "Launcher.Views.WorkplaceSelectionPage";
            _typeNameTable[131] = "Launcher.Views.WorkplaceAvailableCountBackgroundColorConverter";
            _typeNameTable[132] = "Launcher.Views.WorkplaceAvailableCountForegroundColorConverter";
            _typeNameTable[133] = "Launcher.Views.SelectBranchPage";
            _typeNameTable[134] = "Launcher.Views.SelectLicencePage";
            _typeNameTable[135] = "Launcher.Views.WorkplaceAvailableBackgroundColorConverter";
            _typeNameTable[136] = "Launcher.Views.WorkplaceAvailableForegroundColorConverter";
            _typeNameTable[137] = "Launcher.Views.SelectWorkplacePage";
            _typeNameTable[138] = "Launcher.Views.ServicePartnerLoginPage";
            _typeNameTable[139] = "Launcher.ViewModels.ServicePartnerLoginViewModel";
            _typeNameTable[140] = "Launcher.Validation.Validation";
            _typeNameTable[141] = "System.Collections.IEnumerable";
            _typeNameTable[142] = "System.ComponentModel.INotifyDataErrorInfo";
            _typeNameTable[143] = "Launcher.Views.SettingsPage";
            _typeNameTable[144] = "Launcher.ViewModels.SettingsViewModel";
            _typeNameTable[145] = "Launcher.Helpers.NavHelper";
            _typeNameTable[146] = "Launcher.Views.ShellPage";
            _typeNameTable[147] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[148] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";
            _typeNameTable[149] = "Int32";

            _typeTable = new global::System.Type[150];

            _typeTable[0] = typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources);
            _typeTable[1] = typeof(global::Microsoft.UI.Xaml.ResourceDictionary);
            _typeTable[2] = typeof(global::System.Object);
            _typeTable[3] = typeof(global::System.Boolean);
            _typeTable[4] = typeof(global::Windows.UI.Color);
            _typeTable[5] = typeof(global::System.ValueType);
            _typeTable[6] = typeof(global::System.Byte);
            _typeTable[7] = typeof(global::Microsoft.UI.Xaml.Media.AcrylicBrush);
            _typeTable[8] = typeof(global::Microsoft.UI.Xaml.Media.XamlCompositionBrushBase);
            _typeTable[9] = typeof(global::System.Double);
            _typeTable[10] = typeof(global::System.Nullable<double>);
            _typeTable[11] = typeof(global::System.TimeSpan);
            _typeTable[12] = typeof(global::Microsoft.UI.Xaml.CornerRadius);
            _typeTable[13] = typeof(global::Microsoft.UI.Xaml.Thickness);
            _typeTable[14] = typeof(global::Launcher.Controls.NoFocusButton);
            _typeTable[15] = typeof(global::Microsoft.UI.Xaml.Controls.Button);
            _typeTable[16] = typeof(global::Microsoft.UI.Xaml.Controls.ContentControl);
            _typeTable[17] = typeof(global::Launcher.Controls.LaunchButtonControl);
            _typeTable[18] = typeof(global::Microsoft.UI.Xaml.Controls.UserControl);
            _typeTable[19] = typeof(global::System.String);
            _typeTable[20] = typeof(global::Microsoft.UI.Xaml.Media.ImageSource);
            _typeTable[21] = typeof(global::Microsoft.UI.Xaml.Visibility);
            _typeTable[22] = typeof(global::Microsoft.UI.Xaml.GridLength);
            _typeTable[23] = typeof(global::System.Int64);
            _typeTable[24] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[25] = typeof(global::System.Collections.ObjectModel.ObservableCollection<global::Launcher.Core.Contracts.IAdministration>);
            _typeTable[26] = typeof(global::System.Collections.ObjectModel.Collection<global::Launcher.Core.Contracts.IAdministration>);
            _typeTable[27] = typeof(global::Launcher.Core.Contracts.IAdministration);
            _typeTable[28] = typeof(global::System.Nullable<Guid>);
            _typeTable[29] = typeof(global::System.Guid);
            _typeTable[30] = typeof(global::System.Version);
            _typeTable[31] = typeof(global::Microsoft.UI.Xaml.HorizontalAlignment);
            _typeTable[32] = typeof(global::Launcher.MainWindow);
            _typeTable[33] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[34] = typeof(global::Windows.UI.Text.FontWeight);
            _typeTable[35] = typeof(global::Microsoft.UI.Xaml.Controls.ComboBox);
            _typeTable[36] = typeof(global::Microsoft.UI.Xaml.Controls.ImageIcon);
            _typeTable[37] = typeof(global::Microsoft.UI.Xaml.Controls.IconElement);
            _typeTable[38] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton);
            _typeTable[39] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItem);
            _typeTable[40] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItemBase);
            _typeTable[41] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBadge);
            _typeTable[42] = typeof(global::Microsoft.UI.Xaml.Controls.Control);
            _typeTable[43] = typeof(global::System.Collections.Generic.IList<global::System.Object>);
            _typeTable[44] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationView);
            _typeTable[45] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible);
            _typeTable[46] = typeof(global::System.Enum);
            _typeTable[47] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode);
            _typeTable[48] = typeof(global::Microsoft.UI.Xaml.Style);
            _typeTable[49] = typeof(global::Microsoft.UI.Xaml.Controls.AutoSuggestBox);
            _typeTable[50] = typeof(global::Microsoft.UI.Xaml.UIElement);
            _typeTable[51] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode);
            _typeTable[52] = typeof(global::Microsoft.UI.Xaml.DataTemplate);
            _typeTable[53] = typeof(global::Microsoft.UI.Xaml.Controls.StyleSelector);
            _typeTable[54] = typeof(global::Microsoft.UI.Xaml.Controls.DataTemplateSelector);
            _typeTable[55] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode);
            _typeTable[56] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus);
            _typeTable[57] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled);
            _typeTable[58] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings);
            _typeTable[59] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[60] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar);
            _typeTable[61] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase);
            _typeTable[62] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings);
            _typeTable[63] = typeof(global::Launcher.Validation.ValidationEnabledConverter);
            _typeTable[64] = typeof(global::Microsoft.UI.Xaml.Controls.TextBox);
            _typeTable[65] = typeof(global::Microsoft.UI.Xaml.Controls.ItemsRepeater);
            _typeTable[66] = typeof(global::Microsoft.UI.Xaml.FrameworkElement);
            _typeTable[67] = typeof(global::Microsoft.UI.Xaml.Media.Brush);
            _typeTable[68] = typeof(global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider);
            _typeTable[69] = typeof(global::Microsoft.UI.Xaml.Controls.ItemsSourceView);
            _typeTable[70] = typeof(global::Microsoft.UI.Xaml.Controls.Layout);
            _typeTable[71] = typeof(global::Launcher.Views.AppCrashPage);
            _typeTable[72] = typeof(global::Microsoft.UI.Xaml.Controls.Page);
            _typeTable[73] = typeof(global::Microsoft.UI.Xaml.Controls.WebView2);
            _typeTable[74] = typeof(global::Microsoft.Web.WebView2.Core.CoreWebView2);
            _typeTable[75] = typeof(global::System.Uri);
            _typeTable[76] = typeof(global::Launcher.Views.DealerLoginPage);
            _typeTable[77] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing);
            _typeTable[78] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings);
            _typeTable[79] = typeof(global::Launcher.Views.AboutDialog);
            _typeTable[80] = typeof(global::Launcher.Views.Dialogs.AlertCloseLanmemexQDialog);
            _typeTable[81] = typeof(global::Launcher.Views.Dialogs.AlertDialog);
            _typeTable[82] = typeof(global::Launcher.Views.ConfirmAbortLauncherConfigDialog);
            _typeTable[83] = typeof(global::Launcher.Views.ConfirmAbortLauncherDialog);
            _typeTable[84] = typeof(global::Launcher.Views.ConfirmAbortWorkplaceSelectionDialog);
            _typeTable[85] = typeof(global::Launcher.Views.ConfirmReconfigureLanmemexQDialog);
            _typeTable[86] = typeof(global::Launcher.Views.ConfirmStartUpdateDialog);
            _typeTable[87] = typeof(global::Launcher.Views.ConfirmWorkplaceSelectionDialog);
            _typeTable[88] = typeof(global::Launcher.Views.ErrorDialog);
            _typeTable[89] = typeof(global::Launcher.Views.ExitLauncherDialog);
            _typeTable[90] = typeof(global::Launcher.Views.SelectLanguageDialog);
            _typeTable[91] = typeof(global::Microsoft.UI.Xaml.Controls.BreadcrumbBar);
            _typeTable[92] = typeof(global::Microsoft.UI.Xaml.Controls.BreadcrumbBarItem);
            _typeTable[93] = typeof(global::Launcher.Views.LauncherPage);
            _typeTable[94] = typeof(global::Launcher.ViewModels.LauncherViewModel);
            _typeTable[95] = typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient);
            _typeTable[96] = typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject);
            _typeTable[97] = typeof(global::Launcher.Views.LoginPage);
            _typeTable[98] = typeof(global::Launcher.ViewModels.LoginViewModel);
            _typeTable[99] = typeof(global::Launcher.Views.MainPage);
            _typeTable[100] = typeof(global::Launcher.ViewModels.MainViewModel);
            _typeTable[101] = typeof(global::Launcher.Views.LanmemexHomePage);
            _typeTable[102] = typeof(global::Launcher.ViewModels.LanmemexHomeViewModel);
            _typeTable[103] = typeof(global::Launcher.ViewModels.WebViewNavigationViewModel);
            _typeTable[104] = typeof(global::Launcher.Views.LanmemexOnlinePage);
            _typeTable[105] = typeof(global::Launcher.ViewModels.LanmemexOnlineViewModel);
            _typeTable[106] = typeof(global::Launcher.Views.UpdateProgressStepValueConverter);
            _typeTable[107] = typeof(global::Launcher.Views.UpdateProgressStep1BackColorConverter);
            _typeTable[108] = typeof(global::Launcher.Views.UpdateProgressStep2BackColorConverter);
            _typeTable[109] = typeof(global::Launcher.Views.UpdateProgressStep3BackColorConverter);
            _typeTable[110] = typeof(global::Launcher.Views.UpdateProgressStep4BackColorConverter);
            _typeTable[111] = typeof(global::Launcher.Views.UpdateProgressStep1ForeColorConverter);
            _typeTable[112] = typeof(global::Launcher.Views.UpdateProgressStep2ForeColorConverter);
            _typeTable[113] = typeof(global::Launcher.Views.UpdateProgressStep3ForeColorConverter);
            _typeTable[114] = typeof(global::Launcher.Views.UpdateProgressStep4ForeColorConverter);
            _typeTable[115] = typeof(global::Launcher.Views.LanmemexQUpdatePage);
            _typeTable[116] = typeof(global::Launcher.ViewModels.LanmemexQUpdateViewModel);
            _typeTable[117] = typeof(global::Microsoft.Xaml.Interactivity.Interaction);
            _typeTable[118] = typeof(global::Microsoft.Xaml.Interactivity.BehaviorCollection);
            _typeTable[119] = typeof(global::Microsoft.UI.Xaml.DependencyObjectCollection);
            _typeTable[120] = typeof(global::Launcher.Behaviors.NavigationViewHeaderBehavior);
            _typeTable[121] = typeof(global::Microsoft.Xaml.Interactivity.Behavior<global::Microsoft.UI.Xaml.Controls.NavigationView>);
            _typeTable[122] = typeof(global::Microsoft.Xaml.Interactivity.Behavior);
            _typeTable[123] = typeof(global::Launcher.Behaviors.NavigationViewHeaderMode);
            _typeTable[124] = typeof(global::Launcher.Views.NavigationHeader);
            _typeTable[125] = typeof(global::Launcher.ViewModels.ShellViewModel);
            _typeTable[126] = typeof(global::Launcher.Views.NotificationPage);
            _typeTable[127] = typeof(global::Launcher.ViewModels.NotificationViewModel);
            _typeTable[128] = typeof(global::Launcher.Views.ReleaseNotesPage);
            _typeTable[129] = typeof(global::Launcher.ViewModels.ReleaseNotesViewModel);
            _typeTable[130] = typeof(global::Launcher.Views.WorkplaceSelectionPage);
            _typeTable[131] = typeof(global::Launcher.Views.WorkplaceAvailableCountBackgroundColorConverter);
            _typeTable[132] = typeof(global::Launcher.Views.WorkplaceAvailableCountForegroundColorConverter);
            _typeTable[133] = typeof(global::Launcher.Views.SelectBranchPage);
            _typeTable[134] = typeof(global::Launcher.Views.SelectLicencePage);
            _typeTable[135] = typeof(global::Launcher.Views.WorkplaceAvailableBackgroundColorConverter);
            _typeTable[136] = typeof(global::Launcher.Views.WorkplaceAvailableForegroundColorConverter);
            _typeTable[137] = typeof(global::Launcher.Views.SelectWorkplacePage);
            _typeTable[138] = typeof(global::Launcher.Views.ServicePartnerLoginPage);
            _typeTable[139] = typeof(global::Launcher.ViewModels.ServicePartnerLoginViewModel);
            _typeTable[140] = typeof(global::Launcher.Validation.Validation);
            _typeTable[141] = typeof(global::System.Collections.IEnumerable);
            _typeTable[142] = typeof(global::System.ComponentModel.INotifyDataErrorInfo);
            _typeTable[143] = typeof(global::Launcher.Views.SettingsPage);
            _typeTable[144] = typeof(global::Launcher.ViewModels.SettingsViewModel);
            _typeTable[145] = typeof(global::Launcher.Helpers.NavHelper);
            _typeTable[146] = typeof(global::Launcher.Views.ShellPage);
            _typeTable[147] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[148] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>);
            _typeTable[149] = typeof(global::System.Int32);
        }
        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }
			for (int i=0; i<_typeNameTable.Length; i++)
			{
				if (0 == string.CompareOrdinal(_typeNameTable[i], typeName))
				{
					return i;
				}
			}
            return -1;
        }

        private int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }
            for(int i=0; i<_typeTable.Length; i++)
            {
                if (type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }
        object Activate_0_XamlControlsResources() { return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources(); }
        object Activate_7_AcrylicBrush() { return new global::Microsoft.UI.Xaml.Media.AcrylicBrush(); }
        object Activate_14_NoFocusButton() { return new global::Launcher.Controls.NoFocusButton(); }
        object Activate_17_LaunchButtonControl() { return new global::Launcher.Controls.LaunchButtonControl(); }
        object Activate_25_ObservableCollection() { return new global::System.Collections.ObjectModel.ObservableCollection<global::Launcher.Core.Contracts.IAdministration>(); }
        object Activate_26_Collection() { return new global::System.Collections.ObjectModel.Collection<global::Launcher.Core.Contracts.IAdministration>(); }
        object Activate_30_Version() { return new global::System.Version(); }
        object Activate_32_MainWindow() { return new global::Launcher.MainWindow(); }
        object Activate_36_ImageIcon() { return new global::Microsoft.UI.Xaml.Controls.ImageIcon(); }
        object Activate_39_NavigationViewItem() { return new global::Microsoft.UI.Xaml.Controls.NavigationViewItem(); }
        object Activate_41_InfoBadge() { return new global::Microsoft.UI.Xaml.Controls.InfoBadge(); }
        object Activate_44_NavigationView() { return new global::Microsoft.UI.Xaml.Controls.NavigationView(); }
        object Activate_58_NavigationViewTemplateSettings() { return new global::Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings(); }
        object Activate_60_ProgressBar() { return new global::Microsoft.UI.Xaml.Controls.ProgressBar(); }
        object Activate_63_ValidationEnabledConverter() { return new global::Launcher.Validation.ValidationEnabledConverter(); }
        object Activate_65_ItemsRepeater() { return new global::Microsoft.UI.Xaml.Controls.ItemsRepeater(); }
    }
}
