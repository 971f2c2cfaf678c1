/*
 * Rejects a parameter name when any TrackItParameterViewModel in the bound view source already has
 * an OriginalParameter with exactly that name. The == comparison is case-sensitive and ordinal.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Validation {
   [ExcludeFromCodeCoverage]
   public class UniqueParameterNameValidation : ValidationRule {
      #region Properties

      public System.Windows.Data.CollectionViewSource TrackitParameterViewSource { get; set; }

      #endregion

      #region Methods

      public override ValidationResult Validate(object p_oValue, CultureInfo p_oCultureInfo) {
         var l_strInput = p_oValue as string;
         if (l_strInput == null) {
            return new ValidationResult(false, ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
         }

         try {
            // The direct cast requires Source to be an
            // ObservableCollection<TrackItParameterViewModel>. Any other type throws, and the
            // catch turns that, or a null TrackitParameterViewSource, into the row error. A null
            // Source gives null, the lifted comparison null > 0 is false, and the name is
            // accepted.
            var trackItParameters = (System.Collections.ObjectModel.ObservableCollection<TrackItParameterViewModel>)TrackitParameterViewSource.Source;
            if (trackItParameters?.Where(x => x.OriginalParameter.Name == l_strInput).Count() > 0) {
               return new ValidationResult(false, ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
            }
            return ValidationResult.ValidResult;
         } catch (Exception) {
            return new ValidationResult(false, ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
         }
      }

      #endregion
   }
}
