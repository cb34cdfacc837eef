/*
 * Unit tests for the shared helpers: Russian plural forms and text formatting, phone number
 * parsing, masking and JSON conversion, MethodResult message merging and deserialization, and
 * turning opening-hours text into a per-day Schedule. Each test builds its input directly and
 * compares it with fixed expected strings, so no state passes between test classes. Most tests
 * pass in a fixed reference date, but some Schedule tests read the real clock.
 */
using Bririvo.Common;
using Bririvo.Common.Extensions;
using Newtonsoft.Json;

namespace Bririvo.Mobile.GALDEVAN.Tests;

public class TextExtensionsTests
{
    /// <summary>
    /// 11, 14 and 112 expect the third form even though they end in 1 or 4, so the teens exception
    /// must also hold above 100.
    /// </summary>
    [Theory]
    [InlineData(1, "час"), InlineData(21, "час"), InlineData(3, "часа"), InlineData(24, "часа")]
    [InlineData(0, "часов"), InlineData(5, "часов"), InlineData(11, "часов"), InlineData(14, "часов"), InlineData(112, "часов")]
    public void CaseChoosesRussianPluralForm(int number, string expected)
        => Assert.Equal(expected, number.Case("час", "часа", "часов"));

    [Fact]
    public void PrettyDateDifferenceCountsInPluralForms()
    {
        // A fixed now is passed in so that the expected texts don't shift with the real clock.
        var now = new DateTime(2026, 5, 20, 12, 0, 0);
        Assert.Equal("5 дней назад", now.AddDays(-5).GetPrettyDateDifference(now));
        Assert.Equal("через 2 часа", now.AddHours(2).GetPrettyDateDifference(now, isShowTodayTime: true));
    }

    /// <summary>
    /// The null middle name leaves a single initial, with nothing after its dot.
    /// </summary>
    [Theory]
    [InlineData("Иванов", "Иван", "Петрович", true, "Иванов И. П.")]
    [InlineData("Иванов", "Иван", "Петрович", false, "Иванов И.П.")]
    [InlineData("Иванов", "Иван", null, true, "Иванов И.")]
    public void ShortNameKeepsInitials(string last, string first, string middle, bool spaced, string expected)
        => Assert.Equal(expected, TextExtensions.GetShortName(last, first, middle, spaced));

    [Fact]
    public void TextHelpersCleanCutAndCapitalize()
    {
        Assert.Equal("a b", "  a \n  b ".CleanupSpaces());
        Assert.Equal("Иванов Иван", "иванов иван".Capitalize(true));
        Assert.Equal("Отрицательно", "отрицательно".Capitalize(false));
        // The ellipsis is added only when the text is longer than the chunk length, as the next
        // line shows.
        Assert.Equal("abc...", "abcdef".GetChunk(3));
        Assert.Equal("abc", "abc".GetChunk(3));
        // Age counts full years: a birthday one day after the reference date gives one year less.
        Assert.Equal("30 лет", new DateTime(1990, 6, 1).GetAgeText(new DateTime(2020, 6, 1)));
        Assert.Equal("29 лет", new DateTime(1990, 6, 2).GetAgeText(new DateTime(2020, 6, 1)));
        // 1536 bytes is 1.5 × 1024, written with a comma as the decimal separator.
        Assert.Equal("1,5 КБ", 1536L.GetFileSizeText());
    }
}

public class PhoneNumberTests
{
    /// <summary>
    /// Both valid spellings normalize to the same +7 raw form. An invalid number keeps its input
    /// unchanged, both as Raw and as readable text.
    /// </summary>
    [Theory]
    [InlineData("8 (912) 345-67-89", true, "+79123456789", "8 (912) 345-67-89")]
    [InlineData("+7 912 345 67 89", true, "+79123456789", "8 (912) 345-67-89")]
    [InlineData("12345", false, "12345", "12345")]
    public void ParsesAndFormats(string input, bool valid, string raw, string readable)
    {
        var phone = new PhoneNumber(input);
        Assert.Equal(valid, phone.IsValid);
        Assert.Equal(raw, phone.Raw);
        Assert.Equal(readable, phone.ToReadableString(replaceTo8: true));
    }

    /// <summary>
    /// Each style masks a different group of digits in the same number.
    /// </summary>
    [Theory]
    [InlineData(PhoneNumberAnonymizationStyle.HideFirstDigits, "+7 (912) XXX-67-89")]
    [InlineData(PhoneNumberAnonymizationStyle.HideMiddleDigits, "+7 (912) 345-XX-89")]
    [InlineData(PhoneNumberAnonymizationStyle.HideRegionalCode, "+7 (XXX) 345-67-89")]
    public void Anonymizes(PhoneNumberAnonymizationStyle style, string expected)
        => Assert.Equal(expected, new PhoneNumber("89123456789").ToAnonymizedString(style));

