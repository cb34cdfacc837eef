/*
 * Records when notifications were last viewed, null if never, under key "nlv".
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class VisitorUserData
    {
        [JsonProperty(PropertyName = "nlv")]
        public DateTime? NotificationsLastViewedDate { get; set; }
    }
}
