/*
 * Builds, in code, the view for one payment entry on the pay page, bound to an item with
 * IsSelected, Date, Amount, Description and Services values. A header row shows a checkbox, the
 * date and the amount. A details panel under it shows the description and a list of services.
 * FindPageResource supplies every font, colour, spacing and converter, looking first in the page's
 * resources and then in the application's.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PayPage : AppPayPageBase, IQueryAttributable
{
    private ContentBlock CreatePaymentItemView()
    {
        // Column 0 is fixed at 45 units for the checkbox, column 1 takes the remaining width for
        // the date, and column 2 sizes itself to the amount text.
        var header = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(new GridLength(45)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto))
        };

        var selectedCheckBox = new CheckBox
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };
        // The same IsSelected value shows or hides the details panel below, so the box also
        // expands or collapses the entry.
        selectedCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected"));
        header.Children.Add(selectedCheckBox);

        var dateLabel = new Label();
        Grid.SetColumn(dateLabel, 1);
        dateLabel.SetBinding(Label.TextProperty, new Binding("Date", stringFormat: "{0:dd MMMM yyyy} г."));
        dateLabel.SetValue(Label.FontFamilyProperty, FindPageResource("FontFamilyBold"));
        dateLabel.VerticalOptions = LayoutOptions.Center;
        header.Children.Add(dateLabel);

        var amountLabel = new Label();
        Grid.SetColumn(amountLabel, 2);
        amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", converter: (IValueConverter)FindPageResource("AmountConverter")));
        amountLabel.SetValue(Label.FontFamilyProperty, FindPageResource("FontFamilyBold"));
        amountLabel.VerticalOptions = LayoutOptions.Center;
        header.Children.Add(amountLabel);

        // The left margin of 45 equals the checkbox column's width, so the details line up under
        // the date.
        var details = new VerticalStackLayout
        {
            Margin = new Thickness(45, 0, 0, 0),
            Spacing = (double)FindPageResource("Spacing_S")
        };
        details.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));

        var descriptionLabel = new Label();
        descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description", converter: (IValueConverter)FindPageResource("PayPageDescriptionConverter")));
        descriptionLabel.SetValue(Label.TextColorProperty, FindPageResource("Muted"));
        // The description label is hidden when IsNotNullConverter reports the description as null.
        descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Description", converter: (IValueConverter)FindPageResource("IsNotNullConverter")));
        details.Children.Add(descriptionLabel);

        var services = new VerticalStackLayout();
        services.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Services"));
        services.Spacing = (double)FindPageResource("Spacing_M");
        // Each service in the bound collection is drawn with the template from CreateItemTemplate.
        BindableLayout.SetItemTemplate(services, CreateItemTemplate());
        details.Children.Add(services);

        var content = new VerticalStackLayout
        {
            Spacing = (double)FindPageResource("Spacing_XS")
        };
        content.Children.Add(header);
        content.Children.Add(details);

        return new ContentBlock
        {
            Content = content
        };
    }

    /// <summary>
    /// Page-level keys win over application-level keys with the same name.
    /// </summary>
    private object FindPageResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        value = Application.Current!.Resources[key];
        // An application-level OnPlatform<double> is turned into its value for the running
        // platform, so callers can cast spacing resources straight to double.
        return value is OnPlatform<double> onPlatform ? (double)onPlatform : value;
    }
}
