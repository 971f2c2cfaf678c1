/*
 * Accepts only text that parses as a 32-bit integer under the binding culture's number format.
 * Null, non-string values and unparsable text all fail with the precision message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Validation {
    public class LongValidationRule : ValidationRule {
        public override ValidationResult Validate(object p_oValue, CultureInfo p_oCultureInfo) {
            string l_strErrorMessage = string.Format(MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.VALIDATION_PRECISION, "###");
            var l_oInput = p_oValue as string;
            if (l_oInput == null) {
                return new ValidationResult(false, l_strErrorMessage);
            }

            Int32 l_iValue;
            //If not successfull parse operation return error
            bool l_bTryParse = Int32.TryParse(l_oInput, System.Globalization.NumberStyles.Integer, p_oCultureInfo.NumberFormat, out l_iValue);
            if (!l_bTryParse) {
                return new ValidationResult(false, l_strErrorMessage);
            }
            return new ValidationResult(true, null);
        }
    }
}
