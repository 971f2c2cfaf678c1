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
        #region constructor/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackItPossibleValueViewModel"/> class.
        /// </summary>
        /// <param name="p_oPossibleValue">The possible value of the database.</param>
        /// <param name="p_eValueType">The value type of its parameter.</param>
        public TrackItPossibleValueViewModel(TrackItPossibleValue p_oPossibleValue, ParameterValueType? p_eValueType)
        {
            LanguageIndependentValue = p_oPossibleValue.Value;
            DisplayValue = p_eValueType == ParameterValueType.Modality
                ? ConverterUtilities.ModalityStoreStringToDisplayString(p_oPossibleValue.Value)
                : p_oPossibleValue.Value;
        }
        #endregion

        #region properties

        #region public
        /// <summary>
        /// Gets the value as it is stored.
        /// </summary>
        public string LanguageIndependentValue { get; }

        /// <summary>
        /// Gets the value as it is shown.
        /// </summary>
        public string DisplayValue { get; }
        #endregion public

        #endregion properties
    }
}
