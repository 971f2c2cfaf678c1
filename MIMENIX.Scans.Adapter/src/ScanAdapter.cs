/*
 * Builds profile data from one scan. The detector key, measurement type, preset, profile type and
 * offset are taken from the scan, and each of its points is wrapped and appended.
 */
using MIMENIXScansLib59;

using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Mutable.Profile;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Scans.Adapter
{
	//---------------------------------------------------------------------------
	public class ScanAdapter : ProfileData
	{
	    /// <summary>
	    /// The movie and fast-mode flags only choose the measurement type; the dose type is passed
	    /// through unchanged.
	    /// </summary>
	    public ScanAdapter(IPTWScan p_oScan, bool p_bIsMovie, bool p_bIsFastMode, mimenixDetectorDataTypes p_eDoseType)
	        : base(DefinesToDetectorArray.GetDetectorKey(p_oScan.Detector), p_oScan.GetDetectorMeasType(p_bIsMovie, p_bIsFastMode), DefinesToDetectorArray.GetDetectorMeasPreset(p_oScan.MeasPreset), p_eDoseType, p_oScan.GetDetectorProfileType(),
                  p_oScan.GetOffset())
	    {
	        foreach (IPTWPoint iPointData in p_oScan.Points)
	        {
	            // Points are added in the order the scan enumerates them.
	            AddPoint(new PointAdapter(iPointData));
	        }
	    }
	}
}
