/*
 * Writes XML as UTF-8, indented four spaces per level. Reflection reads XmlTextWriter's private
 * "textWriter" and "top" fields, so derived writers can emit their own line breaks and indentation
 * on the underlying writer at the current depth.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace DataLib
{
    public class XmlProjectWriter : XmlTextWriter
    {
        private static readonly FieldInfo _infoTop;
        private static readonly FieldInfo _infoTextWriter;

        protected const int _maxXmlStringLength = 128;

        static XmlProjectWriter()
        {
            // The fields are looked up once per type and shared by every instance.
            _infoTextWriter = typeof(XmlTextWriter).GetField("textWriter", BindingFlags.Instance | BindingFlags.NonPublic);
            _infoTop = typeof(XmlTextWriter).GetField("top", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        protected XmlProjectWriter(string file) : base(file, System.Text.Encoding.UTF8)
        {
            Formatting = Formatting.Indented;
            IndentChar = ' ';
            Indentation = 4;
        }

        /// <summary>
        /// For example, level 3 with Indentation 4 gives 12 characters.
        /// </summary>
        protected int IndentLength { get { return IndentLevel * Indentation; } }

        protected int IndentLevel { get { return (int) _infoTop.GetValue(this); } }

        protected TextWriter TextWriter
        {
            get { return _infoTextWriter.GetValue(this) as TextWriter; }
        }

        protected void Indent(Boolean beforeEndElement)
        {
            TextWriter.WriteLine();
            // Writes a line break and then the indent. Before an end element, one level fewer is
            // used, so level 3 gives 8 spaces instead of 12.
            for (int i = (beforeEndElement ? IndentLevel - 1 : IndentLevel) * Indentation; i > 0; i--)
                TextWriter.Write(IndentChar);
        }
    }
}
