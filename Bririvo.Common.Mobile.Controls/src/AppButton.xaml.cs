/*
 * A content view that acts as a button, with bindable properties for its border, text, icon,
 * image, loading flag and command. A tap sets IsPressed, which moves the view into the Pressed
 * visual state. The main thread then runs Command if it can execute, and Clicked is raised. The
 * view also follows the assigned Command and resets IsEnabled each time its CanExecuteChanged
 * fires.
 */
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Controls.Shapes;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Bririvo.Common.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AppButton : ContentView
{
    #region Bindable properties

    /// <summary>
    /// Each [AutoBindable] field becomes a generated public bindable property named without the
    /// underscore; DefaultValue sets that property's default.
    /// </summary>
    [AutoBindable]
    private bool _borderEnabled;

    [AutoBindable]
    private Thickness _borderPadding;

    [AutoBindable(DefaultValue = "null")]
    private Color _borderBackgroundColor;

    [AutoBindable]
    private double _borderStrokeThickness;

    [AutoBindable(DefaultValue = "null")]
    private Brush _borderStrokeBrush;

    [AutoBindable]
    private double _gridColumnsSpacing;

    [AutoBindable(DefaultValue = "null")]
    private string _text;

    [AutoBindable(DefaultValue = "null")]
    private string _textFontFamily;

    [AutoBindable]
    private double _textSize;

    [AutoBindable(DefaultValue = "null")]
    private Color _textColor;

    [AutoBindable(DefaultValue = "null")]
    private string _iconGlyph;

    [AutoBindable(DefaultValue = "null")]
    private string _iconFontFamily;

    [AutoBindable]
    private double _iconSize;

    [AutoBindable(DefaultValue = "null")]
    private Color _iconColor;

    [AutoBindable(DefaultValue = "null")]
    private ImageSource _imageSource;

    /// <summary>
    /// Every change of IsPressed reruns ChangeVisualState, so the Pressed look follows the tap.
    /// </summary>
    [AutoBindable(OnChanged = nameof(ChangeVisualState))]
    private bool _isPressed;

    [AutoBindable]
    private bool _isLoading;

    [AutoBindable(DefaultValue = "null")]
    private ICommand _command;

    [AutoBindable(DefaultValue = "null")]
    private object _commandParameter;

    #endregion

    public AppButton()
    {
        InitializeComponent();

        // The recognizer sits on the view itself, so a tap anywhere on it calls PressAsync.
        var gestureRecognizer = new TapGestureRecognizer();
        gestureRecognizer.Tapped += async (s, e) =>
        {
            await PressAsync();
        };
        GestureRecognizers.Add(gestureRecognizer);
    }

    public event EventHandler Clicked;

    private async Task PressAsync()
    {
        IsPressed = true;
        await Task.Run(() =>
        {
            // The work is queued to the UI thread, so Command and Clicked handlers run there.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Command runs only if it accepts the current CommandParameter; Clicked is raised
                // either way, even when Command is null.
                if (Command?.CanExecute(CommandParameter) is true)
                {
                    Command.Execute(CommandParameter);
                }

                Clicked?.Invoke(this, EventArgs.Empty);
            });
        });
        IsPressed = false;
    }

    /// <summary>
    /// Holds the command that carries the handler, so the handler can be removed when Command is
    /// replaced or cleared.
    /// </summary>
    private ICommand? _subscribedCommand;

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Subscribes each newly assigned command; a replaced command is unsubscribed so it no
        // longer changes IsEnabled.
        if (propertyName == nameof(Command))
        {
            if (_subscribedCommand is not null)
            {
                _subscribedCommand.CanExecuteChanged -= Command_CanExecuteChanged;
            }

            _subscribedCommand = Command;

            if (_subscribedCommand is not null)
            {
                _subscribedCommand.CanExecuteChanged += Command_CanExecuteChanged;
            }
        }
    }

    private void Command_CanExecuteChanged(object? sender, EventArgs e)
    {
        // The sender is the subscribed command; a false CanExecute disables the whole view.
        IsEnabled = ((ICommand)sender!).CanExecute(CommandParameter);
    }

    protected override void ChangeVisualState()
    {
        // Pressed is shown only while enabled; otherwise the base logic picks the state, such as
        // Disabled.
        if (IsEnabled && IsPressed)
        {
            VisualStateManager.GoToState(this, "Pressed");
            return;
        }

        base.ChangeVisualState();
    }
}
