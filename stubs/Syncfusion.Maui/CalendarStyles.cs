// Stands in for the style types of Syncfusion.Maui.Calendar that the app's styles set (CalendarTextStyle,
// CalendarHeaderView, CalendarMonthView, CalendarMonthHeaderView): the look of the calendar's text and parts.
namespace Syncfusion.Maui.Calendar;

/// <summary>
/// Carries only FontSize, FontFamily and TextColor; Syncfusion's CalendarTextStyle also has
/// FontAttributes.
/// </summary>
public class CalendarTextStyle : Element
{
    public static readonly BindableProperty FontSizeProperty =
        BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CalendarTextStyle), 14d);

    public static readonly BindableProperty FontFamilyProperty =
        BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(CalendarTextStyle));

    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CalendarTextStyle));

    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public string FontFamily
    {
        get => (string)GetValue(FontFamilyProperty);
        set => SetValue(FontFamilyProperty, value);
    }

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }
}

public class CalendarHeaderView : Element
{
    public static readonly BindableProperty TextStyleProperty =
        BindableProperty.Create(nameof(TextStyle), typeof(CalendarTextStyle), typeof(CalendarHeaderView));

    public CalendarTextStyle TextStyle
    {
        get => (CalendarTextStyle)GetValue(TextStyleProperty);
        set => SetValue(TextStyleProperty, value);
    }
}

public class CalendarMonthHeaderView : Element
{
    public static readonly BindableProperty TextFormatProperty =
        BindableProperty.Create(nameof(TextFormat), typeof(string), typeof(CalendarMonthHeaderView), "ddd");

    public static readonly BindableProperty TextStyleProperty =
        BindableProperty.Create(nameof(TextStyle), typeof(CalendarTextStyle), typeof(CalendarMonthHeaderView));

    public string TextFormat
    {
        get => (string)GetValue(TextFormatProperty);
        set => SetValue(TextFormatProperty, value);
    }

    public CalendarTextStyle TextStyle
    {
        get => (CalendarTextStyle)GetValue(TextStyleProperty);
        set => SetValue(TextStyleProperty, value);
    }
}

public class CalendarMonthView : Element
{
    public static readonly BindableProperty FirstDayOfWeekProperty =
        BindableProperty.Create(nameof(FirstDayOfWeek), typeof(DayOfWeek), typeof(CalendarMonthView), DayOfWeek.Sunday);

    public static readonly BindableProperty TextStyleProperty =
        BindableProperty.Create(nameof(TextStyle), typeof(CalendarTextStyle), typeof(CalendarMonthView));

    public static readonly BindableProperty TodayTextStyleProperty =
        BindableProperty.Create(nameof(TodayTextStyle), typeof(CalendarTextStyle), typeof(CalendarMonthView));

    public static readonly BindableProperty TrailingLeadingDatesTextStyleProperty =
        BindableProperty.Create(nameof(TrailingLeadingDatesTextStyle), typeof(CalendarTextStyle), typeof(CalendarMonthView));

    public static readonly BindableProperty SelectionTextStyleProperty =
        BindableProperty.Create(nameof(SelectionTextStyle), typeof(CalendarTextStyle), typeof(CalendarMonthView));

    public static readonly BindableProperty DisabledDatesTextStyleProperty =
        BindableProperty.Create(nameof(DisabledDatesTextStyle), typeof(CalendarTextStyle), typeof(CalendarMonthView));

    public DayOfWeek FirstDayOfWeek
    {
        get => (DayOfWeek)GetValue(FirstDayOfWeekProperty);
        set => SetValue(FirstDayOfWeekProperty, value);
    }

    public CalendarTextStyle TextStyle
    {
        get => (CalendarTextStyle)GetValue(TextStyleProperty);
        set => SetValue(TextStyleProperty, value);
    }

    public CalendarTextStyle TodayTextStyle
    {
        get => (CalendarTextStyle)GetValue(TodayTextStyleProperty);
        set => SetValue(TodayTextStyleProperty, value);
    }

    public CalendarTextStyle TrailingLeadingDatesTextStyle
    {
        get => (CalendarTextStyle)GetValue(TrailingLeadingDatesTextStyleProperty);
        set => SetValue(TrailingLeadingDatesTextStyleProperty, value);
    }

    public CalendarTextStyle SelectionTextStyle
    {
        get => (CalendarTextStyle)GetValue(SelectionTextStyleProperty);
        set => SetValue(SelectionTextStyleProperty, value);
    }

    public CalendarTextStyle DisabledDatesTextStyle
    {
        get => (CalendarTextStyle)GetValue(DisabledDatesTextStyleProperty);
        set => SetValue(DisabledDatesTextStyleProperty, value);
    }
}
