// Stand-in for the maker's MIMENIX.Framework library, which cannot be had: comparison, date and
// measurement-data helpers that the project calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MIMENIX.Framework
{
    public static class CompareTools
    {
        public static bool IsEqual(float p_fFirst, float p_fSecond) => IsEqual(p_fFirst, p_fSecond, 1e-5);

        public static bool IsEqual(double p_dFirst, double p_dSecond, double p_dTolerance) => Math.Abs(p_dFirst - p_dSecond) <= p_dTolerance;
    }
}

namespace MIMENIX.Framework.Conversion
{
    public static class DateConversion
    {
        /// <summary>
        /// A measurement date as the scans files write it, e.g. "2024-03-05 10:20:30".
        /// </summary>
        public static DateTime ToDateTime(this string p_strDate) => DateTime.Parse(p_strDate, CultureInfo.InvariantCulture);
    }
}

namespace MIMENIX.Framework.MeasData
{
    public static class MeasDataHelper
    {
        /// <summary>
        /// Splits "Name 1.2.3" into the name and the version; a name without a version gives null.
        /// </summary>
        public static void GetProductNameAndVersion(string p_strProgramName, out string p_strName, out Version p_oVersion)
        {
            var l_iSpace = p_strProgramName.LastIndexOf(' ');
            if (l_iSpace > 0 && Version.TryParse(p_strProgramName.Substring(l_iSpace + 1), out p_oVersion))
            {
                p_strName = p_strProgramName.Substring(0, l_iSpace);
                return;
            }
            p_strName = p_strProgramName;
            p_oVersion = null;
        }

        /// <summary>
        /// The chamber numbers of a list such as "3;17, 40".
        /// </summary>
        public static IList<int> GetDeactivatedChambers(string p_strChambers)
        {
            return (p_strChambers ?? string.Empty).Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToList();
        }
    }
}
