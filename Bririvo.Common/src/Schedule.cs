/*
 * Parses Russian free-text opening hours into a per-weekday table of from-to times and answers
 * questions about the current time. The constructor fills every day with DaySchedule.Empty and
 * sets IsDaily and Is24h from keyword lists. It then either opens all days round the clock or
 * hands the text to ParseDays, which normalizes it and assigns times to days segment by segment.
 * GetTodaySchedule, GetIsWorksNow and GetNearestWorkingSchedule read the table against the local
 * clock. DaySchedule compares by value, which matters because Empty is a new instance on every
 * access.
 */
using System.Text.RegularExpressions;

namespace Bririvo.Common
{
    public class Schedule : IComparable
    {
        /// <summary>
        /// These keywords are matched case-insensitively in the constructor and replaced in the
        /// lowered text by ParseDays. Their order matters there: "24ч." is replaced before "24ч".
        /// </summary>
        string[] _daily = new string[] { "ежедневно", "без выходных", "каждый день", "пн-вс" };
        string[] _24h = new string[] { "круглосуточно", "24 часа", "24ч.", "24 ч.", "24ч", "24 ч" };

        public Dictionary<DayOfWeek, DaySchedule?> Days { get; } = new Dictionary<DayOfWeek, DaySchedule?>();
        public Schedule(string? schedule)
        {
            // Null or empty text leaves Days empty and Raw null, so GetTodaySchedule returns null
            // and the place never counts as open.
            if (string.IsNullOrEmpty(schedule))
                return;

            Raw = schedule;

            // Every day starts as Empty, the closed marker, and ParseDays fills only days still
            // holding it.
            foreach (var day in new int[] { 1, 2, 3, 4, 5, 6, 0 })
            {
                Days.Add((DayOfWeek)day, DaySchedule.Empty);
            }

            foreach (var daily in _daily)
            {
                if (schedule.Contains(daily, StringComparison.OrdinalIgnoreCase))
                {
                    IsDaily = true;
                    break;
                }
            }

            foreach (var h24 in _24h)
            {
                if (schedule.Contains(h24, StringComparison.OrdinalIgnoreCase))
                {
                    Is24h = true;
                    break;
                }
            }

            // Every day open from 0:00 to the end of the day (24:00, shown as 0:00) means round the
            // clock here, unlike DaySchedule.Empty, a closed day.
            if (IsDaily && Is24h)
            {
                foreach (var pair in Days)
                {
                    Days[pair.Key] = new DaySchedule(TimeSpan.Parse("0:00"), TimeSpan.FromDays(1));
                }
            }
            else
            {
                ParseDays(schedule);
            }
        }

        public string Raw { get; }

        public bool Is24h { get; }

        public bool IsDaily { get; }

        /// <summary>
        /// Uses the local DateTime.Now; returns null only when Days is empty.
        /// </summary>
        public DaySchedule? GetTodaySchedule()
        {
            var today = DateTime.Now.DayOfWeek;

            if (!Days.ContainsKey(today))
                return null;
            return Days[today];
        }

        public DayOfWeekSchedule? GetNearestWorkingSchedule()
        {
            if (GetIsWorksNow())
            {
                return new DayOfWeekSchedule(DateTime.Now.DayOfWeek, GetTodaySchedule());
            }
            else
            {
                // Today's later opening comes first, then the next six days; a day whose range
                // equals Empty, 0:00-0:00, counts as closed.
                var today = GetTodaySchedule();
                // Today's range counts only if it opens later than now; an Empty day opens at 0:00
                // and so never does.
                if (today != null && DateTime.Now.TimeOfDay < today.FromTime)
                {
                    return new DayOfWeekSchedule(DateTime.Now.DayOfWeek, today);
                }

                // Checks the next six days in calendar order and returns null when all of them are
                // Empty.
                for (var i = 1; i < 7; i++)
                {
                    var next = DateTime.Now.AddDays(i).DayOfWeek;
                    if (Days.Where(o => o.Key == next && o.Value != DaySchedule.Empty).Any())
                    {
                        return new DayOfWeekSchedule(next, Days[next]);
                    }
                }
            }
            return null;
        }

        public bool GetIsWorksNow()
        {
            var schedule = GetTodaySchedule();
            if (schedule == null)
                return false;

            var now = DateTime.Now.TimeOfDay;
            // Both ends are inclusive, and a round-the-clock day ends at one day, so any time of
            // day lies inside it.
            return schedule.FromTime <= now && schedule.ToTime >= now;
        }

