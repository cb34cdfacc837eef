/*
 * Checks that the lab template selector picks the long template only when a parameter value is
 * longer than thirty characters: 30 characters gives short, 31 gives long.
 */
using Bririvo.Mobile.GALDEVAN.Pages;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Tests;

/// <summary>Rules the patient's result screens hold.</summary>
public class PatientScreensTests
{
	[Theory]
	[InlineData(30, false)]
	[InlineData(31, true)]
	public void LabParameterValueTakesTheLongLayoutPastThirtyCharacters(int length, bool isLong)
	{
		// Bare DataTemplates are enough, since only which one comes back is compared.
		var selector = new PatientDataCategoryDetailsPageLaboratoryTemplateSelector { ShortTemplate = new DataTemplate(), LongTemplate = new DataTemplate() };

		var template = selector.SelectTemplate(new PatientLabStudyParameter { Value = new string('1', length) }, new Label());

		Assert.Same(isLong ? selector.LongTemplate : selector.ShortTemplate, template);
	}
}
