/*
 * Validates a whole edited unit row, passed as a BindingGroup, against the units of the
 * UnitEditorViewModel behind TrackitUnitsProxy. Every result, valid or not, is sent through the
 * MVVM Light default messenger before it is returned, so recipients registered for
 * ValidationResult follow the row state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Validation {
   public class UniqueUnitValidation : ValidationRule {
      public BindingProxyTrackItUnits TrackitUnitsProxy { get; set; }

      public override ValidationResult Validate(object p_oValue, CultureInfo p_oCultureInfo) {
         if (p_oValue != null) {
            try {
               var l_oBindingGroup = (BindingGroup)p_oValue;
               if (l_oBindingGroup.Items[0] is TrackItUnit) {
                  var incomingUnit = (TrackItUnit)l_oBindingGroup.Items[0];
                  // A unit clashes when its symbol or its description equals the incoming one,
                  // ignoring case. More than one match is required, so the edited unit matching
                  // itself, when it sits in the collection, still passes. Example: with units "m"
                  // and "M" in the collection, the incoming "m" row gives two matches and fails.
                  if (((UnitEditorViewModel)TrackitUnitsProxy.TrackItUnitData).TrackItUnits?.Where(x => String.Equals(x.UnitSymbol, incomingUnit?.UnitSymbol, StringComparison.CurrentCultureIgnoreCase) || String.Equals(x.Description, incomingUnit?.Description, StringComparison.CurrentCultureIgnoreCase)).Count() > 1) {
                     ValidationResult l_oResult = new ValidationResult(false, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
                     Messenger.Default.Send(l_oResult);
                     return l_oResult;
                  }
               }
               // Units with no clash pass, and so do rows whose first item is not a TrackItUnit.
               Messenger.Default.Send(ValidationResult.ValidResult);
               return ValidationResult.ValidResult;
            } catch (Exception) {
               ValidationResult l_oResult = new ValidationResult(false, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationError);
               Messenger.Default.Send(l_oResult);
               return l_oResult;
            }
         }
         // A null value gets the general error message rather than the row error.
         ValidationResult l_oGeneralError = new ValidationResult(false, MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources.DGRID_ERROR_RowValidationGeneralError);
         Messenger.Default.Send(l_oGeneralError);
         return l_oGeneralError;
      }
   }
}
