using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Pages.Base;

/// <summary>
/// Страница деталей, показывающая веб-страницу по адресу <see cref="Url"/>.
/// </summary>
public partial class AppDetailsWebPage : AppDetailsPage
{
    [AutoBindable]
    private string _url;

    public AppDetailsWebPage()
    {
        App.Current.Resources.TryGetValue("AppDetailsWebPageControlTemplate", out var template);
        ControlTemplate = (ControlTemplate)template;
    }
}
