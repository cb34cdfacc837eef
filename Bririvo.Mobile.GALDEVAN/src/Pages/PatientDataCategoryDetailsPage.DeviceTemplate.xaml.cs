/*
 * Builds a data template whose root stack shows the parameter list control template, followed by a
 * device caption and a bold device name that appear only when the bound item's ShowDevice is true.
 * Styling values come from FindResource.
 */
using Bririvo.Common.Mobile.Messages.Patients;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
    #region Templates

    private DataTemplate CreateDeviceTemplate() => new(() =>
    {
        var layout = new VerticalStackLayout
        {
            Spacing = (double)FindResource("Spacing_M")
        };
        // The root takes the templated parent's BindingContext, so the ShowDevice and
        // Data.DeviceName paths below resolve against that object.
        layout.SetBinding(BindableObject.BindingContextProperty, new Binding(nameof(BindingContext), source: RelativeBindingSource.TemplatedParent));
        layout.Children.Add(new ContentView
        {
            ControlTemplate = (ControlTemplate)FindResource("ParameterListControlTemplate")
        });

        var deviceLayout = new VerticalStackLayout();
        deviceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowDevice"));
        deviceLayout.Children.Add(new Label
        {
            Text = "Исследование выполнено на оборудовании",
            FontSize = (double)FindResource("Font_XS"),
            TextColor = (Color)FindResource("Muted")
        });

        var deviceNameLabel = new Label
        {
            FontFamily = (string)FindResource("FontFamilyBold"),
            TextColor = (Color)FindResource("Muted")
        };
        deviceNameLabel.SetBinding(Label.TextProperty, new Binding("Data.DeviceName"));
        deviceLayout.Children.Add(deviceNameLabel);

        layout.Children.Add(deviceLayout);

        return layout;
    });

    private object FindResource(string key)
    {
        // The page's own resources take priority over the application's for the same key.
        if (Resources.TryGetValue(key, out var value))
            return value;

        // A key missing from both dictionaries yields null, and the unboxing casts in the template
        // would then throw, so every key used there must exist.
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }

    #endregion
}
