using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Conversions shared by the converters and the parameter dialog. Store strings are in the
    /// invariant culture, display strings in the user's; a field size is "width x length" written
    /// as "10x12.5", a modality is stored by its member name and shown by its display name.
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

        public static bool CheckBooleanInput(string p_strInput) => bool.TryParse(p_strInput, out _);

        public static bool CheckLongInput(string p_strInput, CultureInfo p_oCulture) =>
            long.TryParse(p_strInput, NumberStyles.Integer, p_oCulture, out _);

        public static bool CheckDoubleInput(string p_strInput, CultureInfo p_oCulture) =>
            double.TryParse(p_strInput, NumberStyles.Float, p_oCulture, out _);

        public static bool CheckFieldSizeInput(string p_strInput, CultureInfo p_oCulture) =>
            FieldSizeDisplayStringToStoreString(p_strInput, p_oCulture) != string.Empty;

        /// <summary>
        /// The stored number in the culture, with Precision decimals when one is given.
        /// </summary>
        public static string DoubleStoreStringToDisplayString(string p_strStore, CultureInfo p_oCulture, int? p_iPrecision)
        {
            var l_dValue = double.Parse(p_strStore, NumberStyles.Float, CultureInfo.InvariantCulture);
            return p_iPrecision.HasValue ? l_dValue.ToString("F" + p_iPrecision.Value, p_oCulture) : l_dValue.ToString(p_oCulture);
        }

        /// <summary>
        /// The number typed in the culture as store string; empty when it is no number.
        /// </summary>
        public static string DoubleDisplayStringToStoreString(string p_strDisplay, CultureInfo p_oCulture)
        {
            return double.TryParse(p_strDisplay, NumberStyles.Float, p_oCulture, out var l_dValue)
                ? l_dValue.ToString("R", CultureInfo.InvariantCulture)
                : string.Empty;
        }

        public static string FieldSizeStoreStringToDisplayString(string p_strStore, CultureInfo p_oCulture)
        {
            return string.Join("x", p_strStore.Split('x').Select(s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(p_oCulture)));
        }

        /// <summary>
        /// A field size typed as "10x10", "2,5x2.5" (either decimal separator) as store string;
        /// empty when it is none.
        /// </summary>
        public static string FieldSizeDisplayStringToStoreString(string p_strDisplay, CultureInfo p_oCulture)
        {
            var l_astrParts = (p_strDisplay ?? string.Empty).Split('x');
            var l_adValues = new double[l_astrParts.Length];
            for (var i = 0; i < l_astrParts.Length; i++)
            {
                if (!double.TryParse(l_astrParts[i].Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out l_adValues[i]))
                    return string.Empty;
            }
            return l_adValues.Length == 2 ? string.Join("x", l_adValues.Select(d => d.ToString("R", CultureInfo.InvariantCulture))) : string.Empty;
        }

        public static string ModalityStoreStringToDisplayString(string p_strStore)
        {
            return Enum.TryParse(p_strStore, out Modality l_eModality) ? DisplayName(l_eModality) : p_strStore;
        }

        public static string ModalityDisplayStringToStoreString(string p_strDisplay)
        {
            var l_oModalities = Enum.GetValues(typeof(Modality)).Cast<Modality>();
            return l_oModalities.Where(m => string.Equals(DisplayName(m), p_strDisplay, StringComparison.CurrentCultureIgnoreCase))
                .Select(m => m.ToString()).FirstOrDefault() ?? p_strDisplay;
        }

        public static byte[] ReadFileIntoByteArray(string p_strFileName) => File.ReadAllBytes(p_strFileName);

        private static string DisplayName(Modality p_eModality) =>
            typeof(Modality).GetField(p_eModality.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false).Cast<DisplayAttribute>().Single().Name;
    }
}
