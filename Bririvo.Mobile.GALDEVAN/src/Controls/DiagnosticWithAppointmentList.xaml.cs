/*
 * A collection view control that loads its layout from paired XAML and adds one bindable string
 * property, NoSchedulesText.
 */
using Microsoft.Maui.Controls;
using Bririvo.Common.Mobile.Controls;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class DiagnosticWithAppointmentList : AppCollectionView {
	public DiagnosticWithAppointmentList()
	{
		InitializeComponent();
	}

	public string NoSchedulesText
	{
		get => (string)GetValue(NoSchedulesTextProperty);
		set => SetValue(NoSchedulesTextProperty, value);
	}

	/// <summary>
	/// Backing store for NoSchedulesText; it defaults to null, and bound values flow one way, from
	/// the binding source into this control.
	/// </summary>
	public static readonly BindableProperty NoSchedulesTextProperty = BindableProperty.Create(propertyName: "NoSchedulesText", returnType: typeof(string), declaringType: typeof(DiagnosticWithAppointmentList), defaultValue: default(string), defaultBindingMode: BindingMode.OneWay);
}
