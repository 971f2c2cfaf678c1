using System;
using System.Collections.Generic;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Conversions shared by the converters and the parameter dialog.
    /// </summary>
    public static class ConverterUtilities
    {
        /// <summary>
        /// The values as little-endian IEEE doubles, one after the other, in Base64.
        /// </summary>
        public static string ConvertDoubleListToBase64String(IList<double> p_oValues)
        {
            return Convert.ToBase64String(p_oValues.SelectMany(BitConverter.GetBytes).ToArray());
        }
    }
}
