// Stands in for Syncfusion.Maui.Calendar.SfCalendar: a month calendar with one selected date. A date outside
// MinimumDate..MaximumDate, a past date when EnablePastDates is off, or a date that SelectableDayPredicate
// refuses can't be selected: setting it leaves the selection as it was.
namespace Syncfusion.Maui.Calendar;

/// <summary>
/// Only Single is defined in this stub, unlike Syncfusion's CalendarSelectionMode, which also
/// offers Multiple and Range selection.
/// </summary>
public enum CalendarSelectionMode
{
    Single,
}

public class SfCalendar : View
{
    public static readonly BindableProperty SelectedDateProperty =
        BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(SfCalendar), null, BindingMode.TwoWay,
            coerceValue: (bindable, value) => ((SfCalendar)bindable).IsSelectable((DateTime?)value)
                ? value
                : bindable.GetValue(SelectedDateProperty));

    public static readonly BindableProperty MinimumDateProperty =
        BindableProperty.Create(nameof(MinimumDate), typeof(DateTime), typeof(SfCalendar), DateTime.MinValue);

    public static readonly BindableProperty MaximumDateProperty =
        BindableProperty.Create(nameof(MaximumDate), typeof(DateTime), typeof(SfCalendar), DateTime.MaxValue);

    public static readonly BindableProperty SelectionModeProperty =
        BindableProperty.Create(nameof(SelectionMode), typeof(CalendarSelectionMode), typeof(SfCalendar), CalendarSelectionMode.Single);

    public static readonly BindableProperty AllowViewNavigationProperty =
        BindableProperty.Create(nameof(AllowViewNavigation), typeof(bool), typeof(SfCalendar), true);

    public static readonly BindableProperty EnablePastDatesProperty =
        BindableProperty.Create(nameof(EnablePastDates), typeof(bool), typeof(SfCalendar), true);

    public static readonly BindableProperty TodayHighlightBrushProperty =
        BindableProperty.Create(nameof(TodayHighlightBrush), typeof(Brush), typeof(SfCalendar));

    public static readonly BindableProperty SelectionBackgroundProperty =
        BindableProperty.Create(nameof(SelectionBackground), typeof(Brush), typeof(SfCalendar));

    /// <summary>
    /// A change of this date raises no SelectionChanged event here, unlike Syncfusion's SfCalendar,
    /// which raises one; only the two-way binding on this property reports the new date.
    /// </summary>
    public DateTime? SelectedDate
    {
        get => (DateTime?)GetValue(SelectedDateProperty);
        set => SetValue(SelectedDateProperty, value);
    }

    public DateTime MinimumDate
    {
        get => (DateTime)GetValue(MinimumDateProperty);
        set => SetValue(MinimumDateProperty, value);
    }

    public DateTime MaximumDate
    {
        get => (DateTime)GetValue(MaximumDateProperty);
        set => SetValue(MaximumDateProperty, value);
    }

    public Func<DateTime, bool>? SelectableDayPredicate { get; set; }

    public CalendarSelectionMode SelectionMode
    {
        get => (CalendarSelectionMode)GetValue(SelectionModeProperty);
        set => SetValue(SelectionModeProperty, value);
    }

    public bool AllowViewNavigation
    {
        get => (bool)GetValue(AllowViewNavigationProperty);
        set => SetValue(AllowViewNavigationProperty, value);
    }

    public bool EnablePastDates
    {
        get => (bool)GetValue(EnablePastDatesProperty);
        set => SetValue(EnablePastDatesProperty, value);
    }

    public Brush TodayHighlightBrush
    {
        get => (Brush)GetValue(TodayHighlightBrushProperty);
        set => SetValue(TodayHighlightBrushProperty, value);
    }

    public Brush SelectionBackground
    {
        get => (Brush)GetValue(SelectionBackgroundProperty);
        set => SetValue(SelectionBackgroundProperty, value);
    }

    private bool IsSelectable(DateTime? date)
    {
        if (date == null)
            return true;
        var day = date.Value.Date;
        return day >= MinimumDate.Date && day <= MaximumDate.Date
            && (EnablePastDates || day >= DateTime.Today)
            && (SelectableDayPredicate?.Invoke(day) ?? true);
    }
}
