/*
 * Fills public properties of an object from a string dictionary, converting each string through
 * the property type's TypeConverter in invariant culture, and returns the same object for
 * chaining.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.Reflection;

namespace Bririvo.Common.Extensions;

public static class ReflectionExtensions
{
    public static T ExtendWithProperties<T>(this T obj, Dictionary<string, string> properties) where T : class
    {
        Type thisType = obj.GetType();

        foreach (var pair in properties)
        {
            // Keys matching no property name exactly are skipped.
            PropertyInfo? property = thisType.GetProperty(pair.Key);

            if (property != null)
            {
                // Failed conversions or assignments are swallowed, leaving that property
                // unchanged.
                try
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);

                    object? value = converter.ConvertFromInvariantString(pair.Value);

                    property.SetValue(obj, value);
                }
                catch { }
            }
        }

        return obj;
    }
}
