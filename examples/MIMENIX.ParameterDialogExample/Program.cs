/*
 * Builds two photon measurements with energies of 6 MV and 10 MV and hands them to the parameter
 * dialog for MultiCheck, with a parameter database file behind it. Once the user confirms, it
 * prints each measurement's parameters, treatment unit, equipment, software and first comment from
 * the same MeasurementData object that was given as ParametersForCompletion.
 */
using System;
using System.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Views;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.ParameterDialogExample
{
    /// <summary>
    /// Plays a converter: builds two measurements, lets the user complete their parameters in the
    /// dialog, and prints the result. Usage: MIMENIX.ParameterDialogExample.exe DATABASEFILE
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// WPF needs a single-threaded apartment on the thread that creates its windows.
        /// </summary>
        [STAThread]
        private static int Main(string[] p_astrArgs)
        {
            var l_oData = new MeasurementData();
            foreach (var l_strEnergy in new[] { "6 MV", "10 MV" })
            {
                var l_oMeasurement = new Measurement();
                l_oMeasurement.Parameters.Add(new Parameter(new ParameterType("Energy"), l_strEnergy));
                // The modality is stored as the member name "Photon", not its display name
                // "Photons".
                l_oMeasurement.Parameters.Add(new Parameter(new ParameterType("Modality"), Modality.Photon.ToString()));
                l_oData.Measurements.Add(l_oMeasurement);
            }

            // Without an argument the service opens "parameters.db", resolved against the working
            // directory.
            using (var l_oService = new ParameterModelDataService(p_astrArgs.Length > 0 ? p_astrArgs[0] : "parameters.db")
                   { ApplicationIdentifier = TrackItApplication.MultiCheck, ParametersForCompletion = l_oData })
            using (var l_oViewModel = new ParameterViewModel(l_oService))
            {
                // ShowDialog gives false or null when the dialog is not confirmed, and both end
                // the run with code 1 without printing anything.
                if (new ParameterDialog(l_oViewModel).ShowDialog() != true)
                    return 1;
            }

            foreach (var l_oMeasurement in l_oData.Measurements)
            {
                Console.WriteLine("Measurement: " + string.Join(", ", l_oMeasurement.Parameters.Select(p => $"{p.ParameterType.Name} = {p.Value} {p.ParameterType.Unit}")));
                // The null-conditional operators leave a field empty where the unit, equipment,
                // software or comment is not set.
                Console.WriteLine($"  unit {l_oMeasurement.TreatmentUnit?.Name}, equipment {l_oMeasurement.MeasuringEquipment?.Name}, software {l_oMeasurement.MeasuringSoftware?.Name}, " +
                                  $"comment {l_oMeasurement.Comments.FirstOrDefault()?.Text}");
            }
            return 0;
        }
    }
}
