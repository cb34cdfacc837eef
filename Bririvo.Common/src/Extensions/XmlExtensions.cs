/*
 * XML helpers that round-trip objects through strings with XmlSerializer, and that copy the text
 * of a document's top-level elements into matching properties by reflection. Serializing uses the
 * object's runtime type, while deserializing uses the requested T.
 */
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Bririvo.Common.Extensions;

public static class XmlExtensions
{
    /// <summary>
    /// The serializer is built from the runtime type, so derived objects serialize with their own
    /// members.
    /// </summary>
    public static string XmlSerializeToString(this object obj, XmlAttributeOverrides? overrides = null, Type[]? extraTypes = null, XmlRootAttribute? root = null, string? defaultNamespace = null)
    {
        // The shorter constructor is used when no overrides, extra types or root are given;
        // defaultNamespace reaches the serializer either way.
        XmlSerializer serializer = overrides == null && extraTypes == null && root == null
            ? new XmlSerializer(obj.GetType(), defaultNamespace)
            : new XmlSerializer(obj.GetType(), overrides, extraTypes, root, defaultNamespace);

        StringBuilder sb = new StringBuilder();

        // The StringWriter writes straight into sb, and the using block ends before sb is read.
        using (TextWriter writer = new StringWriter(sb))
            serializer.Serialize(writer, obj);

        return sb.ToString();
    }

    public static T XmlDeserializeFromString<T>(this string data, XmlAttributeOverrides? overrides = null)
    {
        XmlSerializer serializer = overrides == null
            ? new XmlSerializer(typeof(T))
            : new XmlSerializer(typeof(T), overrides);

        using (TextReader reader = new StringReader(data))
            return (T)serializer.Deserialize(reader)!;
    }

    /// <summary>
    /// Fills properties from the root element's children by name; only string, int, decimal, float
    /// and bool properties are set, and unparsable values are skipped.
    /// </summary>
    public static void XmlDeserializeToProperties<T>(this T obj, XmlReader reader, Action<XmlNode>? setCustomProperty = null) where T : class
    {
        XmlDocument doc = new XmlDocument();

        // Load reads the whole document from the reader, leaving it past the end.
        doc.Load(reader);

        // With no root element, obj is left untouched and the callback is never invoked.
        if (doc.DocumentElement == null)
            return;

        // Properties come from the runtime type, as in serialization.
        var properties = obj.GetType().GetProperties();

        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            // Name matching is case-sensitive; the custom callback still runs for every child,
            // matched or not.
            var property = properties.SingleOrDefault(o => o.Name == node.Name);

            if (property != null)
            {
                // Parse errors and overflow are swallowed and leave the property unchanged. For
                // bool, "1" becomes "true", but "10" becomes "truefalse" and is skipped.
                try
                {
                    // InvariantCulture makes "3.25" parse as 3.25 whatever the thread culture is.
                    if (property.PropertyType == typeof(string))
                        property.SetValue(obj, node.InnerText);
                    else if (property.PropertyType == typeof(int) || property.PropertyType == typeof(int?))
                        property.SetValue(obj, int.Parse(node.InnerText, CultureInfo.InvariantCulture));
                    else if (property.PropertyType == typeof(decimal) || property.PropertyType == typeof(decimal?))
                        property.SetValue(obj, decimal.Parse(node.InnerText, CultureInfo.InvariantCulture));
                    else if (property.PropertyType == typeof(float) || property.PropertyType == typeof(float?))
                        property.SetValue(obj, float.Parse(node.InnerText, CultureInfo.InvariantCulture));
                    else if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?))
                        property.SetValue(obj, bool.Parse(node.InnerText.Replace("1", "true").Replace("0", "false")));
                }
                catch (Exception) { }
            }

            // The callback runs after the built-in assignment, so it can overwrite a value just
            // set.
            setCustomProperty?.Invoke(node);
        }
    }
}
