/*
 * A collection view control that exposes a bindable list of integer ids through a one-way property
 * with changing and changed callbacks.
 */
using System.Collections.Generic;

namespace Bririvo.Mobile.GALDEVAN.Controls;

public partial class EmployeeList : AppCollectionView
{
    private List<int> _idsWithSchedules;
    
    #region Dependency properties

    /// <summary>
    /// Defaults to null; the changing callback runs before a new value is stored and the changed
    /// callback after it.
    /// </summary>
    public static readonly BindableProperty IdsWithSchedulesProperty = BindableProperty.Create(
        nameof(IdsWithSchedules), typeof(List<int>), typeof(EmployeeList), null, BindingMode.OneWay, null,
        __IdsWithSchedulesChanged, __IdsWithSchedulesChanging);
    public List<int> IdsWithSchedules { get => (List<int>)GetValue(IdsWithSchedulesProperty); set => SetValue(IdsWithSchedulesProperty, value); }

    static void __IdsWithSchedulesChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (EmployeeList)bindable;
    }

    static void __IdsWithSchedulesChanging(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (EmployeeList)bindable;
    }

    #endregion

    /// <summary>
    /// InitializeComponent loads the XAML-defined part of this partial class.
    /// </summary>
    public EmployeeList()
    {
        InitializeComponent();
    }
}
