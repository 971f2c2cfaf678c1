/*
 * Tests the scan adapters on measurement files written into a temporary folder that each test
 * instance creates and then removes. The files use a line-based text layout: a BEGIN_SCAN block of
 * key=value lines, then a POINTS section with four numbers per point, then END_SCAN. PROFILE is
 * one full profile, and Array729 builds minimal array scans. The tests follow the data from
 * ScansHelper.LoadScans or FileReaderMcc through ScansAdapter into profiles, raw values and
 * measuring modes. They also check the classification helpers and the exceptions for unusable
 * data, and move corrections between correction objects and scans, including through a save and
 * reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Framework.Corrections;
using MIMENIX.Interfaces;
using MIMENIX.Scans.Adapter;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;
using Xunit;

namespace MIMENIX.Tests
{
    public class ScansAdapterTests : IDisposable
    {
        /// <summary>
        /// Each point line gives position, value, chamber and a fourth number that is non-zero for
        /// a point not counted as measured, as the Points, IsMeasured and round-trip checks show.
        /// </summary>
        private const string PROFILE = @"BEGIN_SCAN
Task=DOSERATE
Groupname=Field 1 (12.5 s)
ProgramName=BeamAdjust 2.1.0
MeasDateTime=2024-03-05 10:20:30
Detector=mimenix_LA48
MeasUnit=mimenix_rate
ScanCurve=mimenixScanCurve_Crossplane
IntervalTime=0.5
MeasTime=20
Energy=6
FieldLength=10
FieldWidth=12
SSD=1000
Gantry=90
Linac=Linac 1
Wedge=none
Modality=mimenixModality_Photons
CrossCalibration=1.02
Correction=1,4
POINTS
-5 90 1 0
0 100 2 0
5 91 3 1
END_SCAN
";

        /// <summary>
        /// A new folder for each test instance; Dispose deletes it together with every file written
        /// into it.
        /// </summary>
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ScansAdapterTests() => Directory.CreateDirectory(m_strFolder);

        public void Dispose() => Directory.Delete(m_strFolder, true);

        /// <summary>
        /// Writes the text to a new, uniquely named file in the test folder and returns its path.
        /// </summary>
        private string Write(string p_strText)
        {
            var l_strFile = Path.Combine(m_strFolder, Guid.NewGuid() + ".mcc");
            File.WriteAllText(l_strFile, p_strText);
            return l_strFile;
        }

        /// <summary>One scan of the 729 array per entry: task, measuring unit, time, curve.</summary>
        private static string Array729(params (string Task, string Unit, float Time, string Curve)[] p_aoScans) => string.Concat(p_aoScans.Select(s =>
            $"BEGIN_SCAN\nTask={s.Task}\nDetector=mimenixDetector_729\nMeasUnit={s.Unit}\nMeasTime={s.Time}\nScanCurve=mimenixScanCurve_{s.Curve}\nPOINTS\n0 7 3 0\n1 5 1 0\n2 6 2 0\nEND_SCAN\n"));

        [Fact]
        public void FileReaderReadsASingleProfile()
        {
            // FileReaderMcc reads the file when constructed and exposes the header of its single
            // scan.
            var l_oReader = new FileReaderMcc(Write(PROFILE));
            Assert.Equal(mimenixDetectorKey.LA48, l_oReader.DetectorKey);
            Assert.Equal(mimenixDetectorMeasMode.mimenixCross, l_oReader.MeasMode);
            Assert.Equal(mimenixDetectorDataTypes.mimenixDetectorData_DoseRate, l_oReader.DataType);
            Assert.Equal(0.5f, l_oReader.IntervalTime);
            // The duration comes out as the 12.5 written in the group name, not the MeasTime of
            // 20.
            Assert.Equal(12.5f, l_oReader.MeasDuration);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30), l_oReader.MeasDateTime);
            Assert.Equal(("BeamAdjust", new Version(2, 1, 0)), (l_oReader.ProgramName, l_oReader.ProductVersion));
            // SSD is written as 1000 and read back as 100 in SSDCm, a factor of ten; FieldLength
            // fills the inplane size and FieldWidth the crossplane size.
            Assert.Equal((6f, 10f, 12f, 100f, 90f, "Linac 1"), (l_oReader.AcceleratorSettingsAndDataImmutable.Energy, l_oReader.AcceleratorSettingsAndDataImmutable.FieldInplane,
                l_oReader.AcceleratorSettingsAndDataImmutable.FieldCrossplane, ((ScansAcceleratorAdapter)l_oReader.AcceleratorSettingsAndDataImmutable).SSDCm, l_oReader.GantryAngle,
                l_oReader.AcceleratorSettingsAndDataImmutable.Linac));
            // The Correction list "1,4" comes back as the two flags named here, and
            // CrossCalibration is carried over unchanged.
            Assert.Equal(new List<mimenixCorrections> { mimenixCorrections.mimenixCorrections_CROSS, mimenixCorrections.mimenixCorrections_FACTOR }, l_oReader.CorrectionsExtImmutable.Flags);
            Assert.Equal(1.02f, l_oReader.CorrectionsExtImmutable.CrossCalibration);

            var l_oProfile = l_oReader.GetProfileData(mimenixDetectorProfileDirections.Crossplane, 0);
            Assert.Equal(mimenixDetectorProfileDirections.Crossplane, l_oProfile.Direction);
            Assert.Equal(new[] { -5f, 0f, 5f }, l_oProfile.Points.Select(p => p.Position));
            Assert.Equal(new[] { 90f, 100f, 91f }, l_oProfile.Points.Select(p => p.Value));
            // The last point carries 1 in its fourth column and is the only one not counted as
            // measured.
            Assert.Equal(new[] { true, true, false }, l_oProfile.Points.Cast<PointData>().Select(p => p.IsMeasured));
        }

        [Fact]
        public void AMovieGivesItsFramesAsProfiles()
        {
            var l_strFile = Write(Array729(("MOVIE_1", "mimenix_rate", 1, "Crossplane"), ("MOVIE_2", "mimenix_rate", 1.2f, "Crossplane")));
            // FileReaderMcc refuses a movie, but ScansAdapter accepts one when given an interval
            // time and a data type, and then reports movie mode with that interval.
            Assert.Throws<UnsupportedMeasDataException>(() => new FileReaderMcc(l_strFile));

            var l_oMovie = new ScansAdapter(ScansHelper.LoadScans(l_strFile), 0.25f, mimenixDetectorDataTypes.Relative);
            Assert.Equal(mimenixDetectorMeasMode.mimenixMovie, l_oMovie.MeasMode);
            Assert.Equal(0.25f, l_oMovie.IntervalTime);
            // Profiles keep the file's point order, 7, 5, 6, rather than sorting by chamber; each
            // of the two frames becomes one profile.
            Assert.Equal(new[] { 7f, 5f, 6f }, l_oMovie.GetProfilesData().Profiles[1].Points.Select(p => p.Value));
            Assert.Equal(2, l_oMovie.GetProfilesData().Profiles.Count);
        }

        [Fact]
        public void ArrayDataIsStreamedByChamber()
        {
            // A single scan with an undefined curve is read as plain data rather than as a
            // profile.
            var l_oScans = ScansHelper.LoadScans(Write(Array729(("DOSERATE", "mimenix_rate", 1, "Undefined"))));
            var l_oReader = new ScansAdapter(l_oScans);
            Assert.Equal(mimenixDetectorMeasMode.Data, l_oReader.MeasMode);
            // Stream values are ordered by chamber: chambers 3, 1 and 2 hold 7, 5 and 6, so the
            // stream reads 5, 6, 7, and the data-type overload and RawData give the same order.
            Assert.Equal(new[] { 5f, 6f, 7f }, l_oReader.GetStreamData().GetValues());
            Assert.Equal(new[] { 5f, 6f, 7f }, l_oReader.GetStreamData(l_oReader.DataType).GetValues());
            Assert.Equal(new[] { 5f, 6f, 7f }, new RawData(l_oScans).GetValues());

            // Marking the scan as merged, or as interpolated, makes the adapter refuse it with the
            // matching exception.
            l_oScans.Item(0).Correction = new[] { (short)mimenixCorrections.Merged };
            Assert.Throws<MergedDataException>(() => new ScansAdapter(l_oScans));
            l_oScans.Item(0).Correction = new[] { (short)mimenixCorrections.Interpolated };
            Assert.Throws<InterpolatedDataException>(() => new ScansAdapter(l_oScans));
        }

        [Fact]
        public void LoadingRefusesMissingAndEmptyFilesAndSavingRoundTrips()
        {
            var l_strMissing = Path.Combine(m_strFolder, "missing.mcc");
            // A missing file and an empty file are both refused with a plain Exception carrying a
            // descriptive message.
            Assert.Contains("The file does not exist.", Assert.Throws<Exception>(() => ScansHelper.LoadScans(l_strMissing)).Message);
            var l_strEmpty = Write(string.Empty);
            Assert.Contains("does not contain data", Assert.Throws<Exception>(() => ScansHelper.LoadScans(l_strEmpty)).Message);
            // Unlike LoadScans, CreateScans accepts an empty file and returns zero scans, but it
            // still throws on an unknown header key.
            Assert.Equal(0, ScansHelper.CreateScans(l_strEmpty).Count);
            Assert.Throws<Exception>(() => ScansHelper.CreateScans(Write("BEGIN_SCAN\nNoSuchField=1\nEND_SCAN\n")));

            var l_oScans = (MIMENIXScans)ScansHelper.LoadScans(Write(PROFILE));
            var l_strCopy = Path.Combine(m_strFolder, "copy.mcc");
            // Saving and loading again keeps each point's position, dose, chamber and
            // interpolation mark, as well as the group name.
            ScansHelper.SaveAsMcc(l_oScans, l_strCopy);
            var l_oCopy = ScansHelper.LoadScans(l_strCopy);
            Assert.Equal(l_oScans.Item(0).Points.Select(p => (p.Position, p.Dose, p.Chamber, p.Interpolated)), l_oCopy.Item(0).Points.Select(p => (p.Position, p.Dose, p.Chamber, p.Interpolated)));
            Assert.Equal("Field 1 (12.5 s)", l_oCopy.Item(0).Groupname);
        }

        [Fact]
        public void ScansAreClassifiedAsTheirCommentsSay()
        {
            var l_oSingle = ScansHelper.LoadScans(Write(PROFILE));
            // The single rate profile counts as fast mode but not as a movie, and it has no
            // interval candidate, which is signalled by NaN.
            Assert.True(l_oSingle.GetIsFastMode());
            Assert.False(l_oSingle.GetIsMovie());
            Assert.True(float.IsNaN(ScansHelper.GetIntervalTimeCandiate(l_oSingle)));
            // A dose scan in pC is not fast mode; the dose type follows task and unit, so DOSE
            // with pC or with no unit gives dose, while the Gyps unit gives dose rate even for
            // task X.
            Assert.False(ScansHelper.LoadScans(Write(Array729(("DOSE", "mimenix_pC", 1, "Crossplane")))).GetIsFastMode());
            Assert.Equal(mimenixDetectorDataTypes.mimenixDetectorData_Dose, ScansHelper.LoadScans(Write(Array729(("DOSE", "mimenix_pC", 1, "Crossplane")))).GetDetectorDoseType());
            Assert.Equal(mimenixDetectorDataTypes.mimenixDetectorData_DoseRate, ScansHelper.LoadScans(Write(Array729(("X", "mimenix_Gyps", 1, "Crossplane")))).GetDetectorDoseType());
            Assert.Equal(mimenixDetectorDataTypes.mimenixDetectorData_Dose, ScansHelper.LoadScans(Write(Array729(("DOSE", "mimenixMeasUnit_none", 1, "Crossplane")))).GetDetectorDoseType());

            // Two pC frames timed 1 and 2 form a dose movie: it is fast mode but not a fast movie,
            // carries dose data, and gives 1 both as interval candidate and as the second frame's
            // interval.
            var l_oDoseMovie = ScansHelper.LoadScans(Write(Array729(("MOVIE_1", "mimenix_pC", 1, "Crossplane"), ("MOVIE_2", "mimenix_pC", 2, "Inplane"))));
            Assert.True(l_oDoseMovie.GetIsMovie());
            Assert.True(l_oDoseMovie.GetIsFastMode());
            Assert.False(l_oDoseMovie.GetIsFastMovie());
            Assert.Equal(mimenixDetectorDataTypes.mimenixDetectorData_Dose, l_oDoseMovie.GetDetectorDoseType());
            Assert.Equal(1f, ScansHelper.GetIntervalTimeCandiate(l_oDoseMovie));
            Assert.Equal(1f, l_oDoseMovie.GetIntervalTime(l_oDoseMovie.Item(1)));

            // Frames timed 1 and 1.2, with MOVIE_3 instead of MOVIE_2 on the second, form a fast
            // movie of dose rate; it has no interval candidate, and its second frame's interval is
            // that frame's own 1.2.
            var l_oRateMovie = ScansHelper.LoadScans(Write(Array729(("MOVIE_1", "mimenix_pC", 1, "Crossplane"), ("MOVIE_3", "mimenix_pC", 1.2f, "Crossplane"))));
            Assert.True(l_oRateMovie.GetIsFastMovie());
            Assert.False(l_oRateMovie.GetIsFastMode());
            Assert.Equal(mimenixDetectorDataTypes.mimenixDetectorData_DoseRate, l_oRateMovie.GetDetectorDoseType());
            Assert.True(float.IsNaN(ScansHelper.GetIntervalTimeCandiate(l_oRateMovie)));
            Assert.Equal(1.2f, l_oRateMovie.GetIntervalTime(l_oRateMovie.Item(1)));
        }

        [Fact]
        public void CorrectionsMoveBetweenObjectsAndScans()
        {
            var l_oScan = ScansHelper.LoadScans(Write(PROFILE)).Item(0);
            // The scan's own Correction list is emptied first, so only what Serialize writes is
            // checked.
            l_oScan.Correction = new short[0];
            var l_oCorrections = new Corrections2(ConstructMode.mimenixConstructCopy);
            l_oCorrections.Flags.AddRange(new[] { mimenixCorrections.mimenixCorrections_RTP, mimenixCorrections.mimenixCorrections_DENS, mimenixCorrections.mimenixCorrections_Smoothed, mimenixCorrections.mimenixCorrections_RU });
            l_oCorrections.SetPressure(1013);
            l_oCorrections.SetTemperature(22);
            l_oCorrections.SetReferenceTemperature(20);
            l_oCorrections.SetKUser(1.1f);
            l_oCorrections.SetEnergy(1.05f);
            // With false, pressure, temperature, reference temperature, KUser and Energy land in
            // the scan fields asserted next, as NormTemperature, CorrectionFactor and
            // EnergyCorrectionFactor for the last three.
            CorrectionsHelper.Serialize(l_oCorrections, false, l_oScan);
            Assert.Equal((1013f, 22f, 20f, 1.1f, 1.05f), (l_oScan.Pressure, l_oScan.Temperature, l_oScan.NormTemperature, l_oScan.CorrectionFactor, l_oScan.EnergyCorrectionFactor));
            // Four flags were set, yet six codes are written.
            Assert.Equal(new short[] { 2, 3, 4, 5, 6, 9 }, (short[])l_oScan.Correction);

            var l_oLa48Scans = (MIMENIXScans)ScansHelper.LoadScans(Write(PROFILE));
            l_oCorrections.Flags.Add(mimenixCorrections.mimenixCorrections_CROSS);
            l_oCorrections.SetCrossCalibration(1.03f);
            // With true, on the profile scan and with CROSS added, the cross calibration is
            // written and survives a save and reload, while CorrectionFactor reads back as 1.
            CorrectionsHelper.Serialize(l_oCorrections, true, l_oLa48Scans.Item(0));
            var l_strSaved = Path.Combine(m_strFolder, "saved.mcc");
            ScansHelper.SaveAsMcc(l_oLa48Scans, l_strSaved);
            var l_oLa48 = ScansHelper.LoadScans(l_strSaved).Item(0);
            Assert.Equal((1f, 1.03f), (l_oLa48.CorrectionFactor, l_oLa48.CrossCalibration));
            Assert.Equal(new short[] { 1, 4, 3, 5, 6, 9 }, (short[])l_oLa48.Correction);

            var l_oLoaded = new Corrections2(ConstructMode.mimenixConstructCopy);
            CorrectionsHelper.Load(l_oLoaded, l_oScan);
            // Loading turns the six codes back into six flags, FACTOR and ENERGY besides the four
            // set above, and restores pressure, KUser and Energy.
            Assert.Equal(new List<mimenixCorrections> { mimenixCorrections.mimenixCorrections_RTP, mimenixCorrections.mimenixCorrections_DENS, mimenixCorrections.mimenixCorrections_FACTOR, mimenixCorrections.mimenixCorrections_ENERGY, mimenixCorrections.mimenixCorrections_Smoothed, mimenixCorrections.mimenixCorrections_RU }, l_oLoaded.Flags);
            Assert.Equal((1013f, 1.1f, 1.05f), (l_oLoaded.Pressure, l_oLoaded.KUser, l_oLoaded.Energy));
            // Corrections2Ext built straight from the scan sees the same flags as Load.
            Assert.Equal(l_oLoaded.Flags, new Corrections2Ext(l_oScan).Flags);
            // Serializing the loaded object again writes the same six codes, so the round trip is
            // stable.
            CorrectionsHelper.Serialize(l_oLoaded, false, l_oScan);
            Assert.Equal(new short[] { 2, 3, 4, 5, 6, 9 }, (short[])l_oScan.Correction);
        }

        [Fact]
        public void ConversionsAndAcceleratorComparison()
        {
            // The flag chooses between pulses and triggers for the same trigger unit;
            // GetDeviceUnit maps pulses back to it, and pC maps to DEFAULT.
            Assert.Equal(mimenixMeasUnit.mimenixMeasUnitPulses, Conversion.GetMeasUnit(mimenixDetectorUnit.mimenixDetectorUnit_TRIGG, true));
            Assert.Equal(mimenixMeasUnit.mimenixMeasUnitTriggers, Conversion.GetMeasUnit(mimenixDetectorUnit.mimenixDetectorUnit_TRIGG, false));
            Assert.Equal(mimenixDetectorUnit.mimenixDetectorUnit_TRIGG, Defines.GetDeviceUnit(mimenixMeasUnit.mimenixMeasUnitPulses));
            Assert.Equal(mimenixDetectorUnit.mimenixDetectorUnit_DEFAULT, Defines.GetDeviceUnit(mimenixMeasUnit.mimenix_pC));
            // The same arguments 0.5, 9 and 3 yield 1.5, 0.5, 9 or 0, depending on mode, data type
            // and unit.
            Assert.Equal(1.5f, Conversion.GetMeasTime(mimenixDetectorMeasMode.mimenixDetectorMeasMode_RELMOVE, mimenixDetectorDataTypes.Relative, mimenixDetectorUnit.Rate, 0.5f, 9, 3));
            Assert.Equal(0.5f, Conversion.GetMeasTime(mimenixDetectorMeasMode.mimenixCross, mimenixDetectorDataTypes.mimenixDetectorDataTypes_INT, mimenixDetectorUnit.mimenixDetectorUnit_GOY, 0.5f, 9, 3));
            Assert.Equal(9f, Conversion.GetMeasTime(mimenixDetectorMeasMode.mimenixCross, mimenixDetectorDataTypes.mimenixDetectorDataTypes_AVG, mimenixDetectorUnit.mimenixDetectorUnit_GOY, 0.5f, 9, 3));
            Assert.Equal(0f, Conversion.GetMeasTime(mimenixDetectorMeasMode.mimenixCross, mimenixDetectorDataTypes.Relative, mimenixDetectorUnit.Rate, 0.5f, 9, 3));
            // The flag chooses between the integrated and the plain dose preset for a charge unit.
            Assert.Equal(mimenixMeasPreset.mimenixMeasPreset_INT_DOSE, Conversion.GetMeasPreset(mimenixDetectorUnit.Charge, true));
            Assert.Equal(mimenixMeasPreset.mimenixMeasPreset_DOSE, Conversion.GetMeasPreset(mimenixDetectorUnit.Charge, false));

            var l_oFirst = new ScansAcceleratorAdapter(ScansHelper.LoadScans(Write(PROFILE)));
            var l_oOtherScans = ScansHelper.LoadScans(Write(PROFILE));
            var l_oSecond = new ScansAcceleratorAdapter(l_oOtherScans);
            // Two adapters over separately loaded copies of one file compare equal.
            Assert.True(l_oFirst.Equals(l_oSecond));
            // The gantry is changed on the scans after the adapter was built, and the comparisons
            // below see it, so the adapter reflects later changes to its scans.
            l_oOtherScans.Item(0).Gantry = 180;
            // Gantry counts as a setting, not as data: the data comparison still returns 0, while
            // the settings comparison returns -1.
            Assert.Equal(0, l_oFirst.IsEqual((IAcceleratorDataImmutable)l_oSecond));
            Assert.Equal(-1, l_oFirst.IsEqual((IAcceleratorSettingsImmutable)l_oSecond));
            Assert.False(l_oFirst.Equals(l_oSecond));
            // Comparing with an object of another type gives false rather than throwing.
            Assert.False(l_oFirst.Equals("Linac 1"));
            // An adapter needs at least one scan, so empty scans are refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new ScansAcceleratorAdapter(ScansHelper.CreateScans()));
        }
    }
}
