using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Xml.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// Reading of the catalogue data (XML): attributes hold the values, absent ones give 0 / false.
    /// </summary>
    internal static class CatalogXml
    {
        internal static int Int(this XElement e, string name) => (int?)e.Attribute(name) ?? 0;

        internal static bool Bool(this XElement e, string name) => (bool?)e.Attribute(name) ?? false;

        internal static string Name(this XElement e) => (string)e.Attribute("Name");

        /// <returns>the attributes of e by name; empty when e is null</returns>
        internal static Dictionary<string, string> AttributeMap(this XElement e)
        {
            return e == null ? new Dictionary<string, string>() : e.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
        }

        internal static T Optional<T>(XElement e, Func<XElement, T> create) where T : class => e == null ? null : create(e);

        /// <summary>
        /// Turns an element into an ExpandoObject tree: a text-only element becomes its string; otherwise its
        /// attributes go to an "XmlAttributes" dictionary and each child element to a member of its name
        /// (a List&lt;object&gt; when the name is repeated).
        /// </summary>
        internal static object ToExpando(XElement e)
        {
            if (!e.HasAttributes && !e.HasElements)
            {
                return e.Value;
            }

            IDictionary<string, object> result = new ExpandoObject();
            if (e.HasAttributes)
            {
                IDictionary<string, object> attributes = new ExpandoObject();
                foreach (XAttribute a in e.Attributes())
                {
                    attributes[a.Name.LocalName] = a.Value;
                }

                result["XmlAttributes"] = attributes;
            }

            foreach (var group in e.Elements().GroupBy(c => c.Name.LocalName))
            {
                List<object> items = group.Select(ToExpando).ToList();
                result[group.Key] = items.Count > 1 ? (object)items : items[0];
            }

            return result;
        }
    }
}
