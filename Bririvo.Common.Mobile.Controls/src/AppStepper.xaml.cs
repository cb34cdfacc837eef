/*
 * An integer stepper control whose generated bindable properties hold the value, bounds, step and
 * styles. The Minus and Plus commands move Value by Step, and any change to Value, Minimum or
 * Maximum runs ValueChanged, which raises Value to Minimum and refreshes both enabled flags.
 */
using CommunityToolkit.Mvvm.Input;
using Maui.BindableProperty.Generator.Core;
using Microsoft.Maui.Controls;

namespace Bririvo.Common.Mobile.Controls
{
    public partial class AppStepper : ContentView
    {
        [AutoBindable]
        private Style _minusButtonStyle;

        [AutoBindable]
        private Style _plusButtonStyle;

        [AutoBindable]
        private Style _labelStyle;

        [AutoBindable(OnChanged = nameof(ValueChanged))]
        private int _value;

        [AutoBindable(OnChanged = nameof(ValueChanged))]
        private int _minimum;

        [AutoBindable(OnChanged = nameof(ValueChanged))]
        private int _maximum;

        [AutoBindable]
        private bool _minusEnabled;

        [AutoBindable]
        private bool _plusEnabled;

        [AutoBindable(DefaultValue = "1")]
        private int _step;

        public AppStepper()
        {
            InitializeComponent();
        }

        [RelayCommand]
        public void Minus()
        {
            // Stops at Minimum instead of overshooting: Value 3, Step 2, Minimum 2 gives Max(1, 2)
            // = 2.
            Value = System.Math.Max(Value - Step, Minimum);
        }

        [RelayCommand]
        public void Plus()
        {
            Value = System.Math.Min(Value + Step, Maximum);
        }

        private void ValueChanged()
        {
            // Assigning Value re-enters this method through the change callback, which then sets
            // the flags.
            if (Value < Minimum)
            {
                Value = Minimum;
            }

            // Each button is disabled once Value reaches or passes its bound.
            MinusEnabled = Value > Minimum;
            PlusEnabled = Value < Maximum;
        }
    }
}
