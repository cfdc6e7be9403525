using System;
using System.Globalization;
using System.Security;
using System.Xml;

namespace SellaVia
{
    /// <summary>
    /// Helpers for the XML fragments the data classes write: every value is an element carrying its
    /// text in the attribute "value", e.g. &lt;Count value="1"/&gt;.
    /// </summary>
    public static class XML
    {
        /// <summary>
        /// Returns &lt;name value="..."/&gt;; the value is escaped, null is written as "".
        /// </summary>
        public static string ValueString(string name, string value)
        {
            return "<" + name + " value=\"" + SecurityElement.Escape(value ?? string.Empty) + "\"/>";
        }

        /// <summary>
        /// Reads an attribute of a node as T. The default is returned when the node or the attribute is
        /// missing or the text cannot be converted. Numbers are read in the current culture (they are
        /// written in it), then in the invariant culture.
        /// </summary>
        public static T GetAttributes<T>(XmlNode node, string attribute, T defaultValue)
        {
            string text = Attribute(node, attribute);
            if (text == null)
                return defaultValue;
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string) || type == typeof(object))
                return (T)(object)text;
            if (type.IsEnum)
                return Parse(text, defaultValue);
            foreach (CultureInfo culture in new[] { CultureInfo.CurrentCulture, CultureInfo.InvariantCulture })
            {
                try { return (T)Convert.ChangeType(text.Trim(), type, culture); }
                catch (Exception) { }
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads an attribute of a node as a member name (or number) of the enum T, ignoring case; the
        /// default is returned when the node or the attribute is missing or unreadable.
        /// </summary>
        public static T ParseEnum<T>(XmlNode node, string attribute, T defaultValue) where T : struct
        {
            string text = Attribute(node, attribute);
            return text == null ? defaultValue : Parse(text, defaultValue);
        }

        private static T Parse<T>(string text, T defaultValue)
        {
            try { return (T)Enum.Parse(Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), text.Trim(), true); }
            catch (Exception) { return defaultValue; }
        }

        private static string Attribute(XmlNode node, string attribute)
        {
            XmlAttribute xmlAttribute = node == null || node.Attributes == null ? null : node.Attributes[attribute];
            return xmlAttribute == null ? null : xmlAttribute.Value;
        }
    }

    /// <summary>
    /// The <see cref="XML"/> readers as extension methods on <see cref="XmlNode"/>; a null node gives the default.
    /// </summary>
    public static class XmlNodeExtensions
    {
        public static T GetAttributes<T>(this XmlNode node, string attribute, T defaultValue)
        {
            return XML.GetAttributes(node, attribute, defaultValue);
        }

        public static T ParseEnum<T>(this XmlNode node, string attribute, T defaultValue) where T : struct
        {
            return XML.ParseEnum(node, attribute, defaultValue);
        }
    }
}
