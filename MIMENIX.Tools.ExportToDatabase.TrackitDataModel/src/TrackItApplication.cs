/*
 * Lists the applications that export to TrackIt, each with a fixed number and a display name from
 * the DataAnnotations Display attribute, so the label shown can differ from the member name
 * (IsoCheckEpid shows as "IsoCheck EPID").
 */
using System.ComponentModel.DataAnnotations;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// The applications that export to TrackIt. The numbers are the application ids stored in the
    /// parameter database (TrackItApplicationSetting.ApplicationId).
    /// </summary>
    public enum TrackItApplication
    {
        /// <summary>
        /// Zero is also the value an unassigned field of this enum type holds, so a value never set
        /// reads as Unknown.
        /// </summary>
        [Display(Name = "Unknown")] Unknown = 0,
        [Display(Name = "BeamDose")] BeamDose = 1,
        [Display(Name = "EpidSoft")] EpidSoft = 2,
        [Display(Name = "IsoCheck EPID")] IsoCheckEpid = 3,
        /// <summary>
        /// The example program uses MultiCheck.ToString() as the application key of its publish
        /// values, so that key is the member name, not the display name; renaming a member changes
        /// the key it reads and writes.
        /// </summary>
        [Display(Name = "MultiCheck")] MultiCheck = 4,
        [Display(Name = "NOMEX")] Nomex = 5,
        [Display(Name = "BeamScan")] BeamScan = 6,
        [Display(Name = "QuickCheck")] QuickCheck = 7,
        [Display(Name = "UniSoft TG-51")] UnisoftTG51 = 8,
        [Display(Name = "UniSoft IAEA 398")] UniSoftIAEA398 = 9,
        [Display(Name = "VeriSoft")] VeriSoft = 10,
        [Display(Name = "PQASoft")] PQASoft = 11,
        [Display(Name = "External")] External = 12,
        [Display(Name = "RTtandem")] RTtandem = 13,
        [Display(Name = "RUC tandem")] RucTandEm = 14,
        [Display(Name = "PhantomScan")] PhantomScan = 15,
        [Display(Name = "SunCheck")] Suncheck = 16,
        [Display(Name = "PerfectPlan")] PerfectPlan = 17,
        [Display(Name = "CorrCheck")] Corrcheck = 18,
        [Display(Name = "GeoAssist")] GeoAssist = 19,
        [Display(Name = "QualiPhant")] QualiPhant = 20,
        [Display(Name = "HM in MR-Linac")] HmInMrLinac = 21,
        [Display(Name = "Component analyzing")] ComponentAnalyzing = 22,
    }
}
