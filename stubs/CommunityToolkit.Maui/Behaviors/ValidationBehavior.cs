// Stands in for CommunityToolkit.Maui.Behaviors.ValidationBehavior, TextValidationBehavior,
// EmailValidationBehavior and ValidationFlags (package CommunityToolkit.Maui).
using System.Text.RegularExpressions;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Only the attaching and text-change flags exist in this stub, while the toolkit's enum also has
/// ValidateOnFocusing (2), ValidateOnUnfocusing (4) and ForceMakeValidWhenFocused (16).
/// </summary>
[Flags]
public enum ValidationFlags
{
    None = 0,
    ValidateOnAttaching = 1,
    ValidateOnValueChanged = 8
}

/// <summary>Validates the text of the view it is attached to and sets <see cref="IsValid"/>.</summary>
public abstract class ValidationBehavior : BaseBehavior<InputView>
{
    public static readonly BindableProperty IsValidProperty =
        BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidationBehavior), true, BindingMode.OneWayToSource);

    /// <summary>
    /// Flags default to None in this stub, so text is checked only when a flag is set; the toolkit
    /// defaults to ValidateOnUnfocusing with ForceMakeValidWhenFocused.
    /// </summary>
    public static readonly BindableProperty FlagsProperty =
        BindableProperty.Create(nameof(Flags), typeof(ValidationFlags), typeof(ValidationBehavior), ValidationFlags.None);

    public bool IsValid
    {
        get => (bool)GetValue(IsValidProperty);
        set => SetValue(IsValidProperty, value);
    }

    public ValidationFlags Flags
    {
        get => (ValidationFlags)GetValue(FlagsProperty);
        set => SetValue(FlagsProperty, value);
    }

    protected abstract bool Validate(string? value);

    /// <summary>A changed rule (pattern, length) validates the current text again.</summary>
    protected static void OnValidationPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        => ((ValidationBehavior)bindable).UpdateState();

    protected override void OnAttachedTo(InputView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.TextChanged += OnTextChanged;
        if (Flags.HasFlag(ValidationFlags.ValidateOnAttaching))
            UpdateState();
    }

    protected override void OnDetachingFrom(InputView bindable)
    {
        bindable.TextChanged -= OnTextChanged;
        base.OnDetachingFrom(bindable);
    }

    private void OnTextChanged(object? sender, TextChangedEventArgs e)
    {
        if (Flags.HasFlag(ValidationFlags.ValidateOnValueChanged))
            UpdateState();
    }

    private void UpdateState()
    {
        if (View is not null)
            IsValid = Validate(View.Text);
    }
}

/// <summary>Valid when the text is at least <see cref="MinimumLength"/> long and matches <see cref="RegexPattern"/>.</summary>
public class TextValidationBehavior : ValidationBehavior
{
    /// <summary>
    /// This stub checks only the minimum length and the pattern; the toolkit's text validation also
    /// has a MaximumLength.
    /// </summary>
    public static readonly BindableProperty MinimumLengthProperty =
        BindableProperty.Create(nameof(MinimumLength), typeof(int), typeof(TextValidationBehavior), 0, propertyChanged: OnValidationPropertyChanged);

    public static readonly BindableProperty RegexPatternProperty =
        BindableProperty.Create(nameof(RegexPattern), typeof(string), typeof(TextValidationBehavior), string.Empty, propertyChanged: OnValidationPropertyChanged);

    public static readonly BindableProperty RegexOptionsProperty =
        BindableProperty.Create(nameof(RegexOptions), typeof(RegexOptions), typeof(TextValidationBehavior), RegexOptions.None, propertyChanged: OnValidationPropertyChanged);

    public int MinimumLength
    {
        get => (int)GetValue(MinimumLengthProperty);
        set => SetValue(MinimumLengthProperty, value);
    }

    public string? RegexPattern
    {
        get => (string?)GetValue(RegexPatternProperty);
        set => SetValue(RegexPatternProperty, value);
    }

    public RegexOptions RegexOptions
    {
        get => (RegexOptions)GetValue(RegexOptionsProperty);
        set => SetValue(RegexOptionsProperty, value);
    }

    protected override bool Validate(string? value)
        => value is not null
            && value.Length >= MinimumLength
            && Regex.IsMatch(value, RegexPattern ?? string.Empty, RegexOptions);
}

/// <summary>A text validation whose pattern is that of an email address.</summary>
public class EmailValidationBehavior : TextValidationBehavior
{
    public EmailValidationBehavior()
    {
        RegexPattern = @"^[\w.+\-]+@[\w\-]+(\.[\w\-]+)*\.\w{2,}$";
        RegexOptions = RegexOptions.IgnoreCase;
    }
}
