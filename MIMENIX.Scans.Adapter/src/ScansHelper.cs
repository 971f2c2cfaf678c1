/*
 * Creates, loads and saves scan collections through the scans library. It also classifies a
 * collection as movie, fast-mode or array data, and as dose or dose-rate data. Most classification
 * reads the first scan, and sometimes the second, through its task text, unit, detector and
 * measuring times; per-scan questions are handed to ScanHelper. GetDetectorDoseType is the central
 * classifier, and the interval-time methods branch on its result. Load and save failures are
 * raised as plain exceptions.
 */
using System;
using System.Linq;
using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Scans.Adapter
{
	public static class ScansHelper
	{
		/// <summary>
		/// Task text that marks movie frames; the movie and fast-mode checks match it as a
		/// case-sensitive substring.
		/// </summary>
		public const string MOVIEMODETASKNAME = "MOVIE";
		public const string INTEGMEASTASKNAME = "DOSE";
		public const string RATEMEASTASKNAME = "DOSERATE";
        public const string DECIMALSEPERATORFILE = ".";
		/// <summary>
		/// Joins the movie task name and a frame number, so the second frame's task contains
		/// MOVIE_2.
		/// </summary>
		public const string MOVIEMODESEPERATORPROFILEANDFRAME = "_";
		public const MIMENIXDefinesTlb51.mimenixGantryUpRightPosition DEFAULT_GANTRYUPRIGHT = MIMENIXDefinesTlb51.mimenixGantryUpRightPosition.mimenixGantryUpRightPosition_Up;
		public const MIMENIXDefinesTlb51.mimenixGantryRotation DEFAULT_GANTRYROTATION = MIMENIXDefinesTlb51.mimenixGantryRotation.mimenixGantryRotation_CW;

		/// <summary>
		/// Any export result other than Ok becomes an exception naming the file.
		/// </summary>
		public static void SaveAsMcc(MIMENIXScansLib59.MIMENIXScans p_oMIMENIXScans, string p_strFileName)
		{
			MIMENIXScansLib59.mimenixScansError nError;
			nError = p_oMIMENIXScans.ExportData(p_strFileName,MIMENIXScansLib59.mimenixDataFormat.mimenixDataFormat_MCCScans, MIMENIXDefinesTlb51.mimenixFileMode.mimenixFileMode_Normal);
			if (nError != MIMENIXScansLib59.mimenixScansError.mimenixScansError_Ok)
				throw new Exception("Error save file: " + p_strFileName);
		}

		public static MIMENIXScansLib59.IPTWScans CreateScans()
		{
			return new MIMENIXScansLib59.MIMENIXScansClass() { Password="SCANS_PASSWORD_PLACEHOLDER"};
		}

		public static MIMENIXScansLib59.IPTWScans CreateScans(string p_strFileName)
		{
			short nCount=1;
			MIMENIXScansLib59.IPTWScans oScans = CreateScans();
			
			// Unlike LoadScans, a successful import that yields no scans is returned as an empty
			// collection, and the message shows the raw error value rather than its text.
			MIMENIXScansLib59.mimenixScansError nError=oScans.ImportData(p_strFileName,ref nCount);
			if (nError != MIMENIXScansLib59.mimenixScansError.mimenixScansError_Ok)
				throw new Exception(String.Format("Loading file {0} failed. Internal error is {1}.",p_strFileName,nError));
            return oScans;
		}

		public static mimenixDetectorMeasMode GetDetectorMeasType(this MIMENIXScansLib59.IPTWScans p_oScans)
		{
            if (p_oScans.Count < 1)
                throw new Exception("Can not get the detector meas type. Count of scans is smaller 1.");
			// Both flags are computed before the call, and the movie test wins there. So a
			// multi-scan collection whose first task holds MOVIE is a movie, and cross or DWC
			// results come only from a single non-729 scan whose task lacks MOVIE.
			return ScanHelper.GetDetectorMeasType(p_oScans.Item(0), p_oScans.GetIsMovie(), p_oScans.GetIsFastMode());

		}

		public static bool GetIsFastMode(this MIMENIXScansLib59.IPTWScans p_oScans)
		{
		    if (p_oScans.Count < 1)
                throw new Exception("Can not classify wether data is fast mode data or not. Count of scans objects is smaller one.");
		    // A lone scan counts as fast mode for every detector except the 729.
		    if (p_oScans.Count == 1)
		    {
		        return p_oScans.Item(0).Detector != MIMENIXDefinesTlb51.mimenixDetector.mimenixDetector_729;
		    }

		    MIMENIXScansLib59.IPTWScan oScan0 = p_oScans.Item(0);
		    // With several scans, fast mode needs a movie sequence: the first task must hold MOVIE
		    // and the second MOVIE_2. For example, tasks MOVIE_1 and MOVIE_2 give true, while
		    // MOVIE and MOVIE give false.
		    if (!oScan0.Task.Contains(ScansHelper.MOVIEMODETASKNAME))
		    {
		        return false;
		    }

		    MIMENIXScansLib59.IPTWScan oScan1 = p_oScans.Item(1);
		    if (!oScan1.Task.Contains(String.Format("{0}{1}{2}",ScansHelper.MOVIEMODETASKNAME,ScansHelper.MOVIEMODESEPERATORPROFILEANDFRAME,2)))
		    {
		        return false;
		    }

		    return true;
		}

        /// <summary>
        /// Returns the first scan's measuring time only for at least two dose scans whose first
        /// scan stores no positive interval time; otherwise it returns NaN.
        /// </summary>
        public static float GetIntervalTimeCandiate(MIMENIXScansLib59.IPTWScans p_oScans)
		{
		    if ((p_oScans == null) || (p_oScans.Count < 2))
                return float.NaN;
		    if (p_oScans.Item(0).IntervalTime <= 0 && p_oScans.GetDetectorDoseType() == mimenixDetectorDataTypes.mimenixDetectorData_Dose)
		    {
		        return p_oScans.Item(0).MeasTime;
		    }
		    return float.NaN;
		}

        public static float GetIntervalTime(this MIMENIXScansLib59.IPTWScans p_oScans, MIMENIXScansLib59.IPTWScan p_oScan)
		{
		    if ((p_oScans == null) || (p_oScans.Count <= 0))
                return float.NaN;

		    // A stored positive interval time always wins; only a zero or negative one is derived
		    // from measuring times.
		    if (p_oScan.IntervalTime <= 0.0f)
		    {
		        // Dose data takes its interval from the first scan and needs at least two scans,
		        // so a single dose scan gives NaN.
		        if (p_oScans.GetDetectorDoseType() == mimenixDetectorDataTypes.mimenixDetectorData_Dose)
		        {
		            if (p_oScans.Count <= 1)
		                return float.NaN;
		            return p_oScans.Item(0).MeasTime;
		        }
		        if (p_oScans.GetDetectorDoseType() == mimenixDetectorDataTypes.mimenixDetectorData_DoseRate)
		        {
		            // Dose-rate data uses the scan's own measuring time, except for startup scans,
		            // which take the first scan's.
		            if (ScanHelper.GetIsStartup(p_oScan))
		                return p_oScans.Item(0).MeasTime;
		            return p_oScan.MeasTime;
		        }
		    }
		    // Also reached when the dose type is undefined, in which case the non-positive stored
		    // value is returned unchanged.
		    return p_oScan.IntervalTime;
		}

		public static bool GetIsMovie(this MIMENIXScansLib59.IPTWScans p_oScans)
		{
            if (p_oScans.Count <= 0)
                return false;
			MIMENIXScansLib59.IPTWScan oScan = p_oScans.Item(0);
			if (oScan.Task.Contains(ScansHelper.MOVIEMODETASKNAME))
				return true;
			return false;
		}

		public static bool GetIsFastMovie(this MIMENIXScansLib59.IPTWScans p_oScans)
		{
            if (!p_oScans.GetIsMovie())
				return false;

            // A one-scan movie counts as fast; otherwise the first two scans must share a profile
            // direction, e.g. two crossplane frames.
            return p_oScans.Count < 2 || ScanHelper.GetDetectorProfileType(p_oScans.Item(0)) == ScanHelper.GetDetectorProfileType(p_oScans.Item(1));
		}

		/// <summary>
		/// Rejects both an import error, reported with the library's error text, and a file that
		/// loads without scans.
		/// </summary>
		public static MIMENIXScansLib59.IPTWScans LoadScans(String p_strFileName)
		{
			short nCount = 1;
			MIMENIXScansLib59.IPTWScans oScans = new MIMENIXScansLib59.MIMENIXScansClass(){Password="SCANS_PASSWORD_PLACEHOLDER"};
			MIMENIXScansLib59.mimenixScansError nError = oScans.ImportData(p_strFileName, ref nCount);
			if (nError != MIMENIXScansLib59.mimenixScansError.mimenixScansError_Ok)
			{
				string strError = String.Format("Error loading file \"{0}\". {1}", p_strFileName, oScans.GetErrorString(nError));
				throw new Exception(strError);
			}
			if (oScans.Count == 0)
			{
				string strError = String.Format("The mcc- file \"{0}\" does not contain data.", p_strFileName);
				throw new Exception(strError);
			}
			return oScans;
		}

		public static mimenixDetectorDataTypes GetDetectorDoseType(this MIMENIXScansLib59.IPTWScans p_oScans)
		{
			if ((p_oScans == null) || p_oScans.Count < 1)
				return mimenixDetectorDataTypes.mimenixDetectorData_NotDefined;
			// The first scan's own unit, mode and task decide first; the rules below run only when
			// that gives no type.
			mimenixDetectorDataTypes nType = GetDetectorDoseType(p_oScans.Item(0));
			if (nType  != mimenixDetectorDataTypes.mimenixDetectorData_NotDefined)
				return nType;
			
			// Some scans files coming from PDO have measuremnt related infos stored in mesUnits and not in task
			switch (DefinesToDetectorArray.GetDetectorUnit(p_oScans.Item(0).MeasUnit))
			{
				case mimenixDetectorUnit.mimenixDetectorUnit_Dose:
					return mimenixDetectorDataTypes.mimenixDetectorData_Dose;
				case mimenixDetectorUnit.mimenixDetectorUnit_MeasValueBuf:
					return mimenixDetectorDataTypes.mimenixDetectorData_DoseRate;
			}
			// From here on, only 729 detectors can be classified.
			if (DefinesToDetectorArray.GetDetectorKey(p_oScans.Item(0).Detector) != mimenixDetectorKey.MimenixDetectorKey_729)
				return mimenixDetectorDataTypes.mimenixDetectorData_NotDefined;
			if (!p_oScans.GetIsMovie())
			{
				// Non-movie data falls back on exact, case-sensitive task names.
				if (p_oScans.Item(0).Task == ScansHelper.INTEGMEASTASKNAME)
					return mimenixDetectorDataTypes.mimenixDetectorData_Dose;
				if (p_oScans.Item(0).Task == ScansHelper.RATEMEASTASKNAME)
					return mimenixDetectorDataTypes.mimenixDetectorData_DoseRate;
				return mimenixDetectorDataTypes.mimenixDetectorData_NotDefined;
			}
			
			// nType is still undefined here, so a single-frame movie stays unclassified.
			if (p_oScans.Count < 2)
				return nType;
			// Frame times decide here. If the second frame's measuring time exceeds the first by
			// more than 0.5, the data counts as dose: 1.0 then 2.0 gives dose, while 1.0 then 1.3
			// gives dose rate.
			if ((nType == mimenixDetectorDataTypes.mimenixDetectorData_NotDefined) &&
				 p_oScans.Item(0).Detector == MIMENIXDefinesTlb51.mimenixDetector.mimenixDetector_729)
			{
				// fast profile maybe
				if (p_oScans.Item(1).MeasTime > p_oScans.Item(0).MeasTime + 0.5f)
					return mimenixDetectorDataTypes.mimenixDetectorData_Dose;
				return mimenixDetectorDataTypes.mimenixDetectorData_DoseRate;
			}
			// Reached when the detector key maps to the 729 but the detector value itself is not
			// mimenixDetector_729.
			return mimenixDetectorDataTypes.mimenixDetectorData_NotDefined;
		}

        /// <summary>
        /// Classifies one scan by its unit first. Units listed as dose or dose rate decide at once,
        /// and MU is settled by the measuring mode. The none unit, MU in any other mode and any
        /// unlisted unit fall through to the task.
        /// </summary>
        internal static mimenixDetectorDataTypes GetDetectorDoseType(MIMENIXScansLib59.IPTWScan p_oScan)
		{
			switch (p_oScan.MeasUnit)
			{
					// IndependedMeasUnits
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_C:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_Nc:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_Rd:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_MeasValue:
					return mimenixDetectorDataTypes.mimenixDetectorData_Dose;

				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_none:
					// Without a unit the task decides.
					break;

				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_Ak:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_Activity:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_GyPerSecond:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_PSU:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_SuperSkinType:
				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_pC_s:
					return mimenixDetectorDataTypes.mimenixDetectorData_DoseRate;

				case MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixMeasUnit_MU:
					if (p_oScan.MeasMode == MIMENIXDefinesTlb51.mimenixMeasMode.mimenixMeasMode_dose)
						return mimenixDetectorDataTypes.mimenixDetectorData_Dose;
					if (p_oScan.MeasMode == MIMENIXDefinesTlb51.mimenixMeasMode.mimenixMeasMode_Rate)
						return mimenixDetectorDataTypes.mimenixDetectorData_DoseRate;
					break;
			}

			// Task keywords are read through ScanHelper; STARTUP counts as dose rate, while ZERO
			// or no keyword leaves the type undefined.
			switch (ScanHelper.GetMeasModuleMeasMode(p_oScan.Task, p_oScan.MeasUnit))
			{
				case eMeasModuleMeasMode.DOSERATE:
				case eMeasModuleMeasMode.STARTUP:
					return mimenixDetectorDataTypes.mimenixDetectorData_DoseRate;
				case eMeasModuleMeasMode.DOSE:
					return mimenixDetectorDataTypes.mimenixDetectorData_Dose;
			}
			return mimenixDetectorDataTypes.mimenixDetectorData_NotDefined;
		}
	}
}
