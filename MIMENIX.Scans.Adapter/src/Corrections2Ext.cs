/*
 * Builds a Corrections2 object already filled from a scan: the constructor creates the base in
 * copy mode and then calls Load, which can also be called again later to refill the same instance.
 */
using System.Collections.Generic;
using MIMENIX.Framework.Corrections;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;

#region Usings


#endregion

namespace MIMENIX.Scans.Adapter
{
    #region Defines


    #endregion

    /// <summary>
    ///  Wrapper for Corrections2 class that loads the object by the scans object
    /// </summary>
    public class Corrections2Ext : Corrections2
    {
        #region Members
        #endregion

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public Corrections2Ext(IPTWScan p_oScan)
            : base(MIMENIX.Interfaces.ConstructMode.mimenixConstructCopy)
        {
            Load(p_oScan);
        }
        #endregion

        #region Methods
        public void Load(IPTWScan p_oScan)
        {
            SetCrossCalibration(p_oScan.CrossCalibration);
            SetTemperature(p_oScan.Temperature);
            SetPressure(p_oScan.Pressure);
            SetKUser(p_oScan.CorrectionFactor);
            SetReferenceTemperature(p_oScan.NormTemperature);
            SetEnergy(p_oScan.EnergyCorrectionFactor);

            // Existing flags are cleared first, so the result reflects only the scan's correction
            // list; the cast throws if Correction does not hold a short array.
            Flags.Clear();
            foreach (short sFlag in (short[])p_oScan.Correction)
            {
                Flags.Add((mimenixCorrections)sFlag);
            }
        }
        #endregion
    }
}
