using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;


/// <summary>
/// Детальная страница категории "Данные о пациенте"
/// </summary>
public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
    /// <summary>
    /// Создаёт содержимое шаблона со списком групп лабораторных исследований
    /// </summary>
    private View CreateLaboratoryGroupsContent()
    {
        var rootLayout = new VerticalStackLayout();
        // Takes the context from the templated parent, so the LaboratoryGroups path below resolves
        // against the host's data.
        rootLayout.SetBinding(BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));
        rootLayout.Spacing = GetSpacingResource("Spacing_M");

        var laboratoryGroupsLayout = new VerticalStackLayout();
        laboratoryGroupsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("LaboratoryGroups"));
        laboratoryGroupsLayout.Spacing = GetSpacingResource("Spacing_M");
        BindableLayout.SetItemTemplate(laboratoryGroupsLayout, new DataTemplate(CreateLaboratoryGroupContent));

        rootLayout.Children.Add(laboratoryGroupsLayout);
        return rootLayout;
    }

    /// <summary>
    /// Возвращает значение отступа из ресурсов страницы или приложения
    /// </summary>
    private double GetSpacingResource(string key)
    {
        // A page resource overrides an application one with the same key.
        if (Resources.TryGetValue(key, out var value))
            return (double)value;

        // Throws if neither dictionary has the key; the unboxing cast also throws unless the
        // stored value is a double.
        return (double)Application.Current!.Resources[key];
    }
}
