/*
 * Builds a reusable launch tile: a button whose label, icon, title bar, status bar, version text,
 * shadow and optional administration picker are driven by dependency properties, plus a click path
 * that runs a bound command. Several property setters rewrite other layout properties (margins,
 * row heights, visibilities) before storing their own value, so one assignment can reshape the
 * tile. A click goes through Button_Click, which awaits ExecuteButtonClick. That method may show a
 * cached confirmation dialog, then executes ClickCommand. Specific exceptions get their own
 * dialogs, and any other exception is logged and shown in an error dialog. Changing the combo box
 * selection forwards the chosen item through AdministrationItemChangedCommand.
 */
using Autofac;
using Launcher.Core.Contracts;
using Launcher.Core.Exceptions;
using Launcher.Core.Helpers;
using Launcher.Helpers;
using Launcher.Views;
using Launcher.Views.Dialogs;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.Windows.ApplicationModel.Resources;
using TelnoRix.Core.services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Launcher.Controls
{
    public sealed partial class LaunchButtonControl : UserControl
    {
        /// <summary>
        /// Confirmation dialog built on the first click that needs it and reused afterwards, so its
        /// title, button texts and content are those read at that first click; later changes to the
        /// ClickConfirm properties do not reach it.
        /// </summary>
        ContentDialog? clickConfirmContentDialog;
        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            // Assigning a command through this wrapper also sets IsButtonEnabled to true, which
            // otherwise defaults to false. The XAML engine and bindings write dependency
            // properties through SetValue without running CLR wrappers, so this side effect, like
            // those in the other setters with logic below, happens only on assignments made in
            // code.
            set
            {
                SetValue(ClickCommandProperty, value);
                IsButtonEnabled = true;
            }
        }
        /// <summary>
        /// Executed from AdministrationCombo_SelectionChanged with the newly selected
        /// IAdministration, or with null when the selection is cleared or the item is not an
        /// IAdministration.
        /// </summary>
        public ICommand AdministrationItemChangedCommand
        {
            get { return (ICommand)GetValue(AdministrationItemChangedCommandProperty); }
            set
            {
                SetValue(AdministrationItemChangedCommandProperty, value);
            }
        }

        /// <summary>
        /// Both command properties default to null; ExecuteButtonClick calls ClickCommand without a
        /// null check, so a click with no command throws NullReferenceException and ends in the
        /// generic error dialog of Button_Click.
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty =
            DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(LaunchButtonControl), new PropertyMetadata(null));
        public static readonly DependencyProperty AdministrationItemChangedCommandProperty =
            DependencyProperty.Register(nameof(AdministrationItemChangedCommand), typeof(ICommand), typeof(LaunchButtonControl), new PropertyMetadata(null));

        public LaunchButtonControl()
        {
            this.InitializeComponent();
            // Only the inner LayoutRoot takes the control itself as data context, so bindings
            // inside the template resolve against this control's dependency properties. The
            // control's own DataContext stays inherited from its parent, so outer bindings on
            // properties such as ClickCommand still resolve against the parent's data.
            this.LayoutRoot.DataContext = this; 
            // Subscribed after InitializeComponent because AdministrationCombo is assigned by that
            // call.
            AdministrationCombo.SelectionChanged += AdministrationCombo_SelectionChanged;

        }

        /// <summary>
        /// Forwards every selection change of the combo box to AdministrationItemChangedCommand;
        /// the event is ignored when the sender is not a ComboBox, and nothing runs when no command
        /// is set.
        /// </summary>
        private void AdministrationCombo_SelectionChanged(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e)
        {
            var combo = sender as ComboBox;

            if (combo != null)
            {
                // The as cast yields null when SelectedItem is null or not an IAdministration, and
                // that null is still passed to the command.
                IAdministration selectedItem = combo.SelectedItem as IAdministration;
                this.AdministrationItemChangedCommand?.Execute(selectedItem);
            }
        }

        /// <summary>
        /// Registers ShadowGrid and LayoutRoot as receivers of LauncherButtonShadow and moves
        /// ShadowRectangle along the Z axis; it is called only from the ShadowEnabled setter.
        /// </summary>
        void AddShadowBorder()
        {
            LauncherButtonShadow.Receivers.Add(ShadowGrid);
            LauncherButtonShadow.Receivers.Add(LayoutRoot);
            // Translation is added to rather than assigned, so each call raises Z by another 8:
            // from 0, a first call gives 8 and a second gives 16. Each call also adds the two
            // receivers again.
            ShadowRectangle.Translation += new System.Numerics.Vector3(0, 0, 8);
        }
        #region Dependency Properties
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
        public Thickness LabelMargin
        {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }
        public Thickness ButtonBorderThickness
        {
            get { return (Thickness)GetValue(ButtonBorderThicknessProperty); }
            set { SetValue(ButtonBorderThicknessProperty, value); }
        }
        public ImageSource IconImageSource
        {
            get { return (ImageSource)GetValue(IconImageSourceProperty); }
            set { SetValue(IconImageSourceProperty, value); }
        }
        public Thickness IconImageMargin
        {
            get { return (Thickness)GetValue(IconImageMarginProperty); }
            set { SetValue(IconImageMarginProperty, value); }
        }
        public string AdministrationDescription
        {
            get { return (string)GetValue(AdministrationDescriptionProperty); }
            set { SetValue(AdministrationDescriptionProperty, value); }
        }
        public string TitleBarLeftText
        {
            get { return (string)GetValue(TitleBarLeftTextProperty); }
            set { SetValue(TitleBarLeftTextProperty, value); }
        }
        public string TitleBarRightText
        {
            get { return (string)GetValue(TitleBarRightTextProperty); }
            set { SetValue(TitleBarRightTextProperty, value); }
        }
        /// <summary>
        /// Emptiness of the text decides both the status bar visibility and BottomMargin, and both
        /// are written before the text itself is stored.
        /// </summary>
        public string StatusBarLeftText
        {
            get { return (string)GetValue(StatusBarLeftTextProperty); }
            set
            {
                // Null or empty text collapses the status bar and resets BottomMargin to 0,0,0,2,
                // the same value BottomMargin registers as its default.
                if (string.IsNullOrEmpty(value))
                {
                    StatusBarVisibility = Visibility.Collapsed;
                    BottomMargin = new Thickness(0, 0, 0, 2);
                }
                else
                {
                    StatusBarVisibility = Visibility.Visible;
                    // Non-empty text shows the status bar with a transparent background and raises
                    // the bottom margin from 2 to 17. For example, "Ready" ends with
                    // Thickness(0,0,0,17).
                    StatusBar.Background = new SolidColorBrush(Colors.Transparent);
                    BottomMargin = new Thickness(0, 0, 0, 17);
                }
                SetValue(StatusBarLeftTextProperty, value);
            }
        }
        public string StatusBarRightText
        {
            get { return (string)GetValue(StatusBarRightTextProperty); }
            set { SetValue(StatusBarRightTextProperty, value); }
        }
        public string VersionLabelText
        {
            get { return (string)GetValue(VersionLabelTextProperty); }
            set
            {
                // Empty text collapses the label and sets the version row to 0 pixels. The
                // VersionLabelVisibility setter leaves the row alone for Collapsed, so this
                // explicit height is what closes the row.
                if (string.IsNullOrEmpty(value))
                {
                    VersionLabelVisibility = Visibility.Collapsed;
                    VersionTextRowHeight = new GridLength(0);
                }
                else
                {
                    // Going through the VersionLabelVisibility wrapper instead of SetValue is what
                    // opens the row, because its setter changes VersionTextRowHeight to 10* for
                    // any non-Collapsed value. Any non-empty text therefore ends with Visible and
                    // a 10* row, while the registered row default is 0*.
                    VersionLabelVisibility = Visibility.Visible;
                }
                SetValue(VersionLabelTextProperty, value);
            }
        }
        /// <summary>
        /// Default is Collapsed. A Collapsed value leaves VersionTextRowHeight as it is, so hiding
        /// the label through this property alone does not shrink the row; VersionLabelText handles
        /// that case.
        /// </summary>
        public Visibility VersionLabelVisibility
        {
            get { return (Visibility)GetValue(VersionLabelVisibilityProperty); }
            set
            {
                if (value != Visibility.Collapsed)
                {
                    VersionTextRowHeight = new GridLength(10, GridUnitType.Star);
                }
                SetValue(VersionLabelVisibilityProperty, value);
            }
        }
        public Visibility StatusBarVisibility
        {
            get { return (Visibility)GetValue(StatusBarVisibilityProperty); }
            set { SetValue(StatusBarVisibilityProperty, value); }
        }
        public Visibility TitleBarVisibility
        {
            get { return (Visibility)GetValue(TitleBarVisibilityProperty); }
            set
            {
                // Collapsed changes only the title bar background and the icon and label margins.
                // Row heights are untouched, so TitleBarRowHeight stays at its 0 default unless it
                // is set elsewhere.
                if (value == Visibility.Collapsed)
                {
                    TitleBar.Background = new SolidColorBrush(Colors.Transparent);
                    IconImageMargin = new Thickness(16, 0, 16, 0);
                    LabelMargin = new Thickness(16, 0, 16, 0);
                }
                else
                {
                    // Visible moves the icon 20 down from the top and splits the rows 6*, 29* and
                    // 5*. Among these three rows the total stays 40, as with the defaults 0, 35*
                    // and 5*. The title bar therefore takes its 6 shares out of the center panel's
                    // 35, and the status row keeps 5 of 40, an eighth.
                    IconImageMargin = new Thickness(16, 20, 16, 0);
                    LabelMargin = new Thickness(16, 0, 16, 0);
                    TitleBarRowHeight = new GridLength(6, GridUnitType.Star);
                    CenterPanelRowHeight = new GridLength(29, GridUnitType.Star);
                    StatusBarRowHeight = new GridLength(5, GridUnitType.Star);
                }
                SetValue(TitleBarVisibilityProperty, value);
            }
        }
        public GridLength TitleBarRowHeight
        {
            get { return (GridLength)GetValue(TitleBarRowHeightProperty); }
            set { SetValue(TitleBarRowHeightProperty, value); }
        }
        public Thickness HiddenTitleBarMargin
        {
            get { return (Thickness)GetValue(HiddenTitleBarMarginProperty); }
            set { SetValue(HiddenTitleBarMarginProperty, value); }
        }
        public GridLength CenterPanelRowHeight
        {
            get { return (GridLength)GetValue(CenterPanelRowHeightProperty); }
            set { SetValue(CenterPanelRowHeightProperty, value); }
        }
        public GridLength StatusBarRowHeight
        {
            get { return (GridLength)GetValue(StatusBarRowHeightProperty); }
            set { SetValue(StatusBarRowHeightProperty, value); }
        }
        public double LabelFontSize
        {
            get { return (double)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
        public double VersionLabelFontSize
        {
            get { return (double)GetValue(VersionLabelFontSizeProperty); }
            set { SetValue(VersionLabelFontSizeProperty, value); }
        }
        public long UpdateTextSize
        {
            get { return (long)GetValue(UpdateTextSizeProperty); }
            set { SetValue(UpdateTextSizeProperty, value); }
        }
        public Visibility LaunchButtonVisibility
        {
            get { return (Visibility)GetValue(LaunchButtonVisibilityProperty); }
            set { SetValue(LaunchButtonVisibilityProperty, value); }
        }

        public GridLength LabelRowHeight
        {
            get { return (GridLength)GetValue(LabelRowHeightProperty); }
            set { SetValue(LabelRowHeightProperty, value); }
        }
        public GridLength VersionTextRowHeight
        {
            get { return (GridLength)GetValue(VersionTextRowHeightProperty); }
            set { SetValue(VersionTextRowHeightProperty, value); }
        }
        /// <summary>
        /// Setting true attaches the shadow at once through AddShadowBorder. Setting false only
        /// stores the flag and leaves any shadow already attached in place.
        /// </summary>
        public bool ShadowEnabled
        {
            get { return (bool)GetValue(ShadowEnabledProperty); }
            set
            {
                if (value)
                {
                    AddShadowBorder();
                }
                SetValue(ShadowEnabledProperty, value);
            }
        }
        /// <summary>
        /// Starts false and is switched on only by the ClickCommand setter; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool IsButtonEnabled
        {
            get { return (bool)GetValue(IsButtonEnabledProperty); }
            set { SetValue(IsButtonEnabledProperty, value); }
        }
        /// <summary>
        /// When non-null, a click shows this control as the body of a confirmation dialog, and
        /// ClickCommand runs only if the primary button is chosen. When null, the command runs
        /// directly.
        /// </summary>
        public UserControl ClickConfirmDialog
        {
            get { return (UserControl)GetValue(ClickConfirmDialogProperty); }
            set { SetValue(ClickConfirmDialogProperty, value); }
        }
        public string ClickConfirmTitle
        {
            get { return (string)GetValue(ClickConfirmTitleProperty); }
            set { SetValue(ClickConfirmTitleProperty, value); }
        }
        public string ClickConfirmPrimaryButtonText
        {
            get { return (string)GetValue(ClickConfirmPrimaryButtonTextProperty); }
            set { SetValue(ClickConfirmPrimaryButtonTextProperty, value); }
        }
        public string ClickConfirmCloseButtonText
        {
            get { return (string)GetValue(ClickConfirmCloseButtonTextProperty); }
            set { SetValue(ClickConfirmCloseButtonTextProperty, value); }
        }



        #endregion

        #region Dependency Property Backing Variables
        /// <summary>
        /// Every registration below names its wrapper with nameof and uses LaunchButtonControl as
        /// owner. The metadata value is what the getter returns until something sets the property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.Register(nameof(LabelMargin), typeof(Thickness), typeof(LaunchButtonControl), new PropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty ButtonBorderThicknessProperty =
            DependencyProperty.Register(nameof(ButtonBorderThickness), typeof(Thickness), typeof(LaunchButtonControl), new PropertyMetadata(new Thickness(0, 0, 0, 1)));
        public static readonly DependencyProperty IconImageSourceProperty =
            DependencyProperty.Register(nameof(IconImageSource), typeof(ImageSource), typeof(LaunchButtonControl), new PropertyMetadata(null));
        public static readonly DependencyProperty IconImageMarginProperty =
            DependencyProperty.Register(nameof(IconImageMargin), typeof(Thickness), typeof(LaunchButtonControl), new PropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty AdministrationDescriptionProperty =
            DependencyProperty.Register(nameof(AdministrationDescription), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TitleBarLeftTextProperty =
            DependencyProperty.Register(nameof(TitleBarLeftText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TitleBarRightTextProperty =
            DependencyProperty.Register(nameof(TitleBarRightText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty StatusBarLeftTextProperty =
            DependencyProperty.Register(nameof(StatusBarLeftText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty StatusBarRightTextProperty =
            DependencyProperty.Register(nameof(StatusBarRightText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty VersionLabelTextProperty =
            DependencyProperty.Register(nameof(VersionLabelText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// VersionLabelVisibility, StatusBarVisibility and TitleBarVisibility all start Collapsed,
        /// so the layout changes tied to Visible in their setters happen only when a value is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty VersionLabelVisibilityProperty =
            DependencyProperty.Register(nameof(VersionLabelVisibility), typeof(Visibility), typeof(LaunchButtonControl), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty StatusBarVisibilityProperty =
            DependencyProperty.Register(nameof(StatusBarVisibility), typeof(Visibility), typeof(LaunchButtonControl), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty TitleBarVisibilityProperty =
            DependencyProperty.Register(nameof(TitleBarVisibility), typeof(Visibility), typeof(LaunchButtonControl), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty TitleBarRowHeightProperty =
            DependencyProperty.Register(nameof(TitleBarRowHeight), typeof(GridLength), typeof(LaunchButtonControl), new PropertyMetadata(new GridLength(0)));
        public static readonly DependencyProperty HiddenTitleBarMarginProperty =
            DependencyProperty.Register(nameof(HiddenTitleBarMargin), typeof(Thickness), typeof(LaunchButtonControl), new PropertyMetadata(new Thickness(0)));
        public static readonly DependencyProperty CenterPanelRowHeightProperty =
            DependencyProperty.Register(nameof(CenterPanelRowHeight), typeof(GridLength), typeof(LaunchButtonControl), new PropertyMetadata(new GridLength(35, GridUnitType.Star)));
        public static readonly DependencyProperty StatusBarRowHeightProperty =
            DependencyProperty.Register(nameof(StatusBarRowHeight), typeof(GridLength), typeof(LaunchButtonControl), new PropertyMetadata(new GridLength(5, GridUnitType.Star)));
        /// <summary>
        /// The d and L suffixes keep each boxed default the same type as the registered property
        /// type: double for the two font sizes and long for UpdateTextSize.
        /// </summary>
        public static readonly DependencyProperty LabelFontSizeProperty =
            DependencyProperty.Register(nameof(LabelFontSize), typeof(double), typeof(LaunchButtonControl), new PropertyMetadata(24d));
        public static readonly DependencyProperty VersionLabelFontSizeProperty =
            DependencyProperty.Register(nameof(VersionLabelFontSize), typeof(double), typeof(LaunchButtonControl), new PropertyMetadata(18d));
        public static readonly DependencyProperty UpdateTextSizeProperty =
            DependencyProperty.Register(nameof(UpdateTextSize), typeof(long), typeof(LaunchButtonControl), new PropertyMetadata(14L));
        /// <summary>
        /// Unlike the bar visibilities, LaunchButtonVisibility starts Visible.
        /// </summary>
        public static readonly DependencyProperty LaunchButtonVisibilityProperty =
            DependencyProperty.Register(nameof(LaunchButtonVisibility), typeof(Visibility), typeof(LaunchButtonControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty LabelRowHeightProperty =
            DependencyProperty.Register(nameof(LabelRowHeight), typeof(GridLength), typeof(LaunchButtonControl), new PropertyMetadata(new GridLength(10, GridUnitType.Star)));
        /// <summary>
        /// Version row starts at 0* and grows to 10* only through the VersionLabelVisibility
        /// setter.
        /// </summary>
        public static readonly DependencyProperty VersionTextRowHeightProperty =
            DependencyProperty.Register(nameof(VersionTextRowHeight), typeof(GridLength), typeof(LaunchButtonControl), new PropertyMetadata(new GridLength(0, GridUnitType.Star)));
        public static readonly DependencyProperty ShadowEnabledProperty =
            DependencyProperty.Register(nameof(ShadowEnabled), typeof(bool), typeof(LaunchButtonControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsButtonEnabledProperty =
         DependencyProperty.Register(nameof(IsButtonEnabled), typeof(bool), typeof(LaunchButtonControl), new PropertyMetadata(false));
        public static readonly DependencyProperty ClickConfirmDialogProperty =
         DependencyProperty.Register(nameof(ClickConfirmDialog), typeof(UserControl), typeof(LaunchButtonControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ClickConfirmTitleProperty =
         DependencyProperty.Register(nameof(ClickConfirmTitle), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ClickConfirmPrimaryButtonTextProperty =
         DependencyProperty.Register(nameof(ClickConfirmPrimaryButtonText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ClickConfirmCloseButtonTextProperty =
         DependencyProperty.Register(nameof(ClickConfirmCloseButtonText), typeof(string), typeof(LaunchButtonControl), new PropertyMetadata(string.Empty));


        #endregion

        /// <summary>
        /// Click handler for the tile's button. As an async void method it has no caller to hand
        /// failures to, so every exception from the click path is caught here. C# requires the two
        /// specific exception types to be caught before the general Exception clause, which takes
        /// everything else.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await ExecuteButtonClick();
            }
            catch (ProcessIsRunningException){
                // A ProcessIsRunningException from the command leads to the alert dialog, followed
                // by the switch call in HandleLanmemexQIsRunningException.
                await HandleLanmemexQIsRunningException();
            }
            catch (UpdatesOnlyOnMasterDbConfigurationSupportedException) { 
                // This configuration exception gets a fixed three-line alert instead of the logged
                // error dialog.
                await HandleUpdatesOnlyOnMasterException();
            }
            catch (Exception exception) { 
                // Any other exception, including one from a null ClickCommand, is logged and shown
                // in the generic error dialog.
                await HandleLauncherCommandExecutionException(exception);
            }
        }

        /// <summary>
        /// Runs the command only when CanExecute, which is passed this control, returns true;
        /// Execute itself always receives null. Exceptions other than
        /// ShowAlertBeforeContinueException pass up to Button_Click.
        /// </summary>
        private async Task ExecuteButtonClick() {
            try
            {
                if (this.ClickCommand.CanExecute(this)) {
                    if (ClickConfirmDialog != null)
                    {
                        // Created once per control and then reused for every later confirmed
                        // click.
                        if (clickConfirmContentDialog == null)
                        {
                            // A ContentDialog in WinUI needs a XamlRoot to know where to appear;
                            // it is taken from this control at the first click.
                            clickConfirmContentDialog = new ContentDialog()
                            {
                                XamlRoot = this.XamlRoot,
                                Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style,
                                Title = ClickConfirmTitle,
                                PrimaryButtonText = ClickConfirmPrimaryButtonText,
                                SecondaryButtonText = "",
                                CloseButtonText = ClickConfirmCloseButtonText,
                                DefaultButton = ContentDialogButton.Primary,
                                Content = ClickConfirmDialog
                            };
                        }
                        // Waits until the dialog closes. Only the Primary result runs the command,
                        // so any other result cancels the click.
                        var result = await clickConfirmContentDialog.ShowAsync();
                        // Restores Primary as the default button on the reused dialog before its
                        // next showing.
                        clickConfirmContentDialog.DefaultButton = ContentDialogButton.Primary;
                        if (result == ContentDialogResult.Primary)
                        {
                            this.ClickCommand.Execute(null);
                        }
                    }
                    else
                    {
                        // Without a confirmation dialog the command runs right after CanExecute
                        // passes.
                        this.ClickCommand.Execute(null);
                    }
                }
            }
            catch (ShowAlertBeforeContinueException ex)
            {
                // The exception carries three resource ids, which are passed to
                // WinUIDialog.ShowAlert with "Alert". Only after the alert is closed does the
                // command run, with no second CanExecute check and no confirmation dialog.
                await new WinUIDialog(this.XamlRoot, new ResourceLoader()).ShowAlert("Alert", ex.ResourceIdline1, ex.ResourceIdline2, ex.ResourceIdline3);
                // An exception thrown by this second Execute is not caught here and travels to the
                // handlers in Button_Click.
                this.ClickCommand.Execute(null);
            }
        }

        /// <summary>
        /// Builds a new alert on each call, with only a localized OK close button and an
        /// AlertCloseLanmemexQDialog as body; title and button text are read through ResourceLoader
        /// under "Alert" and "OK".
        /// </summary>
        private async Task HandleLanmemexQIsRunningException(){
            var resourceLoader = new ResourceLoader();
            ContentDialog contentDialog = 
                new ContentDialog()
                {
                    XamlRoot = this.XamlRoot,
                    Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style,
                    Title = resourceLoader.GetString("Alert"),
                    PrimaryButtonText = "",
                    SecondaryButtonText = "",
                    CloseButtonText = resourceLoader.GetString("OK"),
                    DefaultButton = ContentDialogButton.Close,
                    Content = new AlertCloseLanmemexQDialog()
                };

            await contentDialog.ShowAsync();
            // Runs only after the dialog has closed, because ShowAsync is awaited first.
            RunningProcessHelper.SwitchToLanmemexQIfRunning();
        }

        /// <summary>
        /// Uses the same WinUIDialog helper as the ShowAlertBeforeContinueException path in
        /// ExecuteButtonClick, but with fixed arguments instead of ids taken from an exception.
        /// </summary>
        private async Task HandleUpdatesOnlyOnMasterException(){
            WinUIDialog dialog = new WinUIDialog(this.XamlRoot, new ResourceLoader());
            await dialog.ShowAlert("Alert", "UpdatesOnlyOnMasterAlertLine1", "UpdatesOnlyOnMasterAlertLine2", "ComingSoon");
        }

        /// <summary>
        /// Logs the exception first, so it is recorded even if showing the dialog fails. It then
        /// shows the localized error title and two message lines, with the exception passed to an
        /// ErrorDialog body.
        /// </summary>
        private async Task HandleLauncherCommandExecutionException(Exception exception)
        {
            // The logger is resolved from App.Container on each call, with LocalEnvironmentService
            // as its category type.
            App.Container.Resolve<ILogger<LocalEnvironmentService>>().LogError(exception, "Error executing launcher command");
            ResourceLoader resourceLoader = new ResourceLoader();
            var error = resourceLoader.GetString("Error");
            var line1 = resourceLoader.GetString("LauncherErrorMessage1");
            var line2 = resourceLoader.GetString("LauncherErrorMessage2");

            ContentDialog contentDialog =
                new ContentDialog()
                {
                    XamlRoot = this.XamlRoot,
                    Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style,
                    Title = error,
                    PrimaryButtonText = "",
                    SecondaryButtonText = "",
                    CloseButtonText = resourceLoader.GetString("OK"),
                    DefaultButton = ContentDialogButton.Close,
                    Content = new ErrorDialog(line1, line2, exception, resourceLoader)
                };

            await contentDialog.ShowAsync();
        }

        public ObservableCollection<IAdministration> AdministrationList
        {
            get { return (ObservableCollection<IAdministration>)GetValue(AdministrationListProperty); }
            set { SetValue(AdministrationListProperty, value); }
        }
        public static readonly DependencyProperty AdministrationListProperty =
            DependencyProperty.Register(nameof(AdministrationList), typeof(ObservableCollection<IAdministration>), typeof(LaunchButtonControl), new PropertyMetadata(null));

        private void Administration_Changed(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// AdministrationList and SelectedAdministration both default to null.
        /// AdministrationCombo_SelectionChanged reports selections through
        /// AdministrationItemChangedCommand and does not write SelectedAdministration itself.
        /// </summary>
        public IAdministration SelectedAdministration
        {
            get { return (IAdministration)GetValue(SelectedAdministrationProperty); }
            set { SetValue(SelectedAdministrationProperty, value); }
        }

        public static readonly DependencyProperty SelectedAdministrationProperty =
            DependencyProperty.Register(nameof(SelectedAdministration), typeof(IAdministration), typeof(LaunchButtonControl), new PropertyMetadata(null));

        /// <summary>
        /// Written by the StatusBarLeftText setter: 2 when the status text is empty and 17
        /// otherwise. Its registered default equals the empty case.
        /// </summary>
        public Thickness BottomMargin
        {
            get { return (Thickness)GetValue(BottomMarginProperty); }
            set { SetValue(BottomMarginProperty, value); }
        }

        public Visibility IconEllipseVisibility
        {
            get { return (Visibility)GetValue(IconEllipseVisibilityProperty); }
            set { SetValue(IconEllipseVisibilityProperty, value); }
        }

        public Visibility AdministrationSelectionVisibility
        {
            get { return (Visibility)GetValue(AdministrationSelectionVisibilityProperty); }
            set { SetValue(AdministrationSelectionVisibilityProperty, value); }
        }

        public HorizontalAlignment StatusBarLeftHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(StatusBarLeftHorizontalAlignmentProperty); }
            set { SetValue(StatusBarLeftHorizontalAlignmentProperty, value); }
        }

        public static readonly DependencyProperty BottomMarginProperty =
                    DependencyProperty.Register(nameof(BottomMargin), typeof(Thickness), typeof(LaunchButtonControl), new PropertyMetadata(new Thickness(0, 0, 0, 2)));

        /// <summary>
        /// IconEllipseVisibility and AdministrationSelectionVisibility start Collapsed, and no code
        /// in this class changes them, so they change only when set from outside.
        /// </summary>
        public static readonly DependencyProperty IconEllipseVisibilityProperty =
            DependencyProperty.Register(nameof(IconEllipseVisibility), typeof(Visibility), typeof(LaunchButtonControl), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty AdministrationSelectionVisibilityProperty =
            DependencyProperty.Register(nameof(AdministrationSelectionVisibility), typeof(Visibility), typeof(LaunchButtonControl), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty StatusBarLeftHorizontalAlignmentProperty =
        DependencyProperty.Register(nameof(StatusBarLeftHorizontalAlignment), typeof(HorizontalAlignment), typeof(LaunchButtonControl), new PropertyMetadata(HorizontalAlignment.Left));
    }


}
