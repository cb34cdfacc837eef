/*
 * Holds the visitor's personal, contact, vehicle and payer fields plus nested accessibility, cart,
 * settings, patient and user sections. These sections start as new empty objects rather than null.
 * Phone and Email are read and written by custom JSON converters.
 */
using System.Net.Mail;
using Newtonsoft.Json;
using Bririvo.Common;

namespace Bririvo.Services.Visitors.Abstractions
{
    public class VisitorFormData
    {
        public string? LastName { get; set; }
        public string? FirstName { get; set; }
        public string? MiddleName { get; set; }
        public string? Sex { get; set; }
        public int? BirthYear { get; set; }
        public string? City { get; set; }
        [JsonConverter(typeof(PhoneNumberJsonConverter))]
        public PhoneNumber? Phone { get; set; }
        [JsonConverter(typeof(MailAddressJsonConverter))]
        public MailAddress? Email { get; set; }
        /// <summary>
        /// Serialized under the key "Organization-v2", so a stored value under any other key is not
        /// read into this property.
        /// </summary>
        [JsonProperty("Organization-v2")]
        public string? Organization { get; set; }
        public string? Position { get; set; }

        public string? Payer { get; set; }
        public string? CarModel { get; set; }
        public string? CarNumber { get; set; }

        public VisitorAccessibilityData Accessibility { get; set; } = new();
        public VisitorCartData Cart { get; set; } = new();
        public VisitorSettingsData Settings { get; set; } = new();
        public VisitorPatientData Patient { get; set; } = new();
        public VisitorUserData User { get; set; } = new();
    }
}
