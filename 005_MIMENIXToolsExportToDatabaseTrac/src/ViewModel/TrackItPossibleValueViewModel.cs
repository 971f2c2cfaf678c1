using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    /// <summary>
    /// A value to choose: stored language-independent, shown in the user's language.
    /// </summary>
    public class TrackItPossibleValueViewModel
    {
        public TrackItPossibleValueViewModel(TrackItPossibleValue p_oPossibleValue, ParameterValueType? p_eValueType)
        {
            LanguageIndependentValue = p_oPossibleValue.Value;
            DisplayValue = p_eValueType == ParameterValueType.Modality
                ? ConverterUtilities.ModalityStoreStringToDisplayString(p_oPossibleValue.Value)
                : p_oPossibleValue.Value;
        }

        public string LanguageIndependentValue { get; }

        public string DisplayValue { get; }
    }
}
