/*
 * A collection view control that loads its XAML layout and adds one bindable string property,
 * NoSchedulesText, which XAML or bindings can set.
 */
namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class EmployeeWithAppointmentList : AppCollectionView
{
    public EmployeeWithAppointmentList()
    {
        InitializeComponent();
    }

    public string NoSchedulesText
    {
        get { return (string)GetValue(NoSchedulesTextProperty); }
        set { SetValue(NoSchedulesTextProperty, value); }
    }
    /// <summary>
    /// Defaults to null and binds two-way by default, so changes made on the control are written
    /// back to the bound source.
    /// </summary>
    public static readonly BindableProperty NoSchedulesTextProperty = BindableProperty.Create("NoSchedulesText", typeof(string), typeof(EmployeeWithAppointmentList), null, BindingMode.TwoWay);
}
