/*
 * Presents a scans collection as read-only accelerator data, settings and additional information,
 * and reads every property from the first scan only. The constructor rejects a null or empty
 * collection, so later Item(0) calls always have a scan to read. The three IsEqual overloads
 * return 0 on a match and -1 at the first mismatch. Equals combines them according to which of the
 * three interfaces the compared object implements. Saving to configuration and IsReset are not
 * supported and throw.
 */
using System;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Interfaces;
using MIMENIX.Framework;

namespace MIMENIX.Scans.Adapter
{
    public class ScansAcceleratorAdapter : IAcceleratorImmutable
    {
        /// <summary>
        /// Every property reads from this collection on each access; no values are cached at
        /// construction.
        /// </summary>
        readonly private MIMENIXScansLib59.IPTWScans m_oScans;

        /// <summary>
        /// Kept private so that an adapter cannot exist without a scans collection.
        /// </summary>
        private ScansAcceleratorAdapter()
        {
        }
        
        public ScansAcceleratorAdapter(MIMENIXScansLib59.IPTWScans p_oScans)
        {
            // This count guard is what lets every property call Item(0) without a check of its
            // own.
            if ((p_oScans == null) || (p_oScans.Count < 1))
                throw new ArgumentException("Can not construct ScansAcceleratorAdapter object. Scans object to be constructed form must not be null and hold at least on scan.");
            m_oScans = p_oScans;
        }

        #region IAcceleratorData


        public float Energy
        {
            get { return m_oScans.Item(0).Energy; }
        }

        public float FieldInplane
        {
            get { return m_oScans.Item(0).FieldLength; }
        }

        public float FieldCrossplane
        {
            get { return m_oScans.Item(0).FieldWidth; }
        }

        public string Wedge
        {
            get { return m_oScans.Item(0).Wedge; }
        }

        public float SSD
        {
            get { return m_oScans.Item(0).SSD; }
        }

        public float SSDCm
        {
            // Divides by ten, e.g. an SSD of 1000 gives 100.
            get { return SSD/10.0f; }
        }

        public float GantryAngle
        {
            get { return m_oScans.Item(0).Gantry; }
        }

        public float CollimatorAngle
        {
            get { return m_oScans.Item(0).Collimator; }
        }

        public float CollimatorOffsetInplane
        {
                get { return m_oScans.Item(0).YCollimatorOffset; }
        }

        public float CollimatorOffsetCrossplane
        {
            get { return m_oScans.Item(0).XCollimatorOffset; }
        }

        public string Linac
        {
            get { return m_oScans.Item(0).Linac; }
        }

        public MIMENIXDefinesTlb51.mimenixModality Modality
        {
            get { return m_oScans.Item(0).Modality; }
        }

        /// <summary>
        /// Data equality looks only at Linac and Modality. Energy, field sizes and angles are
        /// compared by the settings overload instead.
        /// </summary>
        public long IsEqual(IAcceleratorDataImmutable p_oTarget)
        {
            if (!p_oTarget.Linac.Equals(Linac))
                return -1;
            if (p_oTarget.Modality != Modality)
                return -1;
            return 0;
        }

        /// <summary>
        /// Implemented explicitly, so this throwing method is reachable only through the interface.
        /// </summary>
        void IImmutable<IAcceleratorDataImmutable>.SaveToConfiguration()
        {
            throw new NotSupportedException();
        }


        #endregion

        #region IAcceleratorSettings

        public string Name
        {
            get { return String.Empty; }
        }

        public bool IsReadOnlyUI
        {
            get { return true; }
        }

        public bool IsReset
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Float values go through CompareTools.IsEqual, while Wedge and Filter use Equals
        /// directly. The checks run in a fixed order and stop at the first difference.
        /// </summary>
        public long IsEqual(IAcceleratorSettingsImmutable p_oTarget)
        {
            if (!CompareTools.IsEqual(p_oTarget.CollimatorAngle,CollimatorAngle))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.CollimatorOffsetCrossplane, CollimatorOffsetCrossplane))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.CollimatorOffsetInplane, CollimatorOffsetInplane))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.Energy, Energy))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.FieldCrossplane, FieldCrossplane))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.FieldInplane, FieldInplane))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.GantryAngle, GantryAngle))
                return -1;
            if (!CompareTools.IsEqual(p_oTarget.SSD, SSD))
                return -1;
            if (!p_oTarget.Wedge.Equals(Wedge))
                return -1;
            if (!p_oTarget.Filter.Equals(Filter))
                return -1;
            return 0;
        }

        void IImmutable<IAcceleratorSettingsImmutable>.SaveToConfiguration()
        {
            throw new NotSupportedException();
        }

        #endregion


        #region IAcceleratorProperties

        public override bool Equals(object p_oCompareTarget)
        {
            if (p_oCompareTarget == null)
                return false;

            // A target may implement several of these interfaces, and each one it implements must
            // match. A target implementing none of them is unequal.
            IAcceleratorSettingsImmutable oSettings = p_oCompareTarget as IAcceleratorSettingsImmutable;
            IAcceleratorDataImmutable oData = p_oCompareTarget as IAcceleratorDataImmutable;
            IAdditionalInformation oInfo = p_oCompareTarget as IAdditionalInformation;

            if ((oSettings == null) && (oData == null) && (oInfo == null))
                return false;
            
            if ((oSettings != null) && (IsEqual(oSettings) != 0))
                return false;
            
            if ((oData != null) && (IsEqual(oData) != 0))
                return false;

            if ((oInfo != null) && (IsEqual(oInfo) != 0))
                return false;

            return true;
        }

        public string Comment
        {
            get { return m_oScans.Item(0).Comment; }
        }

        /// <summary>
        /// Comments match only when the strings are equal under string Equals, so the comparison is
        /// case-sensitive.
        /// </summary>
        public long IsEqual(IAdditionalInformation p_oTarget)
        {
            if (!p_oTarget.Comment.Equals(Comment))
                return -1;
            return 0;
        }
        public MIMENIXDefinesTlb51.mimenixFilter Filter
        {
            get
            {
                return m_oScans.Item(0).Filter;
            }
        }

        #endregion
    }
}
