/*
 * A list of phone entries, each pairing a parsed PhoneNumber with an optional title and an
 * optional Schedule parsed from text. Entries can be added from raw strings.
 * GetPhonesGroupedByTitle returns one group per distinct title, holding the numbers and schedules
 * of its entries in list order.
 */
using Bririvo.Common;

namespace Bririvo.Common
{
    public class PhoneNumberCollection : List<PhoneNumberCollectionItem>
    {
        public void Add(string phoneText, string? title = null, string? scheduleText = null)
        {
            Add(new PhoneNumberCollectionItem(phoneText, title, scheduleText));
        }

        public List<(string Title, List<(PhoneNumber Number, Schedule? Schedule)> PhoneNumbers)> GetPhonesGroupedByTitle()
        {
            var result = new List<(string Title, List<(PhoneNumber Number, Schedule? Schedule)> PhoneNumbers)>();

            // A null title counts as the empty string, so null and "" titles share one group with
            // Title "". Each group rescans the whole list.
            var titles = this.Select(o => o.Title ?? string.Empty).Distinct();
            foreach (var title in titles)
            {
                result.Add(
                    (
                        Title: title,
                        PhoneNumbers: this.Where(o => (o.Title ?? string.Empty) == title).Select(o => (o.PhoneNumber, o.Schedule)).ToList()
                    )
                );
            }

            return result;
        }
    }

    public class PhoneNumberCollectionItem
    {
        /// <summary>
        /// Leaves PhoneNumber, Title and Schedule null.
        /// </summary>
        public PhoneNumberCollectionItem()
        {

        }
        public PhoneNumberCollectionItem(string phoneText, string? title = null, string? scheduleText = null)
        {
            PhoneNumber = new PhoneNumber(phoneText);
            Title = title;
            // A null scheduleText gives no Schedule, while an empty one gives a Schedule with no
            // days.
            Schedule = scheduleText != null ? new Schedule(scheduleText) : null;
        }

        public PhoneNumber PhoneNumber { get; set; }
        public string Title { get; set; }
        public Schedule Schedule { get; set; }
    }

}
