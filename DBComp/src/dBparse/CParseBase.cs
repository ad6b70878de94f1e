using System;
using System.Xml;

namespace DBComp.dBparse
{
    /// <summary>
    /// Base class of the database file parsers (CParseIndex, CParseClipDescriptor): reads the
    /// values of a descriptor element's children, by local name.
    /// </summary>
    class CParseBase
    {
        /// <summary>The first descendant of parent named name, or null.</summary>
        protected static XmlElement Find(XmlNode parent, string name)
        {
            return (XmlElement)parent.SelectSingleNode(".//*[local-name()='" + name + "']");
        }

        /// <summary>The text of the child, or null when the child is missing.</summary>
        protected static string Text(XmlNode parent, string name)
        {
            XmlElement e = Find(parent, name);
            return e == null ? null : e.InnerText.Trim();
        }

        /// <summary>A decimal value (ids, counts, rates); a missing child gives 0.</summary>
        protected static uint Dec(XmlNode parent, string name)
        {
            string text = Text(parent, name);
            return String.IsNullOrEmpty(text) ? 0 : UInt32.Parse(text);
        }

        /// <summary>A type field written as hexadecimal digits ("01"); a missing child gives 0.</summary>
        protected static byte Hex(XmlNode parent, string name)
        {
            string text = Text(parent, name);
            return String.IsNullOrEmpty(text) ? (byte)0 : Convert.ToByte(text, 16);
        }
    }
}
