/*
 * Newtonsoft.Json converter that writes a MailAddress as the bare address string and reads it back
 * by constructing a MailAddress from that string.
 */
using Newtonsoft.Json;
using System.Net.Mail;

namespace Bririvo.Common
{
    public class MailAddressJsonConverter : JsonConverter<MailAddress>
    {
        public override void WriteJson(JsonWriter writer, MailAddress? value, JsonSerializer serializer)
        {
            writer.WriteValue(value.Address);
        }

        public override MailAddress ReadJson(JsonReader reader, Type objectType, MailAddress existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null yields null; any other token is cast to string and parsed, so a
            // malformed address throws FormatException from MailAddress.
            if (reader.Value == null)
                return null;
            return new MailAddress((string)reader.Value);
        }
    }
}
