using System.Globalization;
using Bririvo.Common.Extensions;
using Bririvo.Services.Patients.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Controls;

/// <summary>
/// The amount of a payment with its sign: "+" for money paid in, "-" for a service paid from the balance.
/// </summary>
public class PatientPaymentListAmountTextConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is long amount ? (amount > 0 ? "+" : amount < 0 ? "-" : "") + Math.Abs(amount).GetRoubleText() : null;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// The colour of a payment's amount: IncreaseColor for money paid in, DecreaseColor for money spent.
/// </summary>
public class PatientPaymentListAmountColorConverter : IValueConverter
{
    public Color? IncreaseColor { get; set; }

    public Color? DecreaseColor { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is long amount && amount != 0 ? (amount > 0 ? IncreaseColor : DecreaseColor) : null;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// The service's code, description and price show only for money spent on a service.
/// </summary>
public class PatientPaymentListServiceDataVisibleConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is long amount && amount < 0;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// The price of a payment's service, with the quantity when more than one was given: "2 x 1 500 ₽".
/// </summary>
public class PatientPaymentListPriceConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is PatientPayment { Price: not null } payment
            ? (payment.Quantity > 1 ? $"{payment.Quantity} x " : "") + payment.Price.Value.GetRoubleText()
            : null;

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
