/*
 * Declares the bindable properties of an image control whose layout comes from the matching XAML.
 * Source flows one way from its binding, while four numeric sizes (image width, image height,
 * curve radius and logo height) are two-way. The constructor builds the XAML tree first and then
 * replaces two of the zero defaults. Each property reads and writes only through the bindable
 * property store.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Shapes;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class MainImage
{
	#region Constructors

	public MainImage()
	{
		// Runs before the assignments below so the XAML elements exist when the values are set; a
		// binding applied after construction replaces these values.
		InitializeComponent();

		// Initialization of default values.
		CurveRadius = 50;
		LogoHeight = 70;
	}
	
	#endregion

	#region Send-bound properties

	/// <summary>
	/// OneWay by default, so the control reads Source from its binding but never pushes a value
	/// back; an unset Source stays null.
	/// </summary>
	public static readonly BindableProperty SourceProperty = BindableProperty.Create(
		nameof(Source), typeof(ImageSource), typeof(MainImage), defaultValue: default(ImageSource), defaultBindingMode: BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) => 
		{  
			// Both the changed and changing callbacks only cast the sender to MainImage and keep
			// no state.
			var _ = (MainImage)bindable;
		}, propertyChanging: (bindable, oldValue, newValue) =>
		{  
			var _ = (MainImage)bindable;	
		});

	/// <inheritdoc cref="SourceProperty"/>
	[ExcludeFromCodeCoverage]
	public ImageSource Source
	{
		get => (ImageSource)GetValue(SourceProperty);
		set => SetValue(SourceProperty, value);
	}

	#endregion

	#region Send-bound private fields

	private ImageSource _source;

	#endregion

	#region Recieve-bound private fields

	private double _imageWidth;
	private double _imageHeight;
	private double _curveRadius;
	private double _logoHeight;

	#endregion

	#region Recieve-bound properties

	/// <summary>
	/// TwoWay by default, so a value assigned by the control or its XAML flows back to the bound
	/// source property.
	/// </summary>
	public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(
		nameof(ImageWidth), typeof(double), typeof(MainImage), defaultValue: 0.0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => 
		{  
			var _ = (MainImage)bindable;
		}, propertyChanging: (bindable, oldValue, newValue) =>
		{  
			var _ = (MainImage)bindable;	
		});

	/// <inheritdoc cref="ImageWidthProperty"/>
	[ExcludeFromCodeCoverage]
	public double ImageWidth
	{
		// Unboxing to double works because the default is registered as 0.0; an int default such
		// as 0 would make this cast throw.
		get => (double)GetValue(ImageWidthProperty);
		set => SetValue(ImageWidthProperty, value);
	}

	public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(
		nameof(ImageHeight), typeof(double), typeof(MainImage), defaultValue: 0.0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => 
		{  
			var _ = (MainImage)bindable;
		}, propertyChanging: (bindable, oldValue, newValue) =>
		{  
			var _ = (MainImage)bindable;	
		});

	/// <inheritdoc cref="ImageHeightProperty"/>
	[ExcludeFromCodeCoverage]
	public double ImageHeight
	{
		get => (double)GetValue(ImageHeightProperty);
		set => SetValue(ImageHeightProperty, value);
	}

	public static readonly BindableProperty CurveRadiusProperty = BindableProperty.Create(
		nameof(CurveRadius), typeof(double), typeof(MainImage), defaultValue: 0.0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => 
		{  
			var _ = (MainImage)bindable;
		}, propertyChanging: (bindable, oldValue, newValue) =>
		{  
			var _ = (MainImage)bindable;	
		});
		
	/// <inheritdoc cref="CurveRadiusProperty"/>
	[ExcludeFromCodeCoverage]
	public double CurveRadius
	{
		get => (double)GetValue(CurveRadiusProperty);
		set => SetValue(CurveRadiusProperty, value);
	}
	
	
	/// <summary>
	/// Registered like the other sizes; for every new instance the constructor replaces its 0.0
	/// default with 70.
	/// </summary>
	public static readonly BindableProperty LogoHeightProperty = BindableProperty.Create(
		nameof(LogoHeight), typeof(double), typeof(MainImage), defaultValue: 0.0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => 
		{  
			var _ = (MainImage)bindable;
		}, propertyChanging: (bindable, oldValue, newValue) =>
		{  
			var _ = (MainImage)bindable;	
		});
	
	/// <inheritdoc cref="LogoHeightProperty"/>
	[ExcludeFromCodeCoverage]
	public double LogoHeight
	{
		get => (double)GetValue(LogoHeightProperty);
		set => SetValue(LogoHeightProperty, value);
	}
	
	#endregion
}
