/*
 * Presents a scans object through the stream-data interface. The scans object is supplied at
 * construction and kept for every later call. GetValues asks it for the measured values ordered by
 * chamber number and casts the returned object to a float array. The non-generic enumerator
 * forwards to the generic one, so both paths share one implementation.
 */
using System;
using System.Collections.Generic;

using MIMENIXScansLib59;

using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Scans.Adapter
{
    public class RawData : IStreamData
    {
        /// <summary>
        /// Set only by the public constructor and not changed afterwards.
        /// </summary>
        private IPTWScans m_oScans;

        /// <summary>
        /// Being private, this constructor keeps outside code from creating an instance without a
        /// scans object.
        /// </summary>
        private RawData() {}

        /// <summary>
        /// CTor.
        /// </summary>
        public RawData(IPTWScans p_oScans)
        {
            m_oScans = p_oScans;
        }

        /// <summary>Returns all data values.</summary>
        public float[] GetValues()
        {
            object oValues;
            // The values come back through an out parameter typed as object, so the caller must
            // cast them.
            m_oScans.GetMeasValuesAccordingChamberNo(out oValues);
            // The cast throws InvalidCastException if the returned object is not a float array.
            return (float[])oValues;
        }

        /// <summary>Returns some meta data which belongs to a data value.</summary>
        public IDataInfo GetDataInfo(Int32 p_iDataIndex)
        {
            throw new NotImplementedException();
        }

        public int[] GetChamberNumbers()
        {
            throw new NotImplementedException();
        }

        #region IStreamData Members
        
        /// <summary>Enumerable mimenixDetectorKey</summary>
        public mimenixDetectorKey DetectorKey
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        
        public mimenixDetectorMeasMode MeasMode
        {
            get { throw new NotImplementedException(); }
        }

        public mimenixDetectorUnit Unit
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>Enumerable mimenixDetectorDataTypes. For instance relative or absolute detector data.</summary>
        public mimenixDetectorDataTypes DataType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region IEnumerable Members
        
        public IEnumerator<float> GetEnumerator()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Calls the generic GetEnumerator, so any change there also applies to non-generic
        /// enumeration.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
