using System;
using System.Xml;
using log4net;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Tools.ExportToDatabase.Converter.MultiCheckToTrackIt
{
    class Statistic
    {
        #region construction

        /// <summary>
        /// Nullable numbers start as null, meaning not found in the file; the two texts start empty
        /// so that MultiCheckMeasurement.CalculateHashCode can append ProtocolName even when the
        /// file has none.
        /// </summary>
        public Statistic()
        {
            CaxDoseDeviation = null;
            Flatness2D = null;
            WedgeAngle = null;
            SymmetryInplane = null;
            SymmetryCrossplane = null;
            HomogeneityInplane = null;
            HomogeneityCrossplane = null;
            UnflatnessCrossplane = null;
            UnflatnessInplane = null;
            UserComment = String.Empty;
            ProtocolName = String.Empty;
            BqFactor = null;
            LinearAbsorptionCoefficient = null;
        }

        #endregion construction

        #region properties

        public double? CaxDoseDeviation { get; set; }

        public double? Flatness2D { get; set; }

        public double? WedgeAngle { get; set; }

        public double? SymmetryInplane { get; set; }

        public double? SymmetryCrossplane { get; set; }

        public double? HomogeneityInplane { get; set; }

        public double? HomogeneityCrossplane { get; set; }

        public double? UnflatnessCrossplane { get; set; }

        public double? UnflatnessInplane { get; set; }

        public string UserComment { get; set; }

        public double? BqFactor { get; set; }

        public string ProtocolName { get; set; }

        public double? LinearAbsorptionCoefficient { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Returns true once the children of the single Content element are processed, even if none
        /// matched; returns false when Content is missing or repeated, or when any exception
        /// occurs.
        /// </summary>
        public bool ImportFromXml(string p_strFileName)
        {
            var oDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            oDocument.XmlResolver = null;
            try
            {
                oDocument.Load(p_strFileName);
                XmlNodeList oContentNodes = oDocument.GetElementsByTagName(MultiCheckConverterConstants.NODE_CONTENT);
                // Zero or several Content elements return false without a log entry and leave all
                // properties unchanged.
                if (oContentNodes.Count != 1)
                {
                    return false;
                }

                // Only direct children are examined; unknown names are skipped, and a name that
                // appears twice keeps its last value.
                foreach (XmlNode node in oContentNodes[0].ChildNodes)
                {
                    switch (node.Name)
                    {
                        case MultiCheckConverterConstants.NODE_CAX_DOSE_DEVIATION:
                            CaxDoseDeviation = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_FLATNESS2_D:
                            Flatness2D = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_WEDGE_ANGLE:
                            WedgeAngle = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_SYMMETRY_INPLANE:
                            SymmetryInplane = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_SYMMETRY_CROSSPLANE:
                            SymmetryCrossplane = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_HOMOG_INPLANE:
                            HomogeneityInplane = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_HOMOG_CROSSPLANE:
                            HomogeneityCrossplane = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_UNFLATNESS_CROSSPLANE:
                            UnflatnessCrossplane = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_UNFLATNESS_INPLANE:
                            UnflatnessInplane = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        case MultiCheckConverterConstants.NODE_USER_COMMENT:
                            UserComment = node.InnerText;
                            break;
                        case MultiCheckConverterConstants.NODE_NORM_PROTOCOL_NAME:
                            ProtocolName = node.InnerText;
                            break;
                        case MultiCheckConverterConstants.NODE_ECORR:
                            // The Ecorr element is stored under the property name BqFactor.
                            BqFactor = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                        // This constant matches the element named MyFactor.
                        case MultiCheckConverterConstants.NODE_LINEARABSORPTIONCOEFFICIENT:
                            LinearAbsorptionCoefficient = Framework.Conversion.BaseTypes.ToDouble(node.InnerText);
                            break;
                    }
                }//end of check child nodes
                return true;
            }
            catch (Exception exception)
            {
                // The resource text takes the file name as {0} and the exception message as {1}.
                // Properties assigned before the failure keep their new values.
                m_oLogger.Error(string.Format(Interface.Properties.Resource.LOGERROR_FileNotExist, p_strFileName, exception.Message));
                return false;
            }
        }
            

        #endregion methods

        #region logging
        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection when the
        /// type is initialised.
        /// </summary>
        private static readonly ILog m_oLogger = LogManager.GetLogger
                    (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
