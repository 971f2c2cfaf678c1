using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties
{
   /// <summary>
   /// Strongly typed access to the localized resources.
   /// </summary>
   [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
   [DebuggerNonUserCode]
   public class Resources
   {
      private static ResourceManager resourceMan;
      private static CultureInfo resourceCulture;

      internal Resources()
      {
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public static ResourceManager ResourceManager
      {
         get
         {
            if (resourceMan == null)
               resourceMan = new ResourceManager("MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties.Resources", typeof(Resources).Assembly);

            return resourceMan;
         }
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public static CultureInfo Culture
      {
         get { return resourceCulture; }
         set { resourceCulture = value; }
      }

      public static string BUTTON_Accept => ResourceManager.GetString("BUTTON_Accept", resourceCulture);

      public static string BUTTON_Cancel => ResourceManager.GetString("BUTTON_Cancel", resourceCulture);

      public static string BUTTON_EditUnits => ResourceManager.GetString("BUTTON_EditUnits", resourceCulture);

      public static string BUTTON_New => ResourceManager.GetString("BUTTON_New", resourceCulture);

      public static string BUTTON_OK => ResourceManager.GetString("BUTTON_OK", resourceCulture);

      public static string CBOX_ITEM_NewEntry => ResourceManager.GetString("CBOX_ITEM_NewEntry", resourceCulture);

      public static string CBOX_ITEM_NewUnitDescription => ResourceManager.GetString("CBOX_ITEM_NewUnitDescription", resourceCulture);

      public static string CBOX_ITEM_NewUnitSymbol => ResourceManager.GetString("CBOX_ITEM_NewUnitSymbol", resourceCulture);

      public static string CONTEXT_MENUITEM_CreateUnit => ResourceManager.GetString("CONTEXT_MENUITEM_CreateUnit", resourceCulture);

      public static string CONTEXT_MENUITEM_DeleteUnit => ResourceManager.GetString("CONTEXT_MENUITEM_DeleteUnit", resourceCulture);

      public static string CONTEXT_MENUITEM_ShowMeasurementParameterProperties => ResourceManager.GetString("CONTEXT_MENUITEM_ShowMeasurementParameterProperties", resourceCulture);

      public static string DGRID_COLHEADER_Comment => ResourceManager.GetString("DGRID_COLHEADER_Comment", resourceCulture);

      public static string DGRID_COLHEADER_DecPlaces => ResourceManager.GetString("DGRID_COLHEADER_DecPlaces", resourceCulture);

      public static string DGRID_COLHEADER_Name => ResourceManager.GetString("DGRID_COLHEADER_Name", resourceCulture);

      public static string DGRID_COLHEADER_Unit => ResourceManager.GetString("DGRID_COLHEADER_Unit", resourceCulture);

      public static string DGRID_COLHEADER_UNITABBR => ResourceManager.GetString("DGRID_COLHEADER_UNITABBR", resourceCulture);

      public static string DGRID_COLHEADER_UNITNAME => ResourceManager.GetString("DGRID_COLHEADER_UNITNAME", resourceCulture);

      public static string DGRID_COLHEADER_ValueType => ResourceManager.GetString("DGRID_COLHEADER_ValueType", resourceCulture);

      public static string DGRID_ERROR_RowValidationError => ResourceManager.GetString("DGRID_ERROR_RowValidationError", resourceCulture);

      public static string DGRID_ERROR_RowValidationGeneralError => ResourceManager.GetString("DGRID_ERROR_RowValidationGeneralError", resourceCulture);

      public static string DGRID_GROUPING_Templates => ResourceManager.GetString("DGRID_GROUPING_Templates", resourceCulture);

      public static string DGRID_GROUPING_UserDefined => ResourceManager.GetString("DGRID_GROUPING_UserDefined", resourceCulture);

      public static string GROUPBOX_PredefinedUnits => ResourceManager.GetString("GROUPBOX_PredefinedUnits", resourceCulture);

      public static string GROUPBOX_UserDefinedUnits => ResourceManager.GetString("GROUPBOX_UserDefinedUnits", resourceCulture);

      public static string HINT_ExamplesLocalhost => ResourceManager.GetString("HINT_ExamplesLocalhost", resourceCulture);

      public static string HINT_ExamplesPort => ResourceManager.GetString("HINT_ExamplesPort", resourceCulture);

      public static string MSGBOX_TEXT_Reset => ResourceManager.GetString("MSGBOX_TEXT_Reset", resourceCulture);

      public static string MSGBOX_TEXT_SaveDialog => ResourceManager.GetString("MSGBOX_TEXT_SaveDialog", resourceCulture);

      public static string MSGBOX_TEXT_StillInvalidInputs => ResourceManager.GetString("MSGBOX_TEXT_StillInvalidInputs", resourceCulture);

      public static string MSGBOX_TEXT_TestversionDisclaimer => ResourceManager.GetString("MSGBOX_TEXT_TestversionDisclaimer", resourceCulture);

      public static string MSGBOX_TEXT_UnsavedChanges => ResourceManager.GetString("MSGBOX_TEXT_UnsavedChanges", resourceCulture);

      public static string TEXTBLOCK_IPAddress => ResourceManager.GetString("TEXTBLOCK_IPAddress", resourceCulture);

      public static string TEXTBLOCK_Port => ResourceManager.GetString("TEXTBLOCK_Port", resourceCulture);

      public static string TOOLTIP_CreateNewMeasurementParameter => ResourceManager.GetString("TOOLTIP_CreateNewMeasurementParameter", resourceCulture);

      public static string TOOLTIP_EditUnits => ResourceManager.GetString("TOOLTIP_EditUnits", resourceCulture);

      public static string TOOLTIP_ResetBeamDoseToDefault => ResourceManager.GetString("TOOLTIP_ResetBeamDoseToDefault", resourceCulture);

      public static string TOOLTIP_ResetBeamScanToDefault => ResourceManager.GetString("TOOLTIP_ResetBeamScanToDefault", resourceCulture);

      public static string TOOLTIP_ResetEpidSoftToDefault => ResourceManager.GetString("TOOLTIP_ResetEpidSoftToDefault", resourceCulture);

      public static string TOOLTIP_ResetIsoCheckEpidToDefault => ResourceManager.GetString("TOOLTIP_ResetIsoCheckEpidToDefault", resourceCulture);

      public static string TOOLTIP_ResetMultiCheckToDefault => ResourceManager.GetString("TOOLTIP_ResetMultiCheckToDefault", resourceCulture);

      public static string TOOLTIP_ResetNomexToDefault => ResourceManager.GetString("TOOLTIP_ResetNomexToDefault", resourceCulture);

      public static string TOOLTIP_ResetPQASoftToDefault => ResourceManager.GetString("TOOLTIP_ResetPQASoftToDefault", resourceCulture);

      public static string TOOLTIP_ResetQuickCheckToDefault => ResourceManager.GetString("TOOLTIP_ResetQuickCheckToDefault", resourceCulture);

      public static string TOOLTIP_ResetVeriSoftToDefault => ResourceManager.GetString("TOOLTIP_ResetVeriSoftToDefault", resourceCulture);

      public static string VALIDATION_PRECISION => ResourceManager.GetString("VALIDATION_PRECISION", resourceCulture);

      public static string WINDOW_TITLE => ResourceManager.GetString("WINDOW_TITLE", resourceCulture);

      public static string WINDOW_TITLE_UNITS => ResourceManager.GetString("WINDOW_TITLE_UNITS", resourceCulture);
   }
}
