// Stands in for CommunityToolkit.Maui.Behaviors.TouchBehavior (package CommunityToolkit.Maui).
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Runs <see cref="Command"/> when its view is touched. With no touch events here, the view gets a tap
/// gesture that runs the command, the way a tap is made on this build.
/// </summary>
public class TouchBehavior : BaseBehavior<VisualElement>
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TouchBehavior));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TouchBehavior));

    public static readonly BindableProperty PressedOpacityProperty =
        BindableProperty.Create(nameof(PressedOpacity), typeof(double), typeof(TouchBehavior), 1.0);

    private TapGestureRecognizer? _tap;

    public ICommand? Command
    {
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object? CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public double PressedOpacity
    {
        get => (double)GetValue(PressedOpacityProperty);
        set => SetValue(PressedOpacityProperty, value);
    }

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        if (bindable is View view)
        {
            _tap = new TapGestureRecognizer();
            _tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
            _tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(CommandParameter), source: this));
            view.GestureRecognizers.Add(_tap);
        }
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        if (bindable is View view && _tap is not null)
            view.GestureRecognizers.Remove(_tap);
        _tap = null;
        base.OnDetachingFrom(bindable);
    }
}
