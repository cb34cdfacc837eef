/*
 * Builds part of a patient details page that requires patient authorization but also allows demo
 * mode. The constructor hands the logger, main view model and messenger to the base page, then
 * loads the XAML layout. A template factory produces an icon button whose command and visibility
 * bind to the page itself, and its styling comes from a resource lookup that falls back from the
 * page to the application.
 */
using CommunityToolkit.Mvvm.Messaging;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;


using Bririvo.Common.Messages.Patients;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[Base.AuthorizePatient(AllowDemoMode = true)]
public partial class PatientPage : AppDetailsPage
{

    public PatientPage(ILogger<PatientPage> logger, Mobile.GALDEVAN.ViewModels.MainViewModel viewModel, IMessenger messenger) : base(logger, viewModel, messenger)
    {
        InitializeComponent();
    }

    protected override void OnApperingAction()
    {

    }

    private DataTemplate CreateSwitchCardTemplate()
    {
        // The factory delegate runs each time the template is instantiated, so every use gets its
        // own button.
        return new DataTemplate(() =>
        {
            var button = new ImageButton
            {
                Source = new FontImageSource
                {
                    FontFamily = (string)GetResourceValue("IconFont"),
                    Glyph = "\uF142",
                    Color = (Color)GetResourceValue("Link"),
                    Size = (double)GetResourceValue("Font_XL")
                },
                CommandParameter = "SwitchCard",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                MinimumWidthRequest = 25
            };
            // With the page as binding source, the command resolves on the page rather than the
            // item's binding context, and it receives "SwitchCard" as its parameter.
            button.SetBinding(ImageButton.CommandProperty, new Binding("NavigateCommand", source: this));
            button.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.SwitchCardEnabled", source: this));
            return button;
        });
    }

    private object GetResourceValue(string key)
    {
        // Page resources win over application resources; the result is null when neither holds the
        // key or there is no current application.
        if (Resources.TryGetValue(key, out var value))
            return value;
        return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
    }

}
