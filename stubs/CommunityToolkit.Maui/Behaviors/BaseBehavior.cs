// Stands in for CommunityToolkit.Maui.Behaviors.BaseBehavior<TView> (package CommunityToolkit.Maui).
namespace CommunityToolkit.Maui.Behaviors;

/// <summary>A behavior whose BindingContext, unless set, follows the view it is attached to.</summary>
public abstract class BaseBehavior<TView> : Behavior<TView> where TView : VisualElement
{
    private bool _followsView;

    protected TView? View { get; private set; }

    protected override void OnAttachedTo(TView bindable)
    {
        base.OnAttachedTo(bindable);
        View = bindable;
        if (!IsSet(BindingContextProperty))
        {
            _followsView = true;
            SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: bindable));
        }
    }

    protected override void OnDetachingFrom(TView bindable)
    {
        if (_followsView)
        {
            _followsView = false;
            RemoveBinding(BindingContextProperty);
        }
        View = null;
        base.OnDetachingFrom(bindable);
    }
}
