/*
 * Wraps a control with a badge and animates them whenever the badge's visibility changes. Setting
 * BadgeIsVisible to true can shake the whole view and start a repeating scale pulse on the
 * template child named "badge"; setting it to false stops the pulse. The template must be applied
 * before BadgeIsVisible changes, because BadgeChanged uses the badge reference captured in
 * OnApplyTemplate.
 */
using Microsoft.Maui.Controls.Shapes;
using Maui.BindableProperty.Generator.Core;
// ReSharper disable All

namespace Bririvo.Common.Mobile.Controls;

public partial class AppControlWithBadge : ContentView
{
    [AutoBindable]
    private Style _badgeStyle;
    [AutoBindable]
    private bool _badgeAnimationOnVisible;
    [AutoBindable]
    private bool _controlAnimationOnVisible;
    /// <summary>
    /// BadgeChanged runs after each change of this value.
    /// </summary>
    [AutoBindable(OnChanged = nameof(BadgeChanged))]
    private bool _badgeIsVisible;
    
    private View _badge;
    
    public AppControlWithBadge()
    {
        InitializeComponent();
     
        // The badge pulse is on by default, while the control shake stays off until
        // ControlAnimationOnVisible is set.
        BadgeAnimationOnVisible = true;
    }

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        _badge = (View)GetTemplateChild("badge");
    }

    private void BadgeChanged()
    {
        if (BadgeIsVisible)
        {
            if (ControlAnimationOnVisible)
            {
                this.Animate(
                    "Shake", 
                    GetShakeAnimation(this, 2)); 
            }

            if (BadgeAnimationOnVisible)
            {
                // Scales the badge from 0 to 1 over 1500 ms, resets it to 0 after each run and
                // repeats until the "Blink" animation is aborted.
                new Animation(o => _badge.Scale = o, 0, 1)
                    .Commit(this, "Blink", length: 1500, easing: Easing.CubicOut,
                        finished: (v, c) => { _badge.Scale = 0; },
                        repeat: () => true);
            }
        }
        else
        {
            // The pulse is stopped by name on this view, because that is where it was committed.
            this.AbortAnimation("Blink");
            _badge.CancelAnimations();
        }
    }
    
    /// <summary>
    /// Eight segments, each a tenth of the run, jump TranslationX by offset and ease back; with
    /// offset 2 from 0 the sequence is 2→0, −2→0, repeated, and the last fifth holds still.
    /// </summary>
    private Animation GetShakeAnimation(VisualElement el, int offset)
    {
        var parentAnimation = new Animation();
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX + offset, el.TranslationX, Easing.Linear, 0.0, 0.1);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX - offset, el.TranslationX, Easing.Linear, 0.1, 0.2);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX + offset, el.TranslationX, Easing.Linear, 0.2, 0.3);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX - offset, el.TranslationX, Easing.Linear, 0.3, 0.4);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX + offset, el.TranslationX, Easing.Linear, 0.4, 0.5);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX - offset, el.TranslationX, Easing.Linear, 0.5, 0.6);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX + offset, el.TranslationX, Easing.Linear, 0.6, 0.7);
        parentAnimation.WithConcurrent(f => el.TranslationX = f, el.TranslationX - offset, el.TranslationX, Easing.Linear, 0.7, 0.8);
        return parentAnimation;
    }
}
