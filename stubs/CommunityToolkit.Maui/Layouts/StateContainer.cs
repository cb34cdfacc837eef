// Stands in for CommunityToolkit.Maui.Layouts.StateContainer and StateView (package CommunityToolkit.Maui).
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace CommunityToolkit.Maui.Layouts;

/// <summary>
/// Attached to a layout: while <c>CurrentState</c> names the <c>StateView.StateKey</c> of one of its
/// <c>StateViews</c>, the layout shows that view alone; with no state it shows its own children again.
/// </summary>
public static class StateContainer
{
    public static readonly BindableProperty StateViewsProperty = BindableProperty.CreateAttached(
        "StateViews", typeof(IList<View>), typeof(StateContainer), null, defaultValueCreator: CreateStateViews);

    public static readonly BindableProperty CurrentStateProperty = BindableProperty.CreateAttached(
        "CurrentState", typeof(string), typeof(StateContainer), null, propertyChanged: (b, _, _) => Apply(b));

    private static readonly ConditionalWeakTable<Layout, List<IView>> OwnChildren = new();

    public static IList<View> GetStateViews(BindableObject b) => (IList<View>)b.GetValue(StateViewsProperty);

    public static string? GetCurrentState(BindableObject b) => (string?)b.GetValue(CurrentStateProperty);

    public static void SetCurrentState(BindableObject b, string? value) => b.SetValue(CurrentStateProperty, value);

    private static object CreateStateViews(BindableObject b)
    {
        // Views given after the state (XAML sets attributes first, code may add them later) show at once.
        var views = new ObservableCollection<View>();
        views.CollectionChanged += (_, _) => Apply(b);
        return views;
    }

    private static void Apply(BindableObject b)
    {
        if (b is not Layout layout)
            return;

        var state = GetCurrentState(layout);
        var view = string.IsNullOrEmpty(state)
            ? null
            : GetStateViews(layout).FirstOrDefault(v => StateView.GetStateKey(v) == state);

        if (view is null)
        {
            if (OwnChildren.TryGetValue(layout, out var own))
            {
                OwnChildren.Remove(layout);
                layout.Children.Clear();
                foreach (var child in own)
                    layout.Children.Add(child);
            }
            return;
        }

        if (!OwnChildren.TryGetValue(layout, out _))
            OwnChildren.Add(layout, layout.Children.ToList());
        layout.Children.Clear();
        layout.Children.Add(view);
    }
}

public static class StateView
{
    public static readonly BindableProperty StateKeyProperty = BindableProperty.CreateAttached(
        "StateKey", typeof(string), typeof(StateView), null);

    public static string? GetStateKey(BindableObject b) => (string?)b.GetValue(StateKeyProperty);

    public static void SetStateKey(BindableObject b, string? value) => b.SetValue(StateKeyProperty, value);
}
