/*
 * Converts values between types by round-tripping them through Newtonsoft JSON, logging any
 * failure and returning default instead of throwing.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Bririvo.Common.Extensions;

public static class TypeExtensions
{
    public static T? ConvertTo<T>(this string value, ILogger? logger = null)
    {
        // Casting to object selects the object overload rather than recursing into this one.
        return ConvertTo<T>(value as object, logger);
    }

    public static T? ConvertTo<T>(this object value, ILogger? logger = null)
    {
        try
        {
            string serialized = JsonConvert.SerializeObject(value);

            return JsonConvert.DeserializeObject<T>(serialized);
        }
        catch (Exception ex)
        {
            // Attaches the input and target type so the logged exception carries them.
            ex.Data.Add("Value", value);
            ex.Data.Add("Type", typeof(T).ToString());

            logger?.LogError(ex, "ParseObject: не удалось спарсить значение");
        }

        return default;
    }
}
