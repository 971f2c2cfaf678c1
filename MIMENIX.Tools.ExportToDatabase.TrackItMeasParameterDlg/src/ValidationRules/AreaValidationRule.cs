/*
 * Checks that a WPF binding value is an area of two numbers joined by a lowercase x, such as "2x3"
 * or "2 x 3". Null fails, blank text passes, and each side must parse as a floating-point number
 * under the German, English or binding culture's number format, tried in that order. Every failure
 * returns the same message, which shows a sample pattern built with the binding culture's decimal
 * separator.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ValidationRules
{
    /// <summary>
    /// Validates the area string property, which needs to fulfill the 1x1 format 
    /// </summary>
    /// <seealso cref="System.Windows.Controls.ValidationRule" />
    public class AreaValidationRule : ValidationRule
    {
        /// <summary>
        /// When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <param name="p_oValue">The value from the binding target to check.</param>
        /// <param name="p_oCultureInfo">The culture to use in this rule.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult" /> object.
        /// </returns>
        public override ValidationResult Validate(object p_oValue, CultureInfo p_oCultureInfo)
        {
            var decimalSeparator = p_oCultureInfo.NumberFormat.NumberDecimalSeparator;
            // Built once before any check, so every failing branch returns the same text.
            var errorString = string.Format(Resources.VALIDATION_AREA, string.Format("##{0}#x##{1}#", decimalSeparator, decimalSeparator));

            var area = p_oValue as string;
            if (area == null)
            {
                return new ValidationResult(false, errorString);
            }

            // Empty or whitespace-only text is valid, so the field may stay blank.
            if (string.IsNullOrWhiteSpace(area))
            {
                return new ValidationResult(true, null);
            }

            // Only a lowercase x splits, so "2X3" yields one part and "2x3x4" three, and both fail
            // the count check.
            var parts = area.Split('x');
            if (parts.Length != 2)
            {
                return new ValidationResult(false, errorString);
            }

            double val;
            var ciDE = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            var ciEN = CultureInfo.GetCultureInfoByIetfLanguageTag("en");
            // The || chain stops at the first format that parses. The parsed value in val is never
            // used, since only success matters. Trim lets spaces surround the x.
            bool isParsingFirstPartOk = double.TryParse(parts[0].Trim(), System.Globalization.NumberStyles.Float, ciDE.NumberFormat, out val)
                                    || double.TryParse(parts[0].Trim(), System.Globalization.NumberStyles.Float, ciEN.NumberFormat, out val)
                                    || double.TryParse(parts[0].Trim(), System.Globalization.NumberStyles.Float, p_oCultureInfo.NumberFormat, out val);
            if (!isParsingFirstPartOk)
            {
                return new ValidationResult(false, errorString);
            }

            // The second side gets the same three-format check, in the same order.
            bool isParsingSecondPartOk = double.TryParse(parts[1].Trim(), System.Globalization.NumberStyles.Float, ciDE.NumberFormat, out val)
                                         || double.TryParse(parts[1].Trim(), System.Globalization.NumberStyles.Float, ciEN.NumberFormat, out val)
                                         || double.TryParse(parts[1].Trim(), System.Globalization.NumberStyles.Float, p_oCultureInfo.NumberFormat, out val);
            if (!isParsingSecondPartOk)
            {
                return new ValidationResult(false, errorString);
            }

            return new ValidationResult(true, null);
        }
    }
}
