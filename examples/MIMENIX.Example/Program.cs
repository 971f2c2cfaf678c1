/*
 * Reads the measurement file named by the first argument and prints its detector, accelerator
 * settings and the points of one profile. It then stores the energy as a MultiCheck publish value
 * in the settings, saves them and loads them again to print the value back. Finally it lists the
 * parameters and version history of the parameter database file named by the second argument.
 */
using System;
using System.Linq;
using MIMENIX.Database.EntityFramework.SQLite;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Scans.Adapter;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Example
{
    /// <summary>
    /// Plays the caller of the libraries: reads a scans file, keeps a publish value in the
    /// settings and lists a parameter database.
    /// Usage: MIMENIX.Example.exe SCANSFILE DATABASEFILE
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] p_astrArgs)
        {
            if (p_astrArgs.Length != 2)
            {
                Console.Error.WriteLine("Usage: MIMENIX.Example.exe SCANSFILE DATABASEFILE");
                return 2;
            }

            FileReaderMcc l_oReader;
            try
            {
                // Only the construction is guarded: a file that cannot be opened or read ends the
                // run with its message and code 1, while errors after this point are not caught.
                l_oReader = new FileReaderMcc(p_astrArgs[0]);
            }
            catch (Exception l_oException)
            {
                Console.Error.WriteLine(l_oException.Message);
                return 1;
            }
            var l_oAccelerator = l_oReader.AcceleratorSettingsAndDataImmutable;
            Console.WriteLine($"Detector: {l_oReader.DetectorKey}, mode: {l_oReader.MeasMode}, dose type: {l_oReader.DataType}");
            Console.WriteLine($"Accelerator: {l_oAccelerator.Linac}, {l_oAccelerator.Modality}, energy {l_oAccelerator.Energy}, " +
                              $"field {l_oAccelerator.FieldCrossplane} x {l_oAccelerator.FieldInplane}, SSD {l_oAccelerator.SSD}, gantry {l_oAccelerator.GantryAngle}");
            foreach (var l_oPoint in l_oReader.GetProfileData(l_oReader.DataSubSet, 0).Points)
                Console.WriteLine($"  {l_oPoint.Position,8} {l_oPoint.Value,8}");

            var l_oConfiguration = Configuration.Load();
            // The value is the energy followed by " MV", so an energy of 6 is stored as "6 MV"
            // under the key "MultiCheck" and the name "Energy".
            l_oConfiguration.SetPublishValue(TrackItApplication.MultiCheck.ToString(), "Energy", l_oAccelerator.Energy + " MV");
            Configuration.Save(l_oConfiguration);
            // A fresh Load after Save reads the value back through the settings instead of from
            // the object just edited.
            Console.WriteLine("Stored publish value: " + Configuration.Load().GetPublishValue(TrackItApplication.MultiCheck.ToString(), "Energy"));

            // The using block disposes the context when the listing ends, even if it throws.
            using (var l_oContext = new TrackItParametersContext("Data Source=" + p_astrArgs[1]))
            {
                foreach (var l_oParameter in l_oContext.TrackItParameters.ToList())
                    Console.WriteLine($"Parameter: {l_oParameter.Name} ({l_oParameter.ValueType}) {l_oParameter.TrackItUnit?.UnitSymbol}");
                foreach (var l_oEntry in l_oContext.ReadDatabaseHistory().Result)
                    Console.WriteLine($"Database version {l_oEntry.GetVersion()} of {l_oEntry.GetDateTimeOffset():yyyy-MM-dd}");
            }
            return 0;
        }
    }
}
