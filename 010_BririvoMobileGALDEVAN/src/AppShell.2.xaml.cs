using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Bririvo.Mobile.GALDEVAN.Pages;
namespace Bririvo.Mobile.GALDEVAN;
/// <summary>
/// Контейнер навигации.
/// </summary>
public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();

        // Assigned after InitializeComponent, so it replaces any menu item template set in XAML.
        MenuItemTemplate = CreateMenuItemTemplate();

        Routing.RegisterRoute(nameof(PatientsPage),typeof(PatientsPage));
        Routing.RegisterRoute(nameof(RecipesGuideListPage),typeof(RecipesGuideListPage));
    }

    /// <summary>
    /// Шаблон пункта меню: отступ под значок и подпись.
    /// </summary>
    private DataTemplate CreateMenuItemTemplate()
    {
        // The factory runs once per menu item, so resources are looked up each time an item is
        // built.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(30)),
                    new ColumnDefinition(GridLength.Star)
                },
                Padding = new Thickness(15)
            };
            grid.SetValue(Grid.ColumnSpacingProperty, FindResource("Spacing_S"));

            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center
            };
            // Column 0 stays empty, keeping a 30-unit icon gap before the caption.
            Grid.SetColumn(label, 1);
            label.SetBinding(Label.TextProperty, "Text");
            label.SetValue(Label.FontSizeProperty, FindResource("Font_S"));
            label.SetValue(Label.TextColorProperty, FindResource("Muted"));

            grid.Children.Add(label);
            return grid;
        });
    }

    /// <summary>
    /// Shell resources win over application resources. Returns null when neither has the key.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            return appValue;
        return null;
    }
}