        /// <summary>
        /// Segments are split on ';' and handled last first, and a day is filled only while it is
        /// still Empty, so the last segment naming a day wins. A segment counts only with exactly
        /// two times, the first being the opening. The text before the first time names the days,
        /// and each day whose abbreviation occurs in it is filled.
        /// </summary>
        private void ParseDays(string text)
        {
            // Normalizes synonyms into day ranges and lists, and midnight into 0:00, so the
            // matching below sees one form; an ending 0:00 is then read as the day's end.
            text = text
                .ToLower()
                .Replace("ё", "е")
                .Replace("будни", "пн-пт")
                .Replace("выходные", "сб,вс")
                .Replace("сб-вс", "сб,вс")
                .Replace("00:00", "0:00")
                .Replace("24:00", "0:00")
                .Replace('\n', ';');

            foreach (var daily in _daily)
            {
                text = text.Replace(daily, "пн-вс");
            }

            foreach (var h24 in _24h)
            {
                // Round-the-clock words become 0:00-0:00, which the midnight rule below turns into
                // 0:00 to one day.
                text = text.Replace(h24, "0:00-0:00");
            }

            // Sunday comes first, so days[(int)DayOfWeek] gives each day's abbreviation.
            var daysText = "вс,пн,вт,ср,чт,пт,сб";
            var days = daysText.Split(',');

            var schedules = text.Split(';').Reverse().Select(o => o.Trim());

            var cultureInfo = new System.Globalization.CultureInfo("ru-RU");
            foreach (var schedule in schedules)
            {
                var matches = Regex.Matches(schedule, @"\d{1,2}:\d{2}");

                if (matches.Count == 2)
                {
                    var from = TimeSpan.Parse(matches[0].Value, cultureInfo);
                    var to = TimeSpan.Parse(matches[1].Value, cultureInfo);
                    // Hours ending at midnight end with the day, not at its start.
                    if (to == TimeSpan.Zero)
                        to = TimeSpan.FromDays(1);

                    // For example, "пн-пт 9:00-18:00" gives the times 9:00 and 18:00 and the days
                    // part "пн-пт".
                    var daysPart = schedule.Substring(0, schedule.IndexOf(matches[0].Value)).Trim();
                    var match = Regex.Match(daysPart, @"[а-я]{2}-[а-я]{2}");
                    if (match.Success)
                    {
                        var dayNames = match.Value.Split('-');
                        var weeks = daysText + "," + daysText;
                        // A range ending with Sunday searches into the second copy: "пн-вс" starts
                        // at 3, finds вс at 21 and takes 20 characters, the whole week from
                        // Monday.
                        var startDay = daysText.IndexOf(dayNames[0]);
                        var endDay = weeks.IndexOf(dayNames[1], startDay);
                        // Expands a range into the list it covers, e.g. "пн-пт" into
                        // "пн,вт,ср,чт,пт", wrapping past Sunday too, e.g. "сб-пн" into "сб,вс,пн".
                        daysPart = daysPart.Replace(match.Value, weeks.Substring(startDay, endDay - startDay + dayNames[1].Length));
                    }

                    foreach (var day in Days)
                    {
                        // Matches two-letter names as substrings; a day already set by an
                        // earlier-handled segment keeps its times.
                        if (daysPart.Contains(days[(int)day.Key]) && day.Value == DaySchedule.Empty)
                        {
                            Days[day.Key] = new DaySchedule(from, to);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Orders schedules by their raw text.
        /// </summary>
        int IComparable.CompareTo(object? obj)
        {
            return Raw.CompareTo(((Schedule?)obj)?.Raw);
        }

        public class DaySchedule
        {
            public DaySchedule(TimeSpan fromTime, TimeSpan toTime)
            {
                FromTime = fromTime;
                ToTime = toTime;
            }

            public TimeSpan FromTime { get; }
            public TimeSpan ToTime { get; }

            /// <summary>
            /// A new 0:00-0:00 instance on each access, marking a closed day.
            /// </summary>
            public static DaySchedule Empty => new DaySchedule(TimeSpan.Zero, TimeSpan.Zero);

            /// <summary>
            /// Compares by times: two nulls are equal, and null differs from any instance.
            /// </summary>
            public static bool operator ==(DaySchedule? a, DaySchedule? b)
            {
                return a?.FromTime == b?.FromTime && a?.ToTime == b?.ToTime;
            }

            public static bool operator !=(DaySchedule? a, DaySchedule? b)
            {
                return !(a == b);
            }

            /// <summary>
            /// The first check compares references, because obj is typed object.
            /// </summary>
            public override bool Equals(object? obj)
            {
                if (this == obj) return true;
                if (obj == null) return false;
                return this == (DaySchedule)obj;
            }

            /// <summary>
            /// Built from ToString, so schedules with equal times hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                return ToString().GetHashCode();
            }

            public override string ToString()
            {
                // For example 9:00-18:00.
                return FromTime.ToString("h\\:mm") + "-" + ToTime.ToString("h\\:mm");
            }
        }

        public class DayOfWeekSchedule
        {
            public DayOfWeekSchedule(DayOfWeek day, DaySchedule? schedule)
            {
                Day = day;
                Schedule = schedule;
            }

            public DayOfWeek Day { get; }
            public DaySchedule? Schedule { get; }

            public string GetDayName()
            {
                // Localized by the current thread's UI culture.
                return System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(Day);
            }

            public override string ToString()
            {
                return $"{GetDayName()} {Schedule}";
            }
        }
    }
}
