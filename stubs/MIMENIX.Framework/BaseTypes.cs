// Stand-in for the maker's MIMENIX.Framework library, which cannot be had.
using System.Globalization;

namespace MIMENIX.Framework.Conversion
{
    public static class BaseTypes
    {
        /// <summary>
        /// Parses a number as the measurement files write it: invariant format, with a point or
        /// a comma as decimal separator. Throws FormatException for anything else.
        /// </summary>
        public static double ToDouble(string p_strValue)
        {
            return double.Parse(p_strValue.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
