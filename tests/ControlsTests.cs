/*
 * Checks that PhoneNumberValidationBehavior re-judges validity and SMS availability each time its
 * entry's text changes.
 */
using Bririvo.Common.Mobile.Controls.Behaviors;

namespace Bririvo.Mobile.GALDEVAN.Tests;

public class ControlsTests
{
	[Theory]
	[InlineData("+7 912 345-67-89", true, true)]
	[InlineData("8 (912) 3456789", true, true)]
	[InlineData("8 (495) 123-45-67", true, false)]
	[InlineData("912 345", false, false)]
	[InlineData("", false, false)]
	public void PhoneNumberValidation_FollowsTheEntryText(string text, bool isValid, bool isSmsAvailable)
	{
		var validator = new PhoneNumberValidationBehavior();
		var entry = new Entry { Text = "+7 900 000-00-00" };
		entry.Behaviors.Add(validator);

		// The text changes twice after attaching, so the case's text always arrives as a change,
		// the empty one included.
		entry.Text = "+7 900 000-00-01";
		entry.Text = text;

		Assert.Equal((isValid, isSmsAvailable), (validator.IsValid, validator.IsSmsAvailable));
	}
}
