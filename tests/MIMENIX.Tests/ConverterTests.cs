/*
 * Exercises the converter side through its public API: a settings object is changed, saved and
 * read back, both here and in a fresh application domain. It also compares and prints measuring
 * devices, fills a statistic from a small XML file, and checks a measurement's identifier against
 * an MD5 built here from the same key. The settings written by Configuration.Save outlive the
 * test, so the first test keys its publish value with a new GUID and deletes that value at the
 * end.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.MultiCheckToTrackIt;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;

namespace MIMENIX.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void SettingsSurviveSaveAndLoad()
        {
            // A fresh key per run, so a publish value left behind by an earlier run cannot make
            // the asserts pass; adding "Missing" later builds a key that is surely absent.
            var l_strParameter = "Energy" + Guid.NewGuid().ToString("N");
            var l_oConfiguration = Configuration.Load();
            l_oConfiguration.Language = "de";
            l_oConfiguration.WindowWidth = 812;
            // Flipping the current flag forces a change whatever the stored file held, so the
            // read-back proves the save rather than a default.
            l_oConfiguration.IsMultiCheckLimitsInExport = !l_oConfiguration.IsMultiCheckLimitsInExport;
            l_oConfiguration.SetPublishValue("MultiCheck", l_strParameter, "6 MV");
            l_oConfiguration.SetPublishState("MultiCheck", l_strParameter, false);
            l_oConfiguration.SetMeasuringEquipment("MultiCheck", "Array 1");
            l_oConfiguration.SetMeasuringSoftware("MultiCheck", "Software 2");
            l_oConfiguration.SetRadiationUnit("MultiCheck", "Linac 3");
            Configuration.Save(l_oConfiguration);

            // A second application domain stands for a new process: it sees only what reached the file.
            var l_oDomain = AppDomain.CreateDomain("NewProcess", null, AppDomain.CurrentDomain.SetupInformation);
            l_oDomain.SetData("Parameter", l_strParameter);
            // DoCallBack runs the static method inside the other domain, and values cross the
            // boundary only through SetData and GetData.
            l_oDomain.DoCallBack(LoadInThisDomain);
            // The other domain reports the publish value and the window width joined by a space:
            // "6 MV" + " " + 812.
            Assert.Equal("6 MV 812", l_oDomain.GetData("Loaded"));
            AppDomain.Unload(l_oDomain);

            var l_oLoaded = Configuration.Load();
            Assert.Equal("de", l_oLoaded.Language);
            Assert.Equal(812, l_oLoaded.WindowWidth);
            // The flag set through IsMultiCheckLimitsInExport is read back through the
            // per-application getter, so both reach one stored value.
            Assert.Equal(l_oConfiguration.IsMultiCheckLimitsInExport, l_oLoaded.GetIsLimitsInExport(TrackItApplication.MultiCheck));
            Assert.Equal("6 MV", l_oLoaded.GetPublishValue("MultiCheck", l_strParameter));
            Assert.False(l_oLoaded.GetPublishState("MultiCheck", l_strParameter));
            // An unknown parameter gives null, not false, so "never set" stays distinguishable
            // from "set to false".
            Assert.Null(l_oLoaded.GetPublishState("MultiCheck", l_strParameter + "Missing"));
            Assert.Equal("Array 1", l_oLoaded.GetMeasuringEquipment("MultiCheck"));
            Assert.Equal("Software 2", l_oLoaded.GetMeasuringSoftware("MultiCheck"));
            Assert.Equal("Linac 3", l_oLoaded.GetRadiationUnit("MultiCheck"));
            // Copy must produce an object that compares equal to its source.
            Assert.Equal(l_oLoaded, l_oLoaded.Copy());

            // No Save follows, yet the fresh Load below no longer sees the value, so the delete
            // reaches the file by itself; an absent value reads as an empty string rather than
            // null.
            l_oLoaded.DeletePublishValue("MultiCheck", l_strParameter);
            Assert.Equal(string.Empty, Configuration.Load().GetPublishValue("MultiCheck", l_strParameter));
        }

        [Fact]
        public void MeasuringDeviceComparesByNameOrByAllParts()
        {
            // With three arguments only the name takes part in equality, so a different type and
            // serial number still compare equal.
            Assert.Equal(new MeasuringDevice("Chamber", "T1", "42"), new MeasuringDevice("Chamber", "T2", "43"));
            // A fourth argument of true makes every part count, so here the serial numbers 42 and
            // 43 make the devices differ.
            Assert.NotEqual(new MeasuringDevice("Chamber", "T1", "42", true), new MeasuringDevice("Chamber", "T1", "43"));
            Assert.Equal(new MeasuringDevice("Chamber", "T1", "42", true), new MeasuringDevice("Chamber", "T1", "42"));
            Assert.Equal("Chamber T1 (SN: 42)", new MeasuringDevice("Chamber", "T1", "42").ToString());
            // A blank type and no serial number leave only the name in the text.
            Assert.Equal("Chamber", new MeasuringDevice("Chamber", " ").ToString());
        }

        [Fact]
        public void StatisticReadsTheOneContentNode()
        {
            var l_strFile = Path.GetTempFileName();
            // A single Content element holds one decimal written with a comma and one written with
            // a point, and both must parse.
            File.WriteAllText(l_strFile, "<MIMENIX><Content><CAXDoseDeviation>1,5</CAXDoseDeviation><Flatness2D>2.25</Flatness2D>" +
                "<NormProtocolName>P1</NormProtocolName><Ecorr>0.9</Ecorr><MyFactor>3</MyFactor><UserComment>ok</UserComment></Content></MIMENIX>");
            var l_oStatistic = new Statistic();
            Assert.True(l_oStatistic.ImportFromXml(l_strFile));
            Assert.Equal(1.5, l_oStatistic.CaxDoseDeviation);
            Assert.Equal(2.25, l_oStatistic.Flatness2D);
            Assert.Equal("P1", l_oStatistic.ProtocolName);
            // Element names and property names differ: Ecorr fills BqFactor and MyFactor fills
            // LinearAbsorptionCoefficient.
            Assert.Equal(0.9, l_oStatistic.BqFactor);
            Assert.Equal(3, l_oStatistic.LinearAbsorptionCoefficient);
            Assert.Equal("ok", l_oStatistic.UserComment);
            // An element that is absent leaves its nullable property null.
            Assert.Null(l_oStatistic.WedgeAngle);

            // Two Content nodes, no Content node and a missing file each make the import return
            // false instead of throwing.
            File.WriteAllText(l_strFile, "<MIMENIX><Content/><Content/></MIMENIX>");
            Assert.False(new Statistic().ImportFromXml(l_strFile));
            File.WriteAllText(l_strFile, "<MIMENIX/>");
            Assert.False(new Statistic().ImportFromXml(l_strFile));
            File.Delete(l_strFile);
            Assert.False(new Statistic().ImportFromXml(l_strFile));
        }

        [Fact]
        public void HashCodeIsTheMd5OfTheDocumentedKey()
        {
            var l_oMeasurement = new MultiCheckMeasurement { DateTime = "2024-01-02 03:04", LRValues = { 1.0, 2.0 }, TGValues = { 3.0 } };
            l_oMeasurement.MeasurementDevices["detector"] = new MeasuringDevice("MultiCheck");
            // Without a light-field radiation no hash is made: the call returns false and Guid
            // stays null.
            Assert.False(l_oMeasurement.CalculateHashCode());
            Assert.Null(l_oMeasurement.Guid);

            // Each profile list is encoded separately and the two strings are then joined: the two
            // LR doubles give 16 bytes for one Base64 string, and the TG double gives 8 bytes for
            // another.
            var l_strProfiles = Convert.ToBase64String(new[] { 1.0, 2.0 }.SelectMany(BitConverter.GetBytes).ToArray())
                + Convert.ToBase64String(BitConverter.GetBytes(3.0));
            l_oMeasurement.LightFieldRadiation = new LightFieldRadiation();
            Assert.True(l_oMeasurement.CalculateHashCode());
            // The key is the date, "_", the device name, "_", then the profile strings.
            Assert.Equal(Md5("2024-01-02 03:04_MultiCheck_" + l_strProfiles), l_oMeasurement.Guid);

            l_oMeasurement.Statistic = new Statistic { ProtocolName = "P1" };
            Assert.True(l_oMeasurement.CalculateHashCode());
            // Once present, a protocol name sits between the device name and the profiles,
            // followed by its own "_".
            Assert.Equal(Md5("2024-01-02 03:04_MultiCheck_P1_" + l_strProfiles), l_oMeasurement.Guid);
        }

        private static void LoadInThisDomain()
        {
            var l_oLoaded = Configuration.Load();
            AppDomain.CurrentDomain.SetData("Loaded", l_oLoaded.GetPublishValue("MultiCheck", (string)AppDomain.CurrentDomain.GetData("Parameter")) + " " + l_oLoaded.WindowWidth);
        }

        /// <summary>
        /// Lower-case hexadecimal MD5 of the UTF-8 bytes, which is the form Guid is expected to
        /// take.
        /// </summary>
        private static string Md5(string p_strText)
        {
            using (var l_oMd5 = MD5.Create())
                return string.Concat(l_oMd5.ComputeHash(Encoding.UTF8.GetBytes(p_strText)).Select(b => b.ToString("x2")));
        }
    }
}
