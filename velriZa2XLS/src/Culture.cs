/*
 * Holds the current culture's number, date and list-separator settings and parses doubles with one
 * retry after swapping a separator. The first TryParse always treats '.' as the decimal point on a
 * cloned format. The second uses the culture's own separator and also hands back the rewritten
 * string it tried.
 */
using System;
using System.Globalization;

namespace velriZa2XLS
{
    static class Culture
    {
        /// <summary>
        /// A static initializer runs once, so a later change to CurrentCulture is not seen by any
        /// of these methods.
        /// </summary>
        static CultureInfo culture = CultureInfo.CurrentCulture;
        static TextInfo txtinfo = culture.TextInfo;
        public static NumberFormatInfo GetNumFormatInfo()
        {
            return culture.NumberFormat;
        }
        public static DateTimeFormatInfo GetDTFormat()
        {
            return culture.DateTimeFormat;
        }
        public static string GetListSeparator()
        {

            return txtinfo.ListSeparator;
        }
        public static NumberStyles FloatNumberStyle()
        {
            return NumberStyles.Float;
        }

        public static bool TryParse(string str, out double res)
        {
            // The current culture's format info is usually read-only and is shared by the whole
            // process, so '.' is set on a copy of it.
            NumberFormatInfo format = (NumberFormatInfo)GetNumFormatInfo().Clone();
            format.NumberDecimalSeparator = ".";
            string parsed = null;
            // A null str fails this parse and then throws at the Contains call below.
            if (!System.Double.TryParse(str, FloatNumberStyle(), format, out res))
            { 
                // Rewrites the first kind of separator found to '.' and parses once more; a string
                // containing both '.' and ',' only has its dots replaced.
                if(str.Contains("."))
                {
                    parsed = str.Replace(".", format.NumberDecimalSeparator);
                }
                else if (str.Contains(","))
                {
                    parsed = str.Replace(",", format.NumberDecimalSeparator);
                }
            }
            if (parsed != null)
            {
                return System.Double.TryParse(parsed, FloatNumberStyle(), format, out res);
            }
            else
            {
                // Reached when the first parse succeeded or no separator was found, so res is
                // simply produced again.
                return System.Double.TryParse(str, FloatNumberStyle(), format, out res);
            }
        }
        public static bool TryParse(string str, out double res, out string parsed)
        {
            parsed = null;
            // Example with a culture whose separator is ',': "3.5" fails here under
            // NumberStyles.Float, becomes "3,5", and the second parse yields 3.5.
            if (!System.Double.TryParse(str, FloatNumberStyle(), GetNumFormatInfo(), out res))
            {
                if (str.Contains("."))
                {
                    parsed = str.Replace(".", GetNumFormatInfo().NumberDecimalSeparator);
                }
                else if (str.Contains(","))
                {
                    parsed = str.Replace(",", GetNumFormatInfo().NumberDecimalSeparator);
                }
            }
            if (parsed != null)
            {
                return System.Double.TryParse(parsed, FloatNumberStyle(), GetNumFormatInfo(), out res);
            }
            else
            {
                // Without a rewrite, parsed stays null for the caller.
                return System.Double.TryParse(str, FloatNumberStyle(), GetNumFormatInfo(), out res);
            }
        }
    }
}
