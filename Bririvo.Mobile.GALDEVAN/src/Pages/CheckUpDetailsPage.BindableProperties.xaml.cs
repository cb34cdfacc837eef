/*
 * Holds the page's bindable state. Each private field marked AutoBindable is turned by the source
 * generator into a public bindable property with the same name minus the underscore. All of them
 * default to two-way binding, so values changed on the page are written back to the bound source
 * as well as received from it.
 */
using Maui.BindableProperty.Generator.Core;

using Microsoft.Maui.Controls;

using Bririvo.Common;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages;

public partial class CheckUpDetailsPage
  : AppDetailsPage
{
  #region Bindable properties

  /// <summary>
  /// DefaultValue is C# source text copied into the generated code, which is why the quotes are
  /// escaped: the property starts as the string Default rather than null.
  /// </summary>
  [AutoBindable(DefaultValue = "\"Default\"", DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _currentState;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly PatientContract _patientContract;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly DateTime _selectedDate;

  /// <summary>
  /// Adding or removing items is reported by the collection itself; this property only reports
  /// replacement of the whole collection.
  /// </summary>
  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly ObservableRangeCollection<CheckUpDetailsPageModelEmployeeItem> _selectedDateEmployees;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly CheckUpDetailsPageModelScheduleItem _selectedSchedule;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _lastNameText;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _firstNameText;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _middleNameText;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _phoneText;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _warningMessage;

  [AutoBindable(DefaultBindingMode = nameof(BindingMode.TwoWay))]
  private readonly string _resultMessage;

  #endregion Bindable properties
} // partial class CheckUpDetailsPage
