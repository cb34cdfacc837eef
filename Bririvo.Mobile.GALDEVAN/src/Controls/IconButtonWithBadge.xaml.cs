/*
 * Defines an icon button whose tap runs a bound command and whose badge draws attention when
 * shown. The bindable properties are generated from the private fields, and changes to
 * BadgeIsVisible trigger BadgeChanged. OnApplyTemplate stores the "badge" template part, which
 * BadgeChanged scales. So the template has to be applied before the badge is shown. Showing the
 * badge shakes the whole control once and starts a repeating pulse on the badge. Hiding it stops
 * the pulse.
 */
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class IconButtonWithBadge
{
    #region Bindable properties

    /// <summary>
    /// Each field here becomes a bindable property, read through names such as Glyph, Command and
    /// BadgeIsVisible.
    /// </summary>
    [AutoBindable]
    private string _glyph;
    [AutoBindable]
    private Color _color;
    [AutoBindable]
    private double _size;
    [AutoBindable]
    private ICommand _command;
    [AutoBindable]
    private object _commandParameter;
    /// <summary>
    /// Every change of BadgeIsVisible calls BadgeChanged, which starts or stops the animations.
    /// </summary>
    [AutoBindable(OnChanged = nameof(BadgeChanged))]
    private bool _badgeIsVisible;
    #endregion

    private View _badge;

    public IconButtonWithBadge()
    {
        InitializeComponent();
    }

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // BadgeChanged uses this reference, so it stays unset until the template has been applied.
        _badge = (View)GetTemplateChild("badge");
    }

    /// <summary>
    /// A tap with no bound command does nothing.
    /// </summary>
    private void Clicked(object sender, EventArgs e) => Command?.Execute(CommandParameter);

    private void BadgeChanged()
    {
        if (BadgeIsVisible)
        {
            // The shake runs once over 500 ms while the blink below keeps looping.
            this.Animate(
                "Shake",
                GetShakeAnimation(this, 2),
                length: 500);

            // The badge scales from 0 to 1 over 1500 ms. Then finished resets it to 0 and repeat
            // returning true restarts it, so it pulses until hidden.
            new Animation(
                o => _badge.Scale = o,
                0,
                1)
                .Commit(
                    this,
                    "Blink",
                    length: 1500,
                    easing: Easing.CubicInOut,
                    finished: (v, c) => _badge.Scale = 0,
                    repeat: () => true);
        }
        else
        {
            // The name must match the "Blink" name committed on this element, or the loop keeps
            // running.
            this.AbortAnimation("Blink");
            _badge.CancelAnimations();
        }
    }

    /// <summary>
    /// There are eight segments, each taking a tenth of the run and alternating between +offset and
    /// -offset back to the start. With offset 2 and 500 ms, the control jumps 2 units every 50 ms
    /// and is still for the last 100 ms. The start position is captured once, when the animation is
    /// built.
    /// </summary>
    private Animation GetShakeAnimation(VisualElement el, int offset)
    {
        var animation = new Animation();

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX + offset,
            el.TranslationX,
            easing: Easing.Linear,
            finishAt: 0.1
        );

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX - offset,
            el.TranslationX,
            easing: Easing.Linear,
            beginAt: 0.1,
            finishAt: 0.2
        );

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX + offset,
            el.TranslationX,
            easing: Easing.Linear,
            beginAt: 0.2,
            finishAt: 0.3
        );

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX - offset,
            el.TranslationX,
            easing: Easing.Linear,
            beginAt: 0.3,
            finishAt: 0.4
        );

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX + offset,
            el.TranslationX,
            easing: Easing.Linear,
            beginAt: 0.4,
            finishAt: 0.5
        );

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX - offset,
            el.TranslationX,
            easing: Easing.Linear,
            beginAt: 0.5,
            finishAt: 0.6
        );

        animation.WithConcurrent(
           f => el.TranslationX = f,
           el.TranslationX + offset,
           el.TranslationX,
           easing: Easing.Linear,
           beginAt: 0.6,
           finishAt: 0.7
       );

        animation.WithConcurrent(
            f => el.TranslationX = f,
            el.TranslationX - offset,
            el.TranslationX,
            easing: Easing.Linear,
            beginAt: 0.7,
            finishAt: 0.8
        );

        return animation;
    }
}
