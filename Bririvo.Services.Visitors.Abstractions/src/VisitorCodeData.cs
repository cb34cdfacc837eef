/*
 * Holds one confirmation record per phone or email. LastRequested starts at the local creation
 * time and orders records when the last confirmed contact is chosen.
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class VisitorCodeData
    {
        [JsonProperty(PropertyName = "c")]
        public Guid? CodeId { get; set; }
        [JsonProperty(PropertyName = "i")]
        public bool IsConfirmed { get; set; }
        [JsonProperty(PropertyName = "r")]
        public DateTime LastRequested { get; set; } = DateTime.Now;
    }
}
