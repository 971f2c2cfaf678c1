/*
 * Copies a point's position, value and chamber number onto a scan point.
 */
using MIMENIXScansLib59;
using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Scans.Adapter
{
	public class PointHelper
	{
		public static void CopyPoint(IPointData p_cPointFrom, IPTWPoint p_cPointTo)
		{
			p_cPointTo.Position = p_cPointFrom.Position;
			// Value is stored as Dose; Interpolated is not written.
			p_cPointTo.Dose = p_cPointFrom.Value;
			p_cPointTo.Chamber = p_cPointFrom.ChamberNumber;
		}
	}
}
