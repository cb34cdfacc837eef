/*
 * Code-behind for a XAML content view holding a list item. It exposes two bindable properties, an
 * arbitrary data object and a Brush, both defaulting to null.
 */
using Microsoft.Maui.Controls;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class ListItemContainer : ContentView
{
	public ListItemContainer()
	{
		InitializeComponent();
	}

	/// <summary>
	/// With OneTime as the default binding mode, a binding on this property reads its source once,
	/// and later source changes are not pushed.
	/// </summary>
	public static readonly BindableProperty DataItemProperty = BindableProperty.Create(
		nameof (DataItem),
		typeof(object),
		typeof(ListItemContainer),
		null,
		BindingMode.OneTime);
	public object DataItem
	{
		get => GetValue(DataItemProperty);
		set => SetValue(DataItemProperty, value);
	}
	
	public static readonly BindableProperty ContainerColorProperty = BindableProperty.Create(
		nameof (ContainerColor),
		typeof(Brush),
		typeof(ListItemContainer),
		null,
		BindingMode.OneTime);
	public Brush ContainerColor
	{
		get => (Brush)GetValue(ContainerColorProperty);
		set => SetValue(ContainerColorProperty, value);
	}
}
