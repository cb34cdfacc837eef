using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class BottomSheet
{
    private string? _title;
    private bool _hideEnabled;
    private ICommand? _hideCommand;

    public BottomSheet()
    {
        InitializeComponent();
        
        HideCommand = new Command(async void () =>
        {
            if (HideEnabled)
            {
                await HideAsync();
            }
        });
    }
    
    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        var content = GetContent();
        content!.TranslationY = content.Height;
    }

    public async Task ShowAsync()
    {
        IsVisible = true;
        
        var content = GetContent()!;
        var tint = GetTint()!;
        
        content.Opacity = 1;

        await Task.WhenAll([
            tint.FadeTo(0.8, 250),
            content.TranslateTo(0, 0, 450, Easing.CubicOut)
        ]);
    }
    
    public async Task HideAsync()
    {
        var content = GetContent()!;
        var tint = GetTint()!;

        await Task.WhenAll([
            content.TranslateTo(0, content.Height, 250, Easing.CubicIn),
            tint.FadeTo(0, 250)
        ]);
        
        IsVisible = false;
    }

    public VisualElement? GetContent() => (VisualElement?)GetTemplateChild("content");
    public VisualElement? GetTint() => (VisualElement?)GetTemplateChild("tint");

    /******************************************************/

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    public string? Title
    {
        get => (string?)GetValue(TitleProperty); 
        set => SetValue(TitleProperty, value); 
    }

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    static void __TitleChanged(BindableObject bindable, object oldValue, object? newValue)
    {
        var control = (BottomSheet)bindable;
    }
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    static void __TitleChanging(BindableObject bindable, object? oldValue, object? newValue)
    {
        var control = (BottomSheet)bindable;
    }
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        propertyName: "Title",
        returnType: typeof(string),
        declaringType: typeof(BottomSheet),
        defaultValue: default(string),
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: null,
        propertyChanged: __TitleChanged,
        propertyChanging: __TitleChanging,
        coerceValue: null);
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    public bool HideEnabled
    {
        get => (bool)GetValue(HideEnabledProperty); 
        set => SetValue(HideEnabledProperty, value); 
    }

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    static void __HideEnabledChanged(BindableObject bindable, object oldValue, object? newValue)
    {
        var control = (BottomSheet)bindable;
    }
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    static void __HideEnabledChanging(BindableObject bindable, object? oldValue, object? newValue)
    {
        var control = (BottomSheet)bindable;
    }
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    public static readonly BindableProperty HideEnabledProperty = BindableProperty.Create(
        propertyName: "HideEnabled",
        returnType: typeof(bool),
        declaringType: typeof(BottomSheet),
        defaultValue: true,
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: null,
        propertyChanged: __HideEnabledChanged,
        propertyChanging: __HideEnabledChanging,
        coerceValue: null);
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    public ICommand? HideCommand
    {
        get => (ICommand?)GetValue(HideCommandProperty); 
        set => SetValue(HideCommandProperty, value); 
    }

    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    static void __HideCommandChanged(BindableObject bindable, object oldValue, object? newValue)
    {
        var control = (BottomSheet)bindable;
    }
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    [ExcludeFromCodeCoverage]
    static void __HideCommandChanging(BindableObject bindable, object? oldValue, object? newValue)
    {
        var control = (BottomSheet)bindable;
    }
    
    [GeneratedCode("Maui.BindableProperty.Generator.Core.BindableProperty.AutoBindablePropertyGenerator", "0.11.1.0")]
    public static readonly BindableProperty HideCommandProperty = BindableProperty.Create(
        propertyName: "HideCommand",
        returnType: typeof(ICommand),
        declaringType: typeof(BottomSheet),
        defaultValue: default(ICommand),
        defaultBindingMode: BindingMode.TwoWay,
        validateValue: null,
        propertyChanged: __HideCommandChanged,
        propertyChanging: __HideCommandChanging,
        coerceValue: null);
}
