/*
 * Builds in code the view for one laboratory group. It is a borderless content block holding a
 * centered title, shown only when the bound Title is not blank, above a stack of items. The
 * stack's items come from the bound group itself and are rendered by a template selector.
 */
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
    private sealed partial class LaboratoryTemplates
    {
        internal sealed partial class LaboratoryGroupTemplate(PatientDataCategoryDetailsPage page)
        {
            internal object LoadDataTemplate()
            {
                var content = new ContentBlock
                {
                    BorderMargin = new Thickness(0)
                };

                var layout = new VerticalStackLayout();

                var headers = new VerticalStackLayout();

                var titleLabel = new Label
                {
                    Style = (Style)FindResource("ListGroupTitleLabel"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 0, 0, 10)
                };

                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                titleLabel.SetBinding(
                    VisualElement.IsVisibleProperty,
                    new Binding("Title", converter: (IValueConverter)FindResource("IsStringNotNullOrWhiteSpaceConverter")));

                headers.Children.Add(titleLabel);

                // Binding to "." makes the current binding context the items source, so the group
                // object is expected to be enumerable.
                layout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("."));

                BindableLayout
                    .SetItemTemplateSelector(layout, (DataTemplateSelector)FindResource("PatientDataCategoryDetailsPageLaboratoryTemplateSelector"));

                // The unboxing cast requires the Spacing_M resource to be stored as a double.
                layout.Spacing = (double)FindResource("Spacing_M");

                headers.Children.Add(layout);

                content.Content = headers;

                return content;
            }

            private object FindResource(string key)
            {
                // Page-level resources take precedence over application-wide ones with the same
                // key.
                if (page.Resources.TryGetValue(key, out var value))
                    return value;

                return Application.Current.Resources[key];
            }
        }
    }
}
