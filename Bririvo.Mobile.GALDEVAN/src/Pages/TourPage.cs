using System.CodeDom.Compiler;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

[QueryProperty(nameof(Key), nameof(Key))]
public class TourPage : AppDetailsWebPage
{
    private string? _key;

    #region property

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public string Key { get => (string)GetValue(KeyProperty); set => SetValue(KeyProperty, value); }

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    public static readonly Microsoft.Maui.Controls.BindableProperty KeyProperty = Microsoft.Maui.Controls.BindableProperty.Create("Key", typeof(string), typeof(TourPage), default(string), propertyChanged: __KeyChanged, propertyChanging: __KeyChanging);

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static void __KeyChanged(Microsoft.Maui.Controls.BindableObject bindable, object oldValue, object newValue)
    {
        var control = (TourPage)bindable;
        control.Init();
	}
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static void __KeyChanging(Microsoft.Maui.Controls.BindableObject bindable, object oldValue, object newValue)
    {
        var control = (TourPage)bindable;
    }
#endregion property
    public TourPage()
    {
        Init();
    }

    void Init()
    {
        const string url = "https://hospital.example/Tour";
        Title = "3D-тур по больнице";
        Url = Key != null ? $"{url}?startScene={Key}" : url;
    }
}
