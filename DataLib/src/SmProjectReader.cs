/*
 * Reads data back from an XML project document. The constructor loads the text and binds the
 * root's default namespace to a prefix, and XPath builds prefixed queries into the first set
 * element. ReadSpectra splits the first spectrum's interleaved values into frequency and
 * acceleration arrays. ReadTimeHistory returns the first acceleration record with its time step
 * and name. Both return false instead of throwing when a node is missing or a value fails to
 * parse, and both use the same whitespace tokenizer for their number lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace DataLib
{
	/// <summary>
	/// Builds an absolute path from parts: a string becomes a prefixed step, and anything else
	/// becomes a predicate. Starting from "/", the parts ("set", 1, "spectrums") give
	/// //smproj:set[1]/smproj:spectrums, which searches descendants from the document root.
	/// </summary>
	class XPath
	{
		string _xPath;

		public const string XmlNs = "smproj";

		#region Public Constructors
		public XPath(params object[] args)
		{
			// With no parts, the path is "/", which is the document root.
			_xPath = "/";
			if (args == null)
                return;

			foreach (object element in args)
				Add(element);
		}
		#endregion

		#region Public Methods
		public void Add(object node)
		{
            if (node is string)
                _xPath += string.Format("/{0}:{1}", XmlNs, node);
			else
				_xPath += string.Format("[{0}]", node);
		}

		#endregion

		#region Public Properties
		public override string ToString() { return _xPath; }

        static public implicit operator string(XPath path) => path.ToString();
        #endregion
    }

	public class SmProjectReader
	{
		#region Private Fields
		readonly XmlNamespaceManager _xmlnsManager;
		readonly XmlDocument _xmlDocument;
		#endregion

		#region Public Constructors
		public SmProjectReader(string xml)
		{
			_xmlDocument = new XmlDocument();
			_xmlDocument.LoadXml(xml);
			XmlAttribute xmlAttributeXmlns = _xmlDocument.DocumentElement.Attributes["xmlns"];
            // XPath 1.0 cannot match elements in a default namespace without a prefix, so a root
            // without an xmlns attribute is rejected here.
            if (xmlAttributeXmlns == null)
                throw new XmlException();

            _xmlnsManager = new XmlNamespaceManager(_xmlDocument.NameTable);
            _xmlnsManager.AddNamespace(XPath.XmlNs, xmlAttributeXmlns.Value);
		}
		#endregion

		#region Public Methods
		public bool ReadSpectra(out float[] freq, out float[] accel)
		{
			freq = accel = null;

			try
			{
				// Only the first spectrum of the first set is read.
				XmlElement xElementSpectrum = (XmlElement)_xmlDocument.SelectSingleNode(new XPath("set", 1, "spectrums", "spectrum"), _xmlnsManager);
				if (xElementSpectrum == null)
					return false;

				var values = DataArray(xElementSpectrum.InnerText).ToArray();
				// Values alternate between frequency and acceleration, so even positions are
				// frequencies. For example, "1 0.5 2 0.7 " gives freq {1, 2} and accel {0.5, 0.7}.
				freq = values.Where((f, i) => (i & 1) == 0).ToArray();
				accel = values.Where((a, i) => (i & 1) != 0).ToArray();
			}
			catch (Exception)
			{
				return false;
			}

			// An odd count makes freq one longer than accel. For example, three values give
			// lengths 2 and 1, so the result is false, but the arrays stay filled.
			return freq.Length > 0 && freq.Length == accel.Length;
		}

		/// <summary>
		/// step is passed by ref so it keeps the caller's value when time_step is missing. Once
		/// time_step parses, step is overwritten, even if a later check returns false.
		/// </summary>
		public bool ReadTimeHistory(out float[] accel, ref float step, out string name)
		{
			accel = null;
			name = null;
            try
			{
                XmlElement xmlElement = (XmlElement)_xmlDocument.SelectSingleNode(new XPath("set", 1, "accels", "accel"), _xmlnsManager);
                XmlAttribute xmlAttribute = xmlElement?.Attributes[SmProjectXmlAttributes.TimeStep];
                if (xmlAttribute == null) return false;
                step = float.Parse(xmlAttribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture);

                xmlAttribute = xmlElement.Attributes[SmProjectXmlAttributes.Name];
                if (xmlAttribute == null) return false;
                name = xmlAttribute.Value;

                // num_points only has to be present; its value is never compared with the number
                // of values read.
                xmlAttribute = xmlElement.Attributes[SmProjectXmlAttributes.NumPoints];
                if (xmlAttribute == null) return false;

                xmlElement = (XmlElement)xmlElement.SelectSingleNode(new XPath("data"), _xmlnsManager);
                if (xmlElement == null) return false;

                accel = DataArray(xmlElement.InnerText).ToArray();
            }
			catch(Exception)
			{ 
				return false; 
			}
			// An empty data element gives an empty array and therefore false.
			return accel.Length > 0;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Splits on tab, newline, carriage return and space, parsing each token in the invariant
		/// format the writer uses. A final token with no trailing whitespace is never yielded,
		/// which is why the writer puts a space after every value.
		/// </summary>
		static IEnumerable<float> DataArray(string str)
		{
			string val = string.Empty;
			foreach (char c in str)
			{
				switch (c)
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
						// Runs of whitespace yield nothing extra, because an empty token is
						// skipped.
						if (string.IsNullOrEmpty(val))
							continue;

						// A malformed token throws FormatException during enumeration. That is why
						// both callers call ToArray inside their try blocks.
						float retval = float.Parse(val, NumberStyles.Float, CultureInfo.InvariantCulture);
						val = string.Empty;
						yield return retval;
						continue;
				}

				val += c;
			}
		}
		#endregion
	}

	/// <summary>
	/// Holds the attribute names and fixed values shared by the writer and the reader. VersionValue
	/// and VersionDate go into the project header.
	/// </summary>
	struct SmProjectXmlAttributes
	{
		#region Public Constants
		public const int VersionValue = 3;
		public const string Version = "version";
		public const string Name = "name";
		public const string Damp = "damp";
		public const string Color = "color";
		public const string Width = "width";
		public const string Dash = "dash";
		public const string NumPoints = "num_points";
		public const string TimeStep = "time_step";
		public const string XmlNameSpace = "https://www.piping-tools.example/utilities/cvspecth.html";
		public const string UnitAccName = "UnitAccName";
		public const string UnitAccFact = "UnitAccFact";
		public const string UnitFrqName = "UnitFrqName";
		public const string UnitFrqFact = "UnitFrqFact";
		public static DateTime VersionDate { get => new DateTime(2020, 05, 12); }
		#endregion
	}
}
