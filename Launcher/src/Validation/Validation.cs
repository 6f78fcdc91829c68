/*
 * Shows a TextBox's validation errors as its description. ValidationProvider is the object that
 * validates what the box edits; the box shows the errors that it files under the box's name or
 * under the name of the input that holds the box, each time they change.
 */
using System.ComponentModel;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Validation;

public class Validation
{
    public static INotifyDataErrorInfo GetValidationProvider(TextBox textBox)
    {
        return (INotifyDataErrorInfo)textBox.GetValue(ValidationProviderProperty);
    }

    public static void SetValidationProvider(TextBox textBox, INotifyDataErrorInfo value)
    {
        textBox.SetValue(ValidationProviderProperty, value);
    }

    public static readonly DependencyProperty ValidationProviderProperty =
        DependencyProperty.RegisterAttached("ValidationProvider", typeof(INotifyDataErrorInfo), typeof(Validation), new PropertyMetadata(null, OnValidationProviderChanged));

    private static void OnValidationProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox || e.NewValue is not INotifyDataErrorInfo provider)
        {
            return;
        }

        var names = new[] { textBox.Name, (textBox.Parent as FrameworkElement)?.Name }.Where(n => !string.IsNullOrEmpty(n)).ToList();

        void ShowErrors()
        {
            var errors = names.SelectMany(n => provider.GetErrors(n).OfType<string>()).ToList();
            textBox.Description = errors.Count == 0 ? null : string.Join(Environment.NewLine, errors);
        }

        ShowErrors();
        provider.ErrorsChanged += (_, args) =>
        {
            if (names.Contains(args.PropertyName))
            {
                ShowErrors();
            }
        };
    }
}
