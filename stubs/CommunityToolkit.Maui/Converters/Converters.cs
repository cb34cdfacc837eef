// Stands in for the converters of CommunityToolkit.Maui.Converters (package CommunityToolkit.Maui) that
// Bririvo.Mobile.GALDEVAN uses. As with the package's option to keep converters quiet, a value of another type gives the
// converter's default answer.
using System.Collections;
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>Base of the one-way converters: converting back is not supported.</summary>
public abstract class OneWayConverter : IValueConverter
{
    public abstract object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}

public class BoolToObjectConverter : IValueConverter
{
    public object? TrueObject { get; set; }

    public object? FalseObject { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is true ? TrueObject : FalseObject;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => Equals(value, TrueObject);
}

public class InvertedBoolConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is false;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is false;
}

public class IntToBoolConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is int i && i != 0;
}

public class IsEqualConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => Equals(value, parameter);
}

public class IsNotEqualConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => !Equals(value, parameter);
}

public class IsNotNullConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is not null;
}

public class IsListNullOrEmptyConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is not IEnumerable list || !list.GetEnumerator().MoveNext();
}

public class IsListNotNullOrEmptyConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is IEnumerable list && list.GetEnumerator().MoveNext();
}

public class IsStringNullOrWhiteSpaceConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => string.IsNullOrWhiteSpace(value as string);
}

public class IsStringNotNullOrWhiteSpaceConverter : OneWayConverter
{
    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => !string.IsNullOrWhiteSpace(value as string);
}

/// <summary>Joins the items of a list, each as text, with <see cref="Separator"/>.</summary>
public class ListToStringConverter : OneWayConverter
{
    public string Separator { get; set; } = string.Empty;

    public override object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is IEnumerable list ? string.Join(Separator, list.Cast<object?>().Where(i => i is not null)) : string.Empty;
}

/// <summary>
/// This stub keeps only None, All and Any; the toolkit's enum also has Exact, GreaterThan and
/// LessThan, which it compares against a Count property on the converter.
/// </summary>
public enum MultiBindingCondition
{
    None,
    All,
    Any
}

/// <summary>True when all, any or none of the bound values (all of them booleans) are true.</summary>
public class VariableMultiValueConverter : IMultiValueConverter
{
    public MultiBindingCondition ConditionType { get; set; }

    public object Convert(object[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        if (values is null || values.Length == 0 || values.Any(v => v is not bool))
            return false;
        var count = values.Count(v => v is true);
        return ConditionType switch
        {
            MultiBindingCondition.All => count == values.Length,
            MultiBindingCondition.Any => count > 0,
            _ => count == 0
        };
    }

    /// <summary>
    /// Converting back always throws in this stub; the toolkit's converter gives back an array of
    /// booleans for the All and None conditions.
    /// </summary>
    public object[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
        => throw new NotSupportedException();
}
