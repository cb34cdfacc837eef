/*
 * Checks generated bindable properties of the common controls through the MAUI property system. A
 * value set with SetValue, or a command bound with SetBinding, must reach the control's change
 * handling, and the controls' commands must change their state.
 */
using System.Windows.Input;
using Microsoft.Maui.Dispatching;
using Bririvo.Common.Mobile.Controls;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>The [AutoBindable] generator's output, as the common controls use it.</summary>
public class BindableGeneratorTests
{
	// Bindings ask for a dispatcher when a bound value changes; plain net10.0 has none.
	public BindableGeneratorTests() => DispatcherProvider.SetCurrent(new InlineDispatcher());

	[Theory]
	[InlineData(4, 4, true, true)]
	[InlineData(-2, 0, false, true)]
	[InlineData(10, 10, true, false)]
	public void StepperValueSetThroughItsProperty_RunsOnChanged(int value, int shown, bool minusEnabled, bool plusEnabled)
	{
		// Maximum is set before Value, so the value is clamped against 10. With that bound, -2
		// clamps to 0 and disables minus, and 10 sits at the top and disables plus.
		var stepper = new AppStepper();
		stepper.SetValue(AppStepper.MaximumProperty, 10);
		stepper.SetValue(AppStepper.ValueProperty, value);

		Assert.Equal((shown, minusEnabled, plusEnabled), (stepper.Value, stepper.MinusEnabled, stepper.PlusEnabled));
	}

	[Fact]
	public void StepperPlus_MovesByTheDefaultStep()
	{
		// The initializer assigns Maximum before Value, so 3 lies in range. The plus command then
		// adds the default step, taking 3 to 4.
		var stepper = new AppStepper { Maximum = 10, Value = 3 };

		stepper.PlusCommand.Execute(null);

		Assert.Equal(4, stepper.Value);
	}

	[Fact]
	public void ImageViewer_HandsItsResetCommandToABindingWithoutMode()
	{
		var source = new ResetHolder();
		var viewer = new AppImageViewer { Content = new Label { Scale = 3, TranslationX = 5 }, BindingContext = source };

		// The binding has no mode, yet Reset on the source must end up holding the viewer's
		// command. Until then Reset is null, so the value has to flow from the viewer to the
		// source.
		viewer.SetBinding(AppImageViewer.ResetCommandProperty, nameof(ResetHolder.Reset));
		source.Reset!.Execute(null);

		// Reset must bring the content back from the scale of 3 and the shift of 5 set above.
		Assert.Equal((1d, 0d), (viewer.Content.Scale, viewer.Content.TranslationX));
	}

	/// <summary>
	/// Runs every dispatched action at once on the calling thread, delayed ones included, and acts
	/// as its own provider. Creating a timer throws NotSupportedException, so any path that needs a
	/// timer fails here.
	/// </summary>
	private sealed class InlineDispatcher : IDispatcherProvider, IDispatcher
	{
		public IDispatcher GetForCurrentThread() => this;
		public bool IsDispatchRequired => false;
		public bool Dispatch(Action action) { action(); return true; }
		public bool DispatchDelayed(TimeSpan delay, Action action) { action(); return true; }
		public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
	}

	private sealed class ResetHolder
	{
		public ICommand? Reset { get; set; }
	}
}
