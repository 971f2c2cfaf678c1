using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Helpers shared by the converters.
    /// </summary>
    public abstract class ConverterBase
    {
        /// <summary>
        /// The MD5 hash of the UTF-8 text, as 32 lowercase hex digits.
        /// </summary>
        public static string CalculateMd5StringHash(string p_strText)
        {
            using (var l_oMd5 = MD5.Create())
            {
                var l_oHash = new StringBuilder();
                foreach (var l_bByte in l_oMd5.ComputeHash(Encoding.UTF8.GetBytes(p_strText)))
                    l_oHash.Append(l_bByte.ToString("x2"));
                return l_oHash.ToString();
            }
        }

        /// <summary>
        /// A parameter with the value in store format, checked against its value type (a double
        /// is rounded to the precision); null for a value that does not fit the type.
        /// </summary>
        public static Parameter CreateParameterFromTrackItPossibleValue(string p_strName, ParameterValueType? p_eValueType, string p_strUnitSymbol, string p_strValue, int? p_iPrecision)
        {
            if (string.IsNullOrWhiteSpace(p_strValue))
                return null;
            var l_strValue = p_strValue;
            switch (p_eValueType)
            {
                case ParameterValueType.Double:
                    if (!double.TryParse(p_strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var l_dValue))
                        return null;
                    l_strValue = (p_iPrecision.HasValue ? Math.Round(l_dValue, p_iPrecision.Value) : l_dValue).ToString("R", CultureInfo.InvariantCulture);
                    break;
                case ParameterValueType.Integer:
                    if (!long.TryParse(p_strValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                        return null;
                    break;
                case ParameterValueType.Boolean:
                    if (!bool.TryParse(p_strValue, out var l_bValue))
                        return null;
                    l_strValue = l_bValue.ToString();
                    break;
                case ParameterValueType.FieldSize:
                    if (!ConverterUtilities.CheckFieldSizeInput(p_strValue, CultureInfo.InvariantCulture))
                        return null;
                    break;
                case ParameterValueType.Modality:
                    if (!Enum.IsDefined(typeof(Modality), p_strValue))
                        return null;
                    break;
            }
            return new Parameter(new ParameterType(p_strName, p_strUnitSymbol), l_strValue);
        }
    }
}
