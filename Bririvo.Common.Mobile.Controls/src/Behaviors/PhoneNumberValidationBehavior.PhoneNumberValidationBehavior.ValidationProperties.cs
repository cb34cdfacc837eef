/*
 * Declares the IsValid and IsSmsAvailable bindable properties through which the behavior reports
 * its result; both default to false. Their changed and changing callbacks only cast the bindable
 * to the behavior and have no other effect.
 */
using Microsoft.Maui.Controls;

using System.Diagnostics.CodeAnalysis;

namespace Bririvo.Common.Mobile.Controls.Behaviors;

public partial class PhoneNumberValidationBehavior : Behavior<Entry>
{
    /// <summary>Identifies the IsValid auto bindable property.</summary>
    public static readonly Microsoft.Maui.Controls.BindableProperty IsValidProperty =
        Microsoft.Maui.Controls.BindableProperty.Create(
            propertyName: "IsValid", 
            returnType: typeof(bool), 
            declaringType: typeof(PhoneNumberValidationBehavior), 
            defaultValue: false, 
            propertyChanged: __IsValidChanged,
            propertyChanging: __IsValidChanging);

    /// <summary>Backing bindable property IsValidProperty.</summary>
    /// <seealso cref="IsValidProperty"/>
    [ExcludeFromCodeCoverage]
    public bool IsValid
    {
        get
        {
            // Reads from the bindable property store, so it reflects whatever a binding or
            // SetValue last wrote.
            return (bool)GetValue(PhoneNumberValidationBehavior.IsValidProperty);
        }

        set
        {
            // Goes through SetValue, so bindings on IsValid observe each result written by the
            // text handler; setting an equal value raises no change notification.
            SetValue(PhoneNumberValidationBehavior.IsValidProperty, value);
        }
    }

    /// <summary>Backing method for IsValidProperty auto bindable property.</summary>
    /// <seealso cref="IsValidProperty"/>
    [ExcludeFromCodeCoverage]
    private static void __IsValidChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The cast throws InvalidCastException if the bindable is not this behavior; the result is
        // otherwise discarded.
        _ = (PhoneNumberValidationBehavior)bindable;
    }

    /// <summary>Backing method for IsValidProperty auto bindable property.</summary>
    /// <seealso cref="IsValidProperty"/>
    [ExcludeFromCodeCoverage]
    private static void __IsValidChanging(BindableObject bindable, object oldValue, object newValue)
    {
        // Runs before the new value is stored and likewise only casts.
        _ = (PhoneNumberValidationBehavior)bindable;
    }

    /// <summary>Identifies the IsSmsAvailable auto bindable property.</summary>
    public static readonly Microsoft.Maui.Controls.BindableProperty IsSmsAvailableProperty =
        Microsoft.Maui.Controls.BindableProperty.Create(
            propertyName: "IsSmsAvailable", 
            returnType: typeof(bool), 
            declaringType: typeof(PhoneNumberValidationBehavior), 
            defaultValue: false, 
            propertyChanged: __IsSmsAvailableChanged,
            propertyChanging: __IsSmsAvailableChanging);

    /// <summary>Backing bindable property IsSmsAvailableProperty.</summary>
    /// <seealso cref="IsSmsAvailableProperty"/>
    [ExcludeFromCodeCoverage]
    public bool IsSmsAvailable
    {
        get
        {
            // Returns the default false until the text handler or a binding sets it.
            return (bool)GetValue(PhoneNumberValidationBehavior.IsSmsAvailableProperty);
        }

        set
        {
            // Written by the text handler together with IsValid on each text change.
            SetValue(PhoneNumberValidationBehavior.IsSmsAvailableProperty, value);
        }
    }

    /// <summary>Backing method for IsSmsAvailableProperty auto bindable property.</summary>
    /// <seealso cref="IsSmsAvailableProperty"/>
    [ExcludeFromCodeCoverage]
    private static void __IsSmsAvailableChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Checks only the bindable's type and makes no further use of the new value.
        _ = (PhoneNumberValidationBehavior)bindable;
    }

    /// <summary>Backing method for IsSmsAvailableProperty auto bindable property.</summary>
    /// <seealso cref="IsSmsAvailableProperty"/>
    [ExcludeFromCodeCoverage]
    private static void __IsSmsAvailableChanging(BindableObject bindable, object oldValue, object newValue)
    {
        // Invoked before the stored value changes; it too only casts.
        _ = (PhoneNumberValidationBehavior)bindable;
    }
}
