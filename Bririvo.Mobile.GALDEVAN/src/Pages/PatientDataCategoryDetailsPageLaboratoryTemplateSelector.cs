/*
 * Picks ShortTemplate for lab parameters whose value has at most 30 characters and LongTemplate
 * otherwise, so a 31-character value gets LongTemplate.
 */
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public class PatientDataCategoryDetailsPageLaboratoryTemplateSelector : DataTemplateSelector
{
    public DataTemplate? ShortTemplate { get; set; }
    public DataTemplate? LongTemplate { get; set; }

    protected override DataTemplate? OnSelectTemplate(object? item, BindableObject container)
    {
        // The cast is unchecked, so the item must be a PatientLabStudyParameter with a non-null
        // Value.
        var result = ((PatientLabStudyParameter) item!).Value.Length <= 30
            ? ShortTemplate
            : LongTemplate;

        return result;
    }
}
