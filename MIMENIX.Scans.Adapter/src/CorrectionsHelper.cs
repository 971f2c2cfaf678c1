/*
 * Copies correction settings between an ICorrections2 object and an IPTWScan in both directions.
 * Serialize writes cross calibration, air-density, correction factor and energy values to the
 * scan. It also merges the matching flags, as short values, into the correction list the scan
 * already holds. Load reads the same values back and replaces the object's flags with the scan's
 * list.
 */
#region Usings

using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;
using System.Collections.Generic;
using MIMENIX.Framework;
using System;
using System.Linq;
#endregion

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Helper to serialize and deserialize scans and corrections2 objects respectively.
    /// </summary>
    public class CorrectionsHelper
    {
        public static void Serialize(ICorrections2 p_oCorrections2, bool p_bIsDetectorLa48, IPTWScan p_cScan)
        {
            if (p_oCorrections2 == null)
            {
                throw new System.ArgumentException
                    ("Can not serialize corrections object to scans object. Corrections object is null.");
            }

            List<mimenixCorrections> oFlags = p_oCorrections2.Flags;
            // New flags are appended to the scan's existing correction list; each one is stored
            // once.
            List<short> oCorrections = new List<short>((short[]) p_cScan.Correction);

            // Cross calibration takes precedence: when CROSS is set, pressure and temperature are
            // not written and RTP is not added, and the loop below also skips RTP in that case.
            if (oFlags.Contains(mimenixCorrections.mimenixCorrections_CROSS))
            {
                p_cScan.CrossCalibration = p_oCorrections2.CrossCalibration;
                oCorrections.Add((short) mimenixCorrections.mimenixCorrections_CROSS);
            }
            else
            {
                if (oFlags.Contains(mimenixCorrections.mimenixCorrections_RTP))
                {
                    p_cScan.SetAirDensityParameter
                        ("YOUR_ACCESS_KEY",p_oCorrections2.Pressure, p_oCorrections2.Temperature, p_oCorrections2.ReferenceTemperature);

                    oCorrections.Add((short) mimenixCorrections.mimenixCorrections_RTP);
                }
            }
            
            if (oFlags.Contains(mimenixCorrections.mimenixCorrections_DENS) && (!oCorrections.Contains((short)mimenixCorrections.mimenixCorrections_DENS)))
            {
                oCorrections.Add((short)mimenixCorrections.mimenixCorrections_DENS);
            }

            // An invalid user factor is treated as the neutral value 1.0.
            float fCorrectionFactor = p_oCorrections2.IsKUserValid ? p_oCorrections2.KUser : 1.0f;

            // LA48 detectors do not get the factor written to the scan, yet the FACTOR flag below
            // is still added when the factor differs from 1.0.
            if (!p_bIsDetectorLa48)
            {
                p_cScan.SetCorrectionFactor("YOUR_ACCESS_KEY",fCorrectionFactor);
            }
            
            // With the 0.0001 argument, a factor such as 1.00005 adds no flag, while 1.02 adds
            // FACTOR.
            if (!CompareTools.IsEqual(fCorrectionFactor, 1.0, 0.0001))
            {
                oCorrections.Add((short) mimenixCorrections.mimenixCorrections_FACTOR);
            }

            // Energy is written only together with its flag, so a neutral or invalid energy leaves
            // the scan's existing value untouched.
            if (p_oCorrections2.IsEnergyValid && !(CompareTools.IsEqual(p_oCorrections2.Energy, 1.0, 0.0001)))
            {
                oCorrections.Add((short)mimenixCorrections.mimenixCorrections_ENERGY);
                p_cScan.EnergyCorrectionFactor = p_oCorrections2.Energy;
            }
            
            //Append the others
            foreach (var oCorrection in p_oCorrections2.Flags)
            {
                // Remaining flags from the object are added unless already present, and RTP is
                // excluded whenever CROSS is set.
                if (!oCorrections.Contains((short) oCorrection) && !(oCorrection == mimenixCorrections.mimenixCorrections_RTP && oFlags.Contains(mimenixCorrections.mimenixCorrections_CROSS)))
                {
                    oCorrections.Add((short) oCorrection);
                }

            }

            // Distinct also removes duplicates that were already in the scan's original list,
            // keeping first occurrences in order.
            p_cScan.Correction = oCorrections.Distinct().ToArray();
        }


        /// <summary>
        /// Load the Corrections2 object by the scans object
        /// </summary>
        public static void Load(ICorrections2 p_oCorrections2, IPTWScan p_oScan)
        {
            p_oCorrections2.SetCrossCalibration(p_oScan.CrossCalibration);
            p_oCorrections2.SetTemperature(p_oScan.Temperature);
            p_oCorrections2.SetPressure(p_oScan.Pressure);
            p_oCorrections2.SetKUser(p_oScan.CorrectionFactor);
            p_oCorrections2.SetReferenceTemperature(p_oScan.NormTemperature);
            p_oCorrections2.SetEnergy(p_oScan.EnergyCorrectionFactor);
            // Flags are replaced, not merged, so the object ends up carrying every flag the scan
            // held, including ones Serialize kept from earlier.
            p_oCorrections2.Flags.Clear();
            foreach (short sFlag in (short[])p_oScan.Correction)
            {
                p_oCorrections2.Flags.Add((mimenixCorrections) sFlag);
            }
        }

        #region Construction

        /// <summary>
        /// Empty constructor
        /// </summary>
        public CorrectionsHelper()
        {
        }

        #endregion
    }
}
