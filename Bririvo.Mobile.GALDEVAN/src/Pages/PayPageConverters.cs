using System.Collections;
using System.Globalization;

namespace Bririvo.Mobile.GALDEVAN.Pages;

/// <summary>
/// An order's description as one text: its lines trimmed, empty lines dropped.
/// </summary>
public class PayPageDescriptionConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is string text
            ? string.Join("\n", text.Split('\n').Select(o => o.Trim()).Where(o => o.Length > 0))
            : null;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// A service's "quantity * price" line shows only for more than one.
/// </summary>
public class PayPageQuantityVisibleConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is int quantity && quantity > 1;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// The groups' message shows once, above the first group, when the orders fall into several groups.
/// Values: the page's groups, then the group.
/// </summary>
public class PayPageGroupHeaderVisibleConverter : IMultiValueConverter
{
    public object Convert(object?[] values, Type targetType, object? parameter, CultureInfo culture)
        => values.Length == 2 && values[0] is IList groups && groups.Count > 1 && ReferenceEquals(groups[0], values[1]);

    public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// A group can be paid only when some of its orders are selected.
/// </summary>
public class PayPageGroupButtonVisibleConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is long amount && amount > 0;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
