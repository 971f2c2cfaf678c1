/*
 * Wraps a scan point as point data by passing its position, dose, chamber and interpolation flag
 * to the base constructor.
 */
using System;

using MIMENIXScansLib59;

using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// A null point gives NaN position and dose, chamber -1 and false; otherwise the last argument
    /// is true when Interpolated equals zero.
    /// </summary>
    public class PointAdapter : PointData
    {
        //---------------------------------------------------------------------------
        public PointAdapter(IPTWPoint p_oPoint)
            : base(p_oPoint != null ? p_oPoint.Position : Single.NaN, p_oPoint != null ? p_oPoint.Dose : Single.NaN, p_oPoint != null ? p_oPoint.Chamber : -1, p_oPoint != null ? p_oPoint.Interpolated == 0 : default(Boolean))
        {}
    }
}
