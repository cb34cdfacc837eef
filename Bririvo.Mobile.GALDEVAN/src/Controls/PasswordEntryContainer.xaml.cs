/*
 * Shows a caller-supplied Entry inside a control template slot and offers a command that switches
 * that entry between masked and plain text.
 */
using System.Windows.Input;
using Maui.BindableProperty.Generator.Core;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class PasswordEntryContainer : ContentView
{
    [AutoBindable]
    private Entry _entry;

    [AutoBindable]
    private string _showIconGlyph;

    [AutoBindable]
    private string _hideIconGlyph;

    [AutoBindable]
    private ICommand _toggleCommand;

    public PasswordEntryContainer()
    {
        InitializeComponent();

        // Toggling flips IsPassword on whichever Entry is current, and does nothing while none is
        // set.
        ToggleCommand = new Command(() =>
        {
            if (Entry is null)
            {
                return;
            }

            Entry.IsPassword = !Entry.IsPassword;
        });
    }

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        var templContetn = GetTemplateChild("entryPlaceHolder") as ContentView;

        // Binding to this control means that setting Entry later replaces the slot's content too.
        templContetn.SetBinding(ContentView.ContentProperty, new Binding(nameof(Entry), BindingMode.Default, source: this));
    }
}
