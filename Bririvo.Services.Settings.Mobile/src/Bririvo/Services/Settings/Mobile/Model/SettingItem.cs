/*
 * Local SQLite row caching a setting's raw string value and type until its expiry time.
 */
using SQLite;

namespace Bririvo.Services.Settings.Mobile.Model
{
    public class SettingItem
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public string? Value { get; set; }
        public string? Type { get; set; }
        public DateTime Expires { get; set; }
    }

}
