/*
 * SQLite row, keyed by a user-prefixed behavior key, holding the date recorded for that behavior.
 */
using SQLite;

namespace Bririvo.Services.Users.Mobile.Model
{
    public class BehaviorItem
    {
        [PrimaryKey]
        public string Key { get; set; }
        public DateTime Date { get; set; }
    }
}
