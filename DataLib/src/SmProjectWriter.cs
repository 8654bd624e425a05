/*
 * Writes the XML project format that SmProjectReader parses, building on an XML writer base class.
 * WriteStartDocument emits the namespaced project root, a version comment and a parameters block
 * filled from fixed values. Callers then nest set, accels and spectrums groups, each with matching
 * start and end calls, and write records from native float buffers. In the data lists, numbers are
 * written in invariant format with a space after each one, and a new line is started through
 * Indent(false) when the running width would pass _maxXmlStringLength.
 */
using System;
using System.Globalization;

namespace DataLib
{
	public class SmProjectWriter : XmlProjectWriter
	{
		#region Public Methods
		public SmProjectWriter(string file)
			: base(file)
        { }

        public void WriteStartSet(string name)
		{
			WriteStartElement("set");
			WriteAttributeString(SmProjectXmlAttributes.Name, name);
		}

		public void WriteEndSet() { WriteEndElement(); }

		public void WriteStartAccels() { WriteStartElement("accels"); }

		public void WriteEndAccels() { WriteEndElement(); }

		public void WriteStartSpectrums() { WriteStartElement("spectrums"); }

		public void WriteEndSpectrums() { WriteEndElement(); }

		/// <summary>
		/// Leaves the project element open for the sets that follow.
		/// </summary>
		public override void WriteStartDocument()
		{
			base.WriteStartDocument();
			WriteStartElement("project");
			// The reader rejects a root without this xmlns attribute and binds its value to its
			// query prefix.
			WriteAttributeString("xmlns", SmProjectXmlAttributes.XmlNameSpace);
			WriteAttributeString(SmProjectXmlAttributes.Version, SmProjectXmlAttributes.VersionValue.ToString());
			WriteComment(string.Format("XSD Version release date {0:d}", SmProjectXmlAttributes.VersionDate));

			WriteStartElement("parameters");
			WriteElementString("time_step", TimeStep.ToString(CultureInfo.InvariantCulture));
			WriteElementString("duration", Duration.ToString());
			WriteElementString("rise", Rise.ToString());
			WriteElementString("decay", Decay.ToString());
			WriteElementString("cutoff", Cutoff.ToString());
			WriteElementString("num_iter", NumIter.ToString());
			WriteElementString("random_seed", RandomSeed.ToString());
			WriteEndElement();
		}
  
		void WriteUnitAttributes()
		{
			WriteAttributeString(SmProjectXmlAttributes.UnitAccName, UnitAccName);
			WriteAttributeString(SmProjectXmlAttributes.UnitAccFact, UnitAccFact.ToString(CultureInfo.InvariantCulture));
			WriteAttributeString(SmProjectXmlAttributes.UnitFrqName, UnitFrqName);
			WriteAttributeString(SmProjectXmlAttributes.UnitFrqFact, UnitFrqFact.ToString());
		}

        /// <summary>
        /// Both buffers must hold at least numPoints floats. Accelerations are scaled by mult and
        /// frequencies are not. The pairs go straight into the spectrum's text, with no data child,
        /// which is where the reader looks for them.
        /// </summary>
        unsafe public void WriteSpectrum(float* pFreq, float* pAccel, int numPoints, string name, float damp, float mult)
		{
			WriteStartElement("spectrum");
			WriteAttributeString(SmProjectXmlAttributes.Name, name);
			WriteAttributeString(SmProjectXmlAttributes.Damp, damp.ToString(CultureInfo.InvariantCulture));
			WriteUnitAttributes();
			WriteWhitespace(" ");

			// actualLength tracks the width of the current line. With a limit of 80, a line at 76
			// and the pair "1.5 0.25 " (9 characters) gives 85, which is over 80, so a new line
			// starts before the pair is written.
			int actualLength = IndentLength;
			Indent(false);
			for (int i = 0; i < numPoints; ++i)
			{
				// Numbers are written in the invariant format, so the file reads the same in any
				// culture.
				var str = string.Format(CultureInfo.InvariantCulture, "{0} {1} ", pFreq[i], pAccel[i] * mult);
				int length = str.Length;
				if (_maxXmlStringLength < actualLength + length)
				{
					Indent(false);
					actualLength = IndentLength;
				}

				WriteRaw(str);
				actualLength += length;
			}
			Indent(true);
			WriteEndElement();
		}

        /// <summary>
        /// Time step and count become attributes, both of which the reader requires. The values go
        /// into a nested data element, so the two WriteEndElement calls at the end close data and
        /// then accel.
        /// </summary>
        unsafe public void WriteAccel(float* pData, int numPoints, string name, float step, float mult)
        {
			WriteStartElement("accel");
			WriteAttributeString(SmProjectXmlAttributes.Name, name);
			WriteAttributeString(SmProjectXmlAttributes.TimeStep, step.ToString(CultureInfo.InvariantCulture));
			WriteAttributeString(SmProjectXmlAttributes.NumPoints, numPoints.ToString());
			WriteUnitAttributes();
			WriteStartElement("data");
            WriteWhitespace(" ");
            Indent(false);

            int actualLength = IndentLength;
            for (int i = 0; i < numPoints; ++i)
            {
                // With mult 2 and a sample of 0.5, this writes "1 ".
                var str = string.Format(CultureInfo.InvariantCulture, "{0} ", pData[i] * mult);
                int length = str.Length;
				// Unlike the spectrum loop, this breaks when the total equals the limit as well as
				// when it exceeds it.
				if (_maxXmlStringLength <= actualLength + length)
				{
					Indent(false);
					actualLength = IndentLength;
				}

				WriteRaw(str);
                actualLength += length;
            }
            Indent(true);
            WriteEndElement();
			WriteEndElement();
		}
		#endregion

		#region Private Properties
		/// <summary>
		/// These fixed values fill the header's parameters block, and SmProjectReader reads none of
		/// them.
		/// </summary>
		float TimeStep { get => 0.01f; }
		float Duration { get => 20; }
		float Rise { get => 4; }
		float Decay { get => 7; }
		int Cutoff { get => 25; }
		int NumIter { get => 10; }
		int RandomSeed { get => 123; }
		string UnitAccName { get => "g"; }
		float UnitAccFact { get => 0.10197f; }
		string UnitFrqName { get => "Hz"; }
		float UnitFrqFact { get => 1.0f; }
		#endregion
	}
}
