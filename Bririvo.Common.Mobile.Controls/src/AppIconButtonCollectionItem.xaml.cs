/*
 * Displays one item of an icon-button collection, with key, glyph, title, color, selection and
 * badge values held in bindable properties that AutoBindable generates from the fields. Setting
 * IsSelected runs SetVisualState, which switches the border between the "Selected" and "Default"
 * visual states. Changing BadgeIsVisible or BadgeText re-announces the computed ShowBadge.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Graphics;

namespace Bririvo.Common.Mobile.Controls;

public partial class AppIconButtonCollectionItem : ContentView
{
    private Border _border;
    
    public AppIconButtonCollectionItem()
    {
        InitializeComponent();
        // The border is looked up once, after InitializeComponent, and is the only element whose
        // visual state SetVisualState changes.
        _border = (Border)GetTemplateChild("border");
    }
    /// <summary>
    /// True only when both hold, so BadgeIsVisible true with a null BadgeText still hides the
    /// badge.
    /// </summary>
    public bool ShowBadge => BadgeIsVisible && BadgeText != null;

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // ShowBadge has no setter and raises no change itself, so bindings to it refresh only
        // through this re-raise.
        if(propertyName == nameof(BadgeIsVisible) || propertyName == nameof(BadgeText))
        {
            OnPropertyChanged(nameof(ShowBadge));
        }
    }
    public void SetVisualState()
    {
        // A disabled item keeps its current visual state, even when IsSelected changes.
        if (!IsEnabled)
            return;
        VisualStateManager.GoToState(_border, IsSelected ? "Selected" : "Default");
    }
    [AutoBindable]
    private readonly string _key;
    [AutoBindable]
    private readonly string _iconGlyph;
    [AutoBindable]
    private readonly string _titleText;
    [AutoBindable]
    private readonly string? _badgeText;
    [AutoBindable]
    private readonly Color _color;
    
    [AutoBindable(OnChanged = nameof(SetVisualState), DefaultValue = "false")]
    private readonly bool _isSelected;
    [AutoBindable(DefaultValue = "false")]
    private readonly bool _badgeIsVisible;
}
