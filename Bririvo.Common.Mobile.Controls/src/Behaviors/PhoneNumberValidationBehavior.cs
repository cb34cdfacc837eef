/*
 * Watches an Entry's text and, on every change, republishes PhoneNumber's validity and SMS
 * availability through the bindable properties.
 */
using CommunityToolkit.Mvvm.Input;

using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Controls.Behaviors;

public partial class PhoneNumberValidationBehavior : Behavior<Entry>
{
    private bool _isValid;

    private bool _isSmsAvailable;

    protected override void OnAttachedTo(Entry entry)
    {
        entry.TextChanged += OnEntryTextChanged;
        base.OnAttachedTo(entry);
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.TextChanged -= OnEntryTextChanged;
        // Removing the handler on detach stops the entry from calling into a behavior that is no
        // longer attached.
        base.OnDetachingFrom(entry);
    }

    private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
    {
        // Blank text clears both flags, but execution continues, so the PhoneNumber results below
        // then overwrite them.
        if (string.IsNullOrWhiteSpace(args.NewTextValue))
        {
            IsValid = false;
            IsSmsAvailable = false;
        }

        var phone = new PhoneNumber(args.NewTextValue);

        IsValid = phone.IsValid;
        IsSmsAvailable = phone.IsSmsAvailable;
    }
}
