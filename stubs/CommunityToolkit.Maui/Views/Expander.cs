// Stands in for CommunityToolkit.Maui.Views.Expander (package CommunityToolkit.Maui).
namespace CommunityToolkit.Maui.Views;

/// <summary>Shows its <see cref="Header"/>; a tap on the header shows or hides its <see cref="Content"/>.</summary>
[ContentProperty(nameof(Content))]
public class Expander : ContentView
{
    public static readonly BindableProperty HeaderProperty = BindableProperty.Create(
        nameof(Header), typeof(View), typeof(Expander), propertyChanged: (b, _, n) => ((Expander)b)._header.Content = (View?)n);

    public static new readonly BindableProperty ContentProperty = BindableProperty.Create(
        nameof(Content), typeof(View), typeof(Expander), propertyChanged: (b, _, n) => ((Expander)b)._body.Content = (View?)n);

    public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
        nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay, propertyChanged: (b, _, n) => ((Expander)b)._body.IsVisible = (bool)n);

    private readonly ContentView _header = new();
    private readonly ContentView _body = new() { IsVisible = false };

    public Expander()
    {
        // A tap here only flips IsExpanded; the toolkit's Expander also runs its Command, raises
        // ExpandedChanged and can place the content above the header through Direction.
        _header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
        base.Content = new VerticalStackLayout { Children = { _header, _body } };
    }

    public View? Header
    {
        get => (View?)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public new View? Content
    {
        get => (View?)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }
}
