/*
 * Calls the common converters directly with the Russian culture and checks their text: ages in
 * whole years, file sizes in 1024-based units, phones in a +7 layout, and dates worded relative to
 * today or as day and month.
 */
using System.Globalization;
using Bririvo.Common.Mobile.Converters;

namespace Bririvo.Mobile.GALDEVAN.Tests;

public class ConvertersTests
{
	private static readonly CultureInfo Ru = new("ru-RU");

	/// <summary>
	/// On the day before the birthday the earlier year still counts (33); on the day itself it
	/// becomes 34. The year word follows Russian plural forms.
	/// </summary>
	[Theory]
	[InlineData("1990-06-15", "2024-06-14", "33 года")]
	[InlineData("1990-06-15", "2024-06-15", "34 года")]
	[InlineData("2023-02-01", "2024-06-01", "1 год")]
	[InlineData("1979-01-01", "2025-01-01", "46 лет")]
	public void AgeText_CountsFullYearsToTheGivenDate(string birth, string relative, string expected)
		=> Assert.Equal(expected, new AgeTextConverter().Convert(DateTime.Parse(birth), typeof(string), DateTime.Parse(relative), Ru));

	/// <summary>
	/// Units step by 1024, and the culture gives a comma decimal: 1536 / 1024 = 1.5, shown as 1,5.
	/// A null length gives null.
	/// </summary>
	[Theory]
	[InlineData(512L, "512 Б")]
	[InlineData(1536L, "1,5 КБ")]
	[InlineData(5L * 1024 * 1024, "5 МБ")]
	[InlineData(null, null)]
	public void FileSize_TakesTheLargestFittingUnit(long? length, string? expected)
		=> Assert.Equal(expected, new FileSizeConverter().Convert(length, typeof(string), null, Ru));

	[Theory]
	[InlineData("8 (912) 345-67-89", "+7 (912) 345-67-89")]
	[InlineData("9123456789", "+7 (912) 345-67-89")]
	[InlineData("12-34", "12-34")]
	[InlineData(null, null)]
	public void Phone_ShowsValidNumbersReadableAndOthersAsEntered(string? phone, string? expected)
		=> Assert.Equal(expected, new PhoneConverter().Convert(phone, typeof(string), null, Ru));

	/// <summary>
	/// Each date is today at 10:00 plus the offset, so the wording depends only on the day count.
	/// With PrettyDays at 365, a 30-day offset is still worded relatively.
	/// </summary>
	[Theory]
	[InlineData(-1, true, 5, "вчера в 10:00")]
	[InlineData(1, false, 5, "завтра")]
	[InlineData(-7, false, 5, "неделю назад")]
	[InlineData(4, false, 5, "через 4 дня")]
	[InlineData(30, false, 365, "через 30 дней")]
	public void PrettyDate_WordsDaysNearToday(int days, bool showTime, int prettyDays, string expected)
	{
		var converter = new PrettyDateConverter { ShowTime = showTime, PrettyDays = prettyDays };
		Assert.Equal(expected, converter.Convert(DateTime.Now.Date.AddDays(days).AddHours(10), typeof(string), null, Ru));
	}

	[Theory]
	[InlineData(false, "8 марта")]
	[InlineData(true, "8 марта в 14:30")]
	public void PrettyDate_GivesDayAndMonthFromPrettyDaysOn(bool showTime, string expected)
	{
		// The current culture is set as well as passed, so the month name does not depend on the
		// machine running the test.
		CultureInfo.CurrentCulture = Ru;
		var converter = new PrettyDateConverter { ShowTime = showTime };
		Assert.Equal(expected, converter.Convert(new DateTime(2100, 3, 8, 14, 30, 0), typeof(string), null, Ru));
	}
}
