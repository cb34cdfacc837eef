/*
 * Renders the distance between a date and a reference time as Russian text, and parses a Russian
 * weekly schedule into working hours for each date. Both difference methods take a calendar-day
 * difference and a truncated second difference. They try same-day phrases by seconds first, then
 * fall back to day phrases. The pretty form adds direction words and an optional time of day,
 * while the plain form gives bare amounts; the overloads without fromDate use DateTime.Now. The
 * schedule parser expands day ranges and then fills a dictionary keyed by date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Bririvo.Common.Extensions;

public static class DateExtensions
{
    public static string GetPrettyDateDifference(this DateTime date, bool isShowTime = false, bool isShowTodayTime = false)
        => GetPrettyDateDifference(date : date, fromDate : DateTime.Now, isShowTime : isShowTime, isShowTodayTime : isShowTodayTime);

    public static string GetPrettyDateDifference(this DateTime date, DateTime fromDate, bool isShowTime = false, bool isShowTodayTime = false)
    {
        // Positive values mean date lies before fromDate. daysDiff counts calendar days, so 23:59
        // yesterday against 00:01 today gives 1 while secondsDiff is 120.
        int daysDiff = (int)fromDate.Date.Subtract(date.Date).TotalDays;
        int secondsDiff = (int)fromDate.Subtract(date).TotalSeconds;
        string timeText = isShowTime ? $" в {date:HH:mm}" : null;

        // Floor rounds negative spans away from zero: a date 150 seconds ahead gives minsDiff
        // floor(-2.5) = -3, which prints as 3 minutes ahead.
        double minsDiff = Math.Floor(d : secondsDiff / 60.0);
        double hoursDiff = Math.Floor(d : secondsDiff / 3600.0);

        if (daysDiff == 0)
        {
            // Without isShowTodayTime, every same-day date collapses to one word, before or after
            // fromDate alike.
            if (!isShowTodayTime)
            {
                return "сегодня";
            }
            // A difference of zero seconds falls to the else branch and reads as now.
            if (secondsDiff > 0)
            {
                if (secondsDiff < 60)
                {
                    return "только что";
                }

                if (secondsDiff < 120)
                {
                    return "минуту назад";
                }

                if (secondsDiff < 3600)
                {
                    return $"{minsDiff} {minsDiff.Case("минуту", "минуты", "минут")} назад";
                }

                if (secondsDiff < 5400)
                {
                    return "час назад";
                }

                if (secondsDiff < 7200)
                {
                    return "полтора часа назад";
                }

                if (secondsDiff < 86400)
                {
                    // This test uses the real clock, not fromDate. When it fails, no day case
                    // below matches 0, and the method returns string.Empty.
                    if (date.Date == DateTime.Now.Date)
                    {
                        return $"{hoursDiff} {hoursDiff.Case("час", "часа", "часов")} назад";
                    }
                }
            }
            else
            {
                if (secondsDiff > -60)
                {
                    return "сейчас";
                }

                if (secondsDiff > -120)
                {
                    return "через минуту";
                }

                if (secondsDiff > -3600)
                {
                    return $"через {-minsDiff} {(-minsDiff).Case("минуту", "минуты", "минут")}";
                }

                if (secondsDiff > -5400)
                {
                    return "через час";
                }

                if (secondsDiff > -7200)
                {
                    return "через полтора часа";
                }

                // Future times up to six hours ahead get an hour count without the today check
                // that the past branch needs.
                if (secondsDiff > -21600)
                {
                    return $"через {-hoursDiff} {(-hoursDiff).Case("час", "часа", "часов")}";
                }

                if (secondsDiff > -86400)
                {
                    if (date.Date == DateTime.Now.Date)
                    {
                        return $"через {-hoursDiff} {(-hoursDiff).Case("час", "часа", "часов")}";
                    }
                }
            }
        }

        // Only the ±1 and ±2 day phrases take timeText. Weeks are named only at exactly 7 and 14
        // days, so 8 days reads as a count.
        if (daysDiff == 1)
        {
            return $"вчера{timeText}";
        }

        if (daysDiff == -1)
        {
            return $"завтра{timeText}";
        }

        if (daysDiff == 2)
        {
            return $"позавчера{timeText}";
        }

        if (daysDiff == -2)
        {
            return $"послезавтра{timeText}";
        }

        if (daysDiff == 7)
        {
            return "неделю назад";
        }

        if (daysDiff == -7)
        {
            return "через неделю";
        }

        if (daysDiff == 14)
        {
            return "две недели назад";
        }

        if (daysDiff == -14)
        {
            return "через две недели";
        }

        if (daysDiff > 0)
        {
            return $"{daysDiff} {daysDiff.Case("день", "дня", "дней")} назад";
        }

        if (daysDiff < 0)
        {
            return $"через {-daysDiff} {(-daysDiff).Case("день", "дня", "дней")}";
        }

        // Reached only when daysDiff is 0 and no same-day phrase matched.
        return string.Empty;
    }

    public static string GetDateDifference(this DateTime date) => GetDateDifference(date : date, fromDate : DateTime.Now);

    /// <summary>
    /// Uses the same arithmetic as GetPrettyDateDifference but returns bare amounts with no назад
    /// or через, so a minute or hour count does not show direction; it has no week or half-hour
    /// phrases.
    /// </summary>
    public static string GetDateDifference(this DateTime date, DateTime fromDate)
    {
        int daysDiff = (int)fromDate.Date.Subtract(date.Date).TotalDays;
        int secondsDiff = (int)fromDate.Subtract(date).TotalSeconds;

        double minsDiff = Math.Floor(d : secondsDiff / 60.0);
        double hoursDiff = Math.Floor(d : secondsDiff / 3600.0);

        if (daysDiff == 0)
        {
            if (secondsDiff > 0)
            {
                if (secondsDiff < 60)
                {
                    return "сейчас";
                }

                if (secondsDiff < 3600)
                {
                    return $"{minsDiff} {TextExtensions.Case(minsDiff, "минута", "минуты", "минут")}";
                }

                if (secondsDiff < 86400)
                {
                    if (date.Date == DateTime.Now.Date)
                    {
                        return $"{hoursDiff} {TextExtensions.Case(hoursDiff, "час", "часа", "часов")}";
                    }
                }
            }
            else
            {
                if (secondsDiff > -60)
                {
                    return "сейчас";
                }

                if (secondsDiff > -3600)
                {
                    return $"{-minsDiff} {TextExtensions.Case(-minsDiff, "минута", "минуты", "минут")}";
                }

                if (secondsDiff > -21600)
                {
                    return $"{-hoursDiff} {TextExtensions.Case(-hoursDiff, "час", "часа", "часов")}";
                }

                if (secondsDiff > -86400)
                {
                    if (date.Date == DateTime.Now.Date)
                    {
                        return $"{-hoursDiff} {TextExtensions.Case(-hoursDiff, "час", "часа", "часов")}";
                    }
                }
            }
        }

        if (daysDiff == 1)
        {
            return "вчера";
        }

        if (daysDiff == -1)
        {
            return "завтра";
        }

        if (daysDiff == 2)
        {
            return "позавчера";
        }

        if (daysDiff == -2)
        {
            return "послезавтра";
        }

        if (daysDiff > 0)
        {
            return $"{daysDiff} {TextExtensions.Case(daysDiff, "день", "дня", "дней")}";
        }

        if (daysDiff < 0)
        {
            return $"{-daysDiff} {TextExtensions.Case(-daysDiff, "день", "дня", "дней")}";
        }

        return string.Empty;
    }

    /// <summary>
    ///     Конвертирует string в словарь времени и дней недели.
    /// </summary>
    /// <example>
    ///     Пн-Пт 9:00 - 18:00;Сб 10:00 - 20:00
    ///     Пн 10:30 - 12:45;Сб 10:00 - 20:00
    /// </example>
    public static Dictionary<DateTime, ScheduleDay> ToScheduleDays(this string text, DateTime from, DateTime to)
    {
        Dictionary<DateTime, ScheduleDay> schedule = new();

        // Newlines act as separators too, and the lowering plus ё to е lets the day abbreviations
        // below match.
        text = text.ToLower().Replace(oldValue : "ё", newValue : "е").Replace(oldChar : '\n', newChar : ';');

        string daysOfWeek = "вс,пн,вт,ср,чт,пт,сб";
        string[] daysOfWeekArr = daysOfWeek.Split(separator : ',');

        // Segments run last to first and an existing date is never overwritten, so a later segment
        // wins. For example, "Пн-Пт 9:00 - 18:00;Пт 10:00 - 16:00" gives Friday 10:00 to 16:00.
        foreach (string rawValue in text.Split(separator : ';')
                                        .Reverse()
                                        .Select(selector : o => o.Trim()))
        {
            MatchCollection times =
                Regex.Matches(input : rawValue,
                              pattern : @"\d{1,2}:\d{2}");

            // A segment without exactly two H:mm times is skipped; the first time is the start and
            // the second is the end.
            if (times.Count == 2)
            {
                var fromTime = TimeSpan.Parse(s : times[0].Value);
                var toTime = TimeSpan.Parse(s : times[1].Value);

                // The day text is whatever precedes the first time.
                string daysPart = rawValue[.. rawValue.IndexOf(value : times[0].Value)].Trim();

                Match daysMatch = Regex.Match(input : daysPart,
                                              pattern : @"[а-я]{2}-[а-я]{2}");
                if (daysMatch.Success)
                {
                    string[] dayRange = daysMatch.Value.Split(separator : '-');
                    // Indexes are character positions in daysOfWeek, three apart. For "пт-вс",
                    // from1 is 15 and to1 is 0, which is raised to 21, the second copy's "вс".
                    // Substring(15, 8) of the doubled list then yields "пт,сб,вс".
                    int from1 = daysOfWeek.IndexOf(value : dayRange[0]);
                    int to1 = daysOfWeek.IndexOf(value : dayRange[1]);
                    if (to1 < from1)
                    {
                        to1 += daysOfWeek.Length + 1;
                    }
                    // Expands a range like "пн-пт" into the matching slice of the list, for
                    // example "пн,вт,ср,чт,пт"; the list starts with Sunday, so a range ending
                    // before its start, such as one ending on "вс", continues into a repeated list.
                    daysPart = daysPart.Replace(oldValue : daysMatch.Value,
                                                newValue : (daysOfWeek + "," + daysOfWeek).Substring(startIndex : from1,
                                                                                length : to1 - from1 +
                                                                                         dayRange[1].Length));
                }

                {
                    // Dates run from from.Date up to, but not including, to.Date; a daysCount of
                    // zero or less adds nothing.
                    int daysCount = (to.Date - from.Date).Days;

                    for (var i = 0; i < daysCount; i++)
                    {
                        DateTime day = from.AddDays(value : i);
                        // DayOfWeek puts Sunday at 0, matching the list's order. Days are picked
                        // by a substring test on the expanded text, so an empty day part matches
                        // no day.
                        if (daysPart.Contains(value : daysOfWeekArr[(int)day.DayOfWeek]) &&
                            !schedule.ContainsKey(key : day.Date))
                        {
                            schedule.Add(key : day.Date, value : new ScheduleDay
                            {
                                FromTime = fromTime,
                                ToTime = toTime
                            });
                        }
                    }
                }
            }
        }

        return schedule;
    }
}

/// <summary>
/// Holds one date's hours as parsed from the text; nothing checks that FromTime precedes ToTime.
/// </summary>
public class ScheduleDay
{
    public TimeSpan FromTime { get; set; }

    public TimeSpan ToTime { get; set; }
}
