/*
 * Navigation shell that builds its flyout menu item template in code and keeps the notifications
 * badge flag in step with user event messages. Each menu row is a grid with a fixed 30-unit
 * leading column and a label bound to the item's Text. The row's spacing, font size and colour
 * come from resources looked up first on the shell, then on the application.
 */
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Common.Mobile.Messages.Users;
using Bririvo.Mobile.GALDEVAN.Pages;
namespace Bririvo.Mobile.GALDEVAN;
/// <summary>
/// Контейнер навигации.
/// </summary>
public partial class AppShell : Shell
{
    private AppShell @this;
    private AppFlyoutItem patientItem;

    /// <summary>
    /// Shows the badge of the notifications item while the user has unviewed push messages.
    /// </summary>
    [AutoBindable]
    private bool _unviewedPushExists;

    public string AppVersionText => AppInfo.Current.VersionString;

    public AppShell()
    {
        InitializeComponent();

        // Set after InitializeComponent, so this template replaces any menu item template the
        // markup assigned.
        MenuItemTemplate = CreateMenuItemTemplate();

        WeakReferenceMessenger.Default.Register<UserEventMessage>(this, (r, m) =>
        {
            // Other message values leave the flag unchanged; UnviewedPushNotExists, for example,
            // sets it to false.
            if (m.Value == UserEventMessageType.UnviewedPushExists || m.Value == UserEventMessageType.UnviewedPushNotExists)
                UnviewedPushExists = m.Value == UserEventMessageType.UnviewedPushExists;
        });
    }

    /// <summary>
    /// The menu item template of InitializeComponent: the one of <see cref="CreateMenuItemTemplate"/>.
    /// </summary>
    private sealed class cc
    {
        internal AppShell root;
        internal object[] parentValues;

        /// <summary>
        /// Builds a new template from the root shell and returns one freshly created row.
        /// </summary>
        internal object LoadDataTemplate() => root.CreateMenuItemTemplate().CreateContent();
    }

    /// <summary>
    /// Шаблон пункта меню: отступ под значок и подпись.
    /// </summary>
    private DataTemplate CreateMenuItemTemplate()
    {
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
            // Resolved each time a row is created; if no dictionary has the key, null is passed.
            grid.SetValue(Grid.ColumnSpacingProperty, FindResource("Spacing_S"));

            var label = new Label
            {
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(label, 1);
            label.SetBinding(Label.TextProperty, "Text");
            label.SetValue(Label.FontSizeProperty, FindResource("Font_S"));
            label.SetValue(Label.TextColorProperty, FindResource("Muted"));

            grid.Children.Add(label);
            return grid;
        });
    }

    private object FindResource(string key)
    {
        // The shell's own resources take precedence over application resources with the same key.
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            return appValue;
        return null;
    }
}
