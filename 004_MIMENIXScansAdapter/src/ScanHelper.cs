using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;


namespace MIMENIX.Scans.Adapter
{
	/// <summary>
	/// NONE is 0, so default values mean no mode.
	/// </summary>
	public enum eMeasModuleMeasMode
	{
		NONE = 0,
		DOSERATE,
		DOSE,
		STARTUP,
        ZERO,
	}

	/// <summary>
	/// MayBe is 0, so an unset value means the inclinometer use is unknown.
	/// </summary>
	public enum DataWasMeasWithInclinometer
	{
		MayBe = 0,
		Yes = 1,
		No = 2,
	}

	public enum MeasModeOld
	{
		MODE_NONE = 0,
		MODE_CONTINUOUS = 1,
		MODE_INTERVAL = 2
	}

}
