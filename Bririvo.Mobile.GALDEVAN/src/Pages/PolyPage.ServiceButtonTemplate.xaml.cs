/*
 * Builds a data template that shows each bound item as a button labelled with its Value, which
 * sends its Key to the page's AddServiceCommand. Styles are looked up in the page's resources
 * before the application's, so a page-level style with the same key wins.
 */
namespace Bririvo.Mobile.GALDEVAN.Pages;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

public partial class PolyPage : AppDetailsPage, IQueryAttributable
{
    private DataTemplate CreateServiceButtonTemplate()
    {
        return new DataTemplate(() =>
        {
            var button = new AppTextIconButton
            {
                Margin = new Thickness(0, 3, 2, 0)
            };

            button.SetBinding(Button.TextProperty, new Binding("Value"));

            // If neither dictionary holds the key, the button keeps its default style.
            if (TryFindStyle("AppTextIconButton_Muted_S", out var style))
            {
                button.Style = style;
            }

            // Source is the page, because otherwise this path would be resolved against the item.
            button.SetBinding(Button.CommandProperty, new Binding("AddServiceCommand", source: this));
            button.SetBinding(Button.CommandParameterProperty, new Binding("Key"));

            return button;
        });
    }

    private bool TryFindStyle(string key, out Style style)
    {
        style = null;

        if (Resources != null && Resources.TryGetValue(key, out var local) && local is Style localStyle)
        {
            style = localStyle;
            return true;
        }

        if (Application.Current?.Resources != null
            && Application.Current.Resources.TryGetValue(key, out var global)
            && global is Style globalStyle)
        {
            style = globalStyle;
            return true;
        }

        return false;
    }
}
