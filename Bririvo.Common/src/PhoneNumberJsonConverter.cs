/*
 * Newtonsoft.Json converter that stores a PhoneNumber as its Raw string and reads it back through
 * the PhoneNumber constructor. A valid number is therefore written in its +7 form, and invalid
 * text round-trips unchanged.
 */
using Newtonsoft.Json;
using System.Net.Mail;

namespace Bririvo.Common
{
    public class PhoneNumberJsonConverter : JsonConverter<PhoneNumber>
    {
        public override void WriteJson(JsonWriter writer, PhoneNumber? value, JsonSerializer serializer)
        {
            writer.WriteValue(value.Raw);
        }

        public override PhoneNumber ReadJson(JsonReader reader, Type objectType, PhoneNumber existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null yields null; invalid phone text doesn't throw and gives IsValid false.
            if (reader.Value == null)
                return null;
            return new PhoneNumber((string)reader.Value);
        }
    }
}