    /// <summary>
    /// The converter is applied only through this property attribute, so the round trip needs a
    /// holder type.
    /// </summary>
    private class Holder
    {
        [JsonConverter(typeof(PhoneNumberJsonConverter))]
        public PhoneNumber Phone { get; set; }
    }

    [Fact]
    public void JsonConverterRoundTripsRawForm()
    {
        var json = JsonConvert.SerializeObject(new Holder { Phone = new PhoneNumber("8 912 345-67-89") });
        Assert.Equal("{\"Phone\":\"+79123456789\"}", json);
        Assert.Equal("345-67-89", JsonConvert.DeserializeObject<Holder>(json).Phone.NumberSplitted);
        // A JSON null must yield a null PhoneNumber, not an empty one.
        Assert.Null(JsonConvert.DeserializeObject<Holder>("{\"Phone\":null}").Phone);
    }
}

public class MethodResultTests
{
    [Fact]
    public void MessagesAppendAndRewrapKeepsThem()
    {
        // Error messages are joined with a space. The info message is taken over because the
        // target has none.
        var target = new MethodResult<int> { UserErrorMessage = "Первая." };
        var source = new MethodResult<string> { UserErrorMessage = "Вторая.", UserInfoMessage = "Инфо", ErrorCode = "E1" };
        source.Exceptions.Add(new InvalidOperationException());
        target.CopyMessagesFrom(source);
        Assert.Equal("Первая. Вторая.", target.UserErrorMessage);
        Assert.Equal("Инфо", target.UserInfoMessage);

        // The rewrapped result takes its code, error and exceptions from the source, but its data
        // comes from the new argument.
        var rewrapped = MethodResult<int>.FromMethodResult(source, 7);
        Assert.Equal((7, "E1", "Вторая."), (rewrapped.Data, rewrapped.ErrorCode, rewrapped.UserErrorMessage));
        Assert.Single(rewrapped.Exceptions);
    }

    [Fact]
    public void DeserializesSiteAnswer()
    {
        // Short lowercase JSON keys map onto Data, UserErrorMessage and ErrorCode.
        var result = JsonConvert.DeserializeObject<MethodResult<int[]>>("{\"data\":[1,2],\"error\":\"Нет\",\"errorCode\":\"404\"}");
        Assert.Equal(new[] { 1, 2 }, result.Data);
        Assert.Equal(("Нет", "404"), (result.UserErrorMessage, result.ErrorCode));
    }
}

/// <summary>
/// In the wrapping сб-пн case, only Saturday, Sunday and Monday are open.
/// </summary>
public class ScheduleTests
{
    /// <summary>Days from Monday on, "-" where closed.</summary>
    [Theory]
    [InlineData("пн-пт 8:00-20:00; сб 9:00-15:00", "8:00-20:00 8:00-20:00 8:00-20:00 8:00-20:00 8:00-20:00 9:00-15:00 -")]
    [InlineData("Ежедневно 8:00-9:00", "8:00-9:00 8:00-9:00 8:00-9:00 8:00-9:00 8:00-9:00 8:00-9:00 8:00-9:00")]
    [InlineData("сб-пн 8:00-9:00", "8:00-9:00 - - - - 8:00-9:00 8:00-9:00")]
    public void ExpandsDayRangesWrappingOnesToo(string text, string days)
        => Assert.Equal(days, string.Join(" ", new Schedule(text).Days.Values.Select(d => d == Schedule.DaySchedule.Empty ? "-" : d!.ToString())));

    [Fact]
    public void DailyRoundTheClock()
    {
        // Round-the-clock days print as 0:00-0:00, and 0:00-24:00 is also accepted as working now.
        var schedule = new Schedule("Ежедневно, круглосуточно");
        Assert.True(schedule.IsDaily && schedule.Is24h);
        Assert.All(schedule.Days.Values, day => Assert.Equal("0:00-0:00", day.ToString()));
        Assert.True(schedule.GetIsWorksNow());
        Assert.Equal(DateTime.Now.DayOfWeek, schedule.GetNearestWorkingSchedule()?.Day);
        Assert.True(new Schedule("пн-вс 0:00-24:00").GetIsWorksNow());
    }

    [Fact]
    public void TodaysLaterOpeningIsTheNearest()
    {
        var now = DateTime.Now;
        // Close to midnight, a 23:59 opening today may already have passed or the date may roll
        // over, so the test is skipped.
        if (now.TimeOfDay >= new TimeSpan(23, 58, 0))
            return;
        // DayOfWeek counts from Sunday as 0, so the list starts with вс.
        var today = "вс,пн,вт,ср,чт,пт,сб".Split(',')[(int)now.DayOfWeek];

        Assert.Equal(now.DayOfWeek, new Schedule($"{today} 23:59-23:59").GetNearestWorkingSchedule()?.Day);
    }
}
