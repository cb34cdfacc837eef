/*
 * SQLite row that stores one preference's string value under a user-prefixed key, along with the
 * plain preference name.
 */
using SQLite;

namespace Bririvo.Services.Users.Mobile.Model
{
    public class PreferenceItem
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
