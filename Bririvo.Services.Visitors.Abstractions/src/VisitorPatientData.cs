/*
 * Carries an optional patient Guid, serialized under key "i".
 */
using Newtonsoft.Json;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class VisitorPatientData
    {
        [JsonProperty(PropertyName = "i")]
        public Guid? Id { get; set; }
    }
}
