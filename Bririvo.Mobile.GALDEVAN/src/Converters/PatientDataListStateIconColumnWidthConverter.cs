using System.Globalization;
using Bririvo.Mobile.GALDEVAN.Controls;

namespace Bririvo.Mobile.GALDEVAN.Converters;

/// <summary>
/// The width of a patient data row's state icon column: none for a row with no state.
/// </summary>
public class PatientDataListStateIconColumnWidthConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is PatientDataListItemState state && state != PatientDataListItemState.Default ? GridLength.Auto : new GridLength(0);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
