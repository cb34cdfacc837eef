/*
 * Builds in code the view for one category item: a name label that takes the "Danger" colour while
 * the item's IsDeviation is true, and a smaller muted label reading "Норма: {0}" filled from
 * NormString, with its visibility taken from NormString through the IsNotNullConverter resource.
 */
using Microsoft.Maui.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class PatientDataCategoryDetailsPage : AppDetailsPage, IQueryAttributable
{
	private VerticalStackLayout CreateCategoryItemView()
	{
		var layout = new VerticalStackLayout();
		// The item bindings below ("Name", "IsDeviation", "NormString") resolve against the
		// templated parent's BindingContext.
		layout.SetBinding(BindingContextProperty, new Binding("BindingContext", source: RelativeBindingSource.TemplatedParent));

		var nameLabel = new Label();
		nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));

		var deviationTrigger = new StateTrigger();
		// While IsDeviation is true the Deviation state applies; when false the label keeps its
		// default colour.
		deviationTrigger.SetBinding(StateTrigger.IsActiveProperty, new Binding("IsDeviation"));

		var deviationState = new VisualState { Name = "Deviation" };
		deviationState.StateTriggers.Add(deviationTrigger);
		deviationState.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource("Danger") });

		var deviationGroup = new VisualStateGroup { Name = "DeviationGroup" };
		deviationGroup.States.Add(deviationState);
		VisualStateManager.GetVisualStateGroups(nameLabel).Add(deviationGroup);
		layout.Children.Add(nameLabel);

		var normLabel = new Label();
		normLabel.SetBinding(Label.TextProperty, new Binding("NormString", stringFormat: "Норма: {0}"));
		// The cast throws InvalidCastException unless the Font_S resource is a double.
		normLabel.SetValue(Label.FontSizeProperty, (double)FindResource("Font_S"));
		normLabel.SetValue(Label.TextColorProperty, FindResource("Muted"));
		normLabel.SetBinding(IsVisibleProperty, new Binding("NormString", converter: (IValueConverter)FindResource("IsNotNullConverter")));
		layout.Children.Add(normLabel);

		return layout;
	}
}
