/*
 * Builds, in code, the views behind each data template of the category details page. Each nested
 * loader subclass returns a fresh view tree from LoadDataTemplate, or hands the work to a page
 * method that builds it. The shared base class supplies lookups of the page's static resources
 * through root, helpers that wrap a named control template, and a muted formatted label. Views
 * meant to be the root of a control template bind their BindingContext to the templated parent, so
 * paths such as "Data.Parameters" resolve against the object the hosting view shows.
 */
using Microsoft.Maui.Controls.Internals;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// The template loaders that InitializeComponent (.Templates) registers: each builds the content of one
/// template of the page, from the page's template helpers or from the markup of the page's XAML
/// files (PatientDataCategoryDetailsPage.xaml: histology, .Templates.xaml: a lab parameter's value).
/// </summary>
public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
    private PatientDataCategoryDetailsPage page;

    /// <summary>
    /// Builds the laboratory group template against this page and returns the content it loads.
    /// </summary>
    private object CreateLaboratoryGroupContent() => new LaboratoryTemplates.LaboratoryGroupTemplate(this).LoadDataTemplate();

    /// <summary>
    /// Every resource lookup goes through root, so root has to be set before LoadDataTemplate is
    /// called; otherwise the first Resource call fails on a null page.
    /// </summary>
    private abstract class TemplateLoader
    {
        internal NameScope? _scope0, _scope1, _scope2, _scope3, _scope4, _scope5, _scope6, _scope7, _scope8, _scope9,
            _scope10, _scope11, _scope12, _scope13, _scope14, _scope15, _scope16, _scope17, _scope18, _scope19,
            _scope20, _scope21, _scope22, _scope23, _scope24, _scope25, _scope26, _scope27, _scope28, _scope29,
            _scope30, _scope31, _scope32, _scope33, _scope34, _scope35, _scope36, _scope37, _scope38, _scope39,
            _scope40, _scope41, _scope42, _scope43, _scope44, _scope45, _scope46, _scope47, _scope48, _scope49,
            _scope50, _scope51, _scope52, _scope53, _scope54, _scope55, _scope56, _scope57, _scope58, _scope59,
            _scope60, _scope61, _scope62, _scope63, _scope64, _scope65, _scope66, _scope67, _scope68, _scope69,
            _scope70, _scope71, _scope72, _scope73, _scope74, _scope75, _scope76, _scope77, _scope78, _scope79,
            _scope80, _scope81, _scope82, _scope83, _scope84, _scope85, _scope86, _scope87, _scope88, _scope89,
            _scope90, _scope91, _scope92, _scope93, _scope94, _scope95, _scope96, _scope97, _scope98, _scope99,
            _scope100, _scope101, _scope102, _scope103, _scope104, _scope105, _scope106, _scope107, _scope108, _scope109,
            _scope110, _scope111, _scope112, _scope113, _scope114, _scope115, _scope116, _scope117, _scope118, _scope119;

        internal PatientDataCategoryDetailsPage root = null!;

        internal object[]? parentValues;

        internal abstract object LoadDataTemplate();

        /// <summary>
        /// A plain cast of the found resource, so the stored type must match T exactly; for
        /// example, a "Spacing_S" that is not stored as a double throws InvalidCastException here.
        /// </summary>
        protected T Resource<T>(string key) => (T)root.FindStaticResource(key);

        /// <summary>A view showing the page's control template of that key over the same binding context.</summary>
        protected ContentView Templated(string key) => new() { ControlTemplate = Resource<ControlTemplate>(key) };

        /// <summary>The root of a control template takes the binding context of the view it is applied to.</summary>
        protected static T FromTemplatedParent<T>(T view) where T : BindableObject
        {
            // Without this binding, the template's inner bindings would resolve against the
            // template's own empty context and show nothing.
            view.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));
            return view;
        }

        protected Label MutedLabel(string path, string format, double fontSize)
        {
            var label = new Label { FontSize = fontSize, TextColor = Resource<Color>("Muted") };
            // The binding's stringFormat puts the bound value into the format; for example, path
            // "Data.Fragments" with format "…: {0}" and a value of 3 shows the prefix followed by
            // 3.
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
            return label;
        }
    }

    /// <summary>A lab parameter with a short value: the name and the value side by side.</summary>
    private sealed class LaboratoryShortValueTemplateLoader : TemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            var grid = new Grid { ColumnSpacing = Resource<double>("Spacing_S") };
            // The star column gives the name all the width the value does not need, and the auto
            // column sizes the value to its content, so a short value stays at the right edge.
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            grid.Add(Templated("LaboratoryParameterNameControlTemplate"), 0);
            grid.Add(Templated("LaboratoryParameterValueControlTemplate"), 1);
            return grid;
        }
    }

    /// <summary>A lab parameter with a long value: the value under the name.</summary>
    private sealed class LaboratoryLongValueTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// Stacking the name above the value gives a long value the full row width instead of only
        /// an auto-sized column.
        /// </summary>
        internal override object LoadDataTemplate() => new VerticalStackLayout
        {
            Spacing = Resource<double>("Spacing_XS"),
            Children = { Templated("LaboratoryParameterNameControlTemplate"), Templated("LaboratoryParameterValueControlTemplate") }
        };
    }

    /// <summary>The parameters of the shown result, each a muted name over its value.</summary>
    private sealed class ParameterListTemplateLoader : TemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            var layout = FromTemplatedParent(new VerticalStackLayout { Spacing = Resource<double>("Spacing_S") });
            // The items are resolved against the templated parent's context that was set just
            // above. The factory below runs once per parameter, so each row gets its own labels
            // bound to that parameter's Name and Value.
            layout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Data.Parameters"));
            BindableLayout.SetItemTemplate(layout, new DataTemplate(() =>
            {
                var value = new Label();
                value.SetBinding(Label.TextProperty, new Binding("Value"));
                return new VerticalStackLayout { Children = { MutedLabel("Name", "{0}", Resource<double>("Font_S")), value } };
            }));
            return layout;
        }
    }

    private sealed class DefaultTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// Creates the content of the page's device template; this produces a new view each time
        /// the loader is used.
        /// </summary>
        internal override object LoadDataTemplate() => root.CreateDeviceTemplate().CreateContent();
    }

    /// <summary>A histology study: the pending notice, the dates and fragments, then the parameters.</summary>
    private sealed class HistologyTemplateLoader : TemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            // The alert's message comes from PendingMessage. Apart from that message binding,
            // nothing here controls whether the alert is visible.
            var pending = new Alert { BackgroundColor = Resource<Color>("Muted"), IconGlyph = Resource<string>("ClockIconGlyph"), Margin = new Thickness(0) };
            pending.SetBinding(Alert.MessageProperty, new Binding("PendingMessage"));

            var fontSize = Resource<double>("Font_S");
            var endDate = MutedLabel("Data.EndDate", "Окончание исследования: {0:d}", fontSize);
            // Only the end date is hidden when it is null; the take date and fragment labels are
            // always shown.
            endDate.SetBinding(VisualElement.IsVisibleProperty, new Binding("Data.EndDate", converter: Resource<IValueConverter>("IsNotNullConverter")));

            return FromTemplatedParent(new VerticalStackLayout
            {
                Spacing = Resource<double>("Spacing_M"),
                Children =
                {
                    pending,
                    new VerticalStackLayout
                    {
                        Children =
                        {
                            MutedLabel("Data.TakeDate", "Забор материала: {0:d}", fontSize),
                            endDate,
                            MutedLabel("Data.Fragments", "Количество фрагментов: {0}", fontSize)
                        }
                    },
                    Templated("ParameterListControlTemplate")
                }
            });
        }
    }

    private sealed class LaboratoryTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// The laboratory groups are built by the page itself.
        /// </summary>
        internal override object LoadDataTemplate() => root.CreateLaboratoryGroupsContent();
    }

    private sealed class LaboratoryParameterNameTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// The parameter name view is built by the page's category item view method.
        /// </summary>
        internal override object LoadDataTemplate() => root.CreateCategoryItemView();
    }

    /// <summary>A lab parameter's value, red with an arrow when out of the norm, and its unit.</summary>
    private sealed class LaboratoryParameterValueTemplateLoader : TemplateLoader
    {
        internal override object LoadDataTemplate()
        {
            // The arrow shows only for a deviation. Its glyph is set by two visual states: up
            // while PathologyIndexIsHigh is true, down while PathologyIndexIsLow is true.
            var arrow = new Label { Style = Resource<Style>("IconLabel"), TextColor = Resource<Color>("Danger"), VerticalOptions = LayoutOptions.Center };
            arrow.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeviation"));
            AddState(arrow, "PathologyIndexGroup", ("High", "PathologyIndexIsHigh", Label.TextProperty, Resource<string>("ChevronUpIconGlyph")),
                ("Low", "PathologyIndexIsLow", Label.TextProperty, Resource<string>("ChevronDownIconGlyph")));

            var value = new Label { FontFamily = Resource<string>("FontFamilyBold"), HorizontalTextAlignment = TextAlignment.End, VerticalOptions = LayoutOptions.Center };
            value.SetBinding(Label.TextProperty, new Binding("Value"));
            // The value turns Danger-coloured while IsDeviation is true; otherwise it keeps its
            // default colour.
            AddState(value, "DeviationGroup", ("Deviation", "IsDeviation", Label.TextColorProperty, Resource<Color>("Danger")));

            var unit = new Label { FontSize = Resource<double>("Font_S"), TextColor = Resource<Color>("Muted"), HorizontalTextAlignment = TextAlignment.End };
            unit.SetBinding(Label.TextProperty, new Binding("Unit"));
            // The unit line disappears when Unit is null.
            unit.SetBinding(VisualElement.IsVisibleProperty, new Binding("Unit", converter: Resource<IValueConverter>("IsNotNullConverter")));

            return FromTemplatedParent(new VerticalStackLayout
            {
                Children =
                {
                    new HorizontalStackLayout { HorizontalOptions = LayoutOptions.End, Spacing = Resource<double>("Spacing_XS"), Children = { arrow, value } },
                    unit
                }
            });
        }

        /// <summary>
        /// Builds one visual state group per call, with one state per tuple. Each state's
        /// StateTrigger is bound to the tuple's trigger path and holds one setter of the given
        /// property and value. The group is appended to any groups the label already has.
        /// </summary>
        private static void AddState(Label label, string groupName, params (string Name, string Trigger, BindableProperty Property, object Value)[] states)
        {
            var group = new VisualStateGroup { Name = groupName };
            foreach (var state in states)
            {
                var trigger = new StateTrigger();
                trigger.SetBinding(StateTrigger.IsActiveProperty, new Binding(state.Trigger));
                group.States.Add(new VisualState { Name = state.Name, StateTriggers = { trigger }, Setters = { new Setter { Property = state.Property, Value = state.Value } } });
            }
            VisualStateManager.GetVisualStateGroups(label).Add(group);
        }
    }
}
