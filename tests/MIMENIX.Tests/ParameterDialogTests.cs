/*
 * Checks the parameter dialog's helpers and model under German culture, where a comma is the
 * decimal separator. The helper tests cover input checks, conversion between the stored invariant
 * form and the displayed form, and creation of export parameters from possible values. Two further
 * tests work on a ParameterModelDataService over a new temporary SQLite file. One drives load,
 * save and reset; in the other, PropertiesViewModel takes its values from measurements or from
 * saved settings and answers validation requests sent over the default messenger.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;

namespace MIMENIX.Tests
{
    public class ParameterDialogTests : IDisposable
    {
        /// <summary>
        /// German culture reads "1,5" as one and a half, which the checks below rely on.
        /// </summary>
        private static readonly CultureInfo msro_oGerman = CultureInfo.GetCultureInfo("de-DE");
        private readonly string m_strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            // Pooled connections hold the file open, so they are dropped before the delete.
            SQLiteConnection.ClearAllPools();
            File.Delete(m_strFile);
        }

        [Fact]
        public void WrongInputIsRefused()
        {
            Assert.False(ConverterUtilities.CheckDoubleInput("abc", msro_oGerman));
            Assert.True(ConverterUtilities.CheckDoubleInput("1,5", msro_oGerman));
            // Only whole numbers pass: a decimal and an empty string both fail.
            Assert.False(ConverterUtilities.CheckLongInput("1,5", msro_oGerman));
            Assert.False(ConverterUtilities.CheckLongInput(string.Empty, msro_oGerman));
            Assert.False(ConverterUtilities.CheckBooleanInput("yes"));
            Assert.True(ConverterUtilities.CheckBooleanInput("False"));
            // A field size needs exactly two numbers around one 'x'; a single number, a missing
            // side, a letter or a third part each fail, and the message names the failing input.
            foreach (var l_strBad in new[] { "10", "10x", "ax1", "1x2x3", "" })
                Assert.False(ConverterUtilities.CheckFieldSizeInput(l_strBad, msro_oGerman), l_strBad);
            // Either decimal separator is accepted on each side of the 'x'.
            Assert.True(ConverterUtilities.CheckFieldSizeInput("2,5x2.5", msro_oGerman));
        }

        [Fact]
        public void ValuesConvertBetweenStoreAndDisplay()
        {
            // The store form uses a point and the display form the culture's comma with the
            // requested digits, so 2.5 with 2 digits becomes "2,50".
            Assert.Equal("2,50", ConverterUtilities.DoubleStoreStringToDisplayString("2.5", msro_oGerman, 2));
            Assert.Equal("1.5", ConverterUtilities.DoubleDisplayStringToStoreString("1,5", msro_oGerman));
            // Text that does not parse becomes an empty store string rather than an exception.
            Assert.Equal(string.Empty, ConverterUtilities.DoubleDisplayStringToStoreString("x", msro_oGerman));
            Assert.Equal("2,5x10", ConverterUtilities.FieldSizeStoreStringToDisplayString("2.5x10", msro_oGerman));
            Assert.Equal("2.5x10", ConverterUtilities.FieldSizeDisplayStringToStoreString("2,5x10", msro_oGerman));
            // Display names are plural and stored names singular, and each conversion maps one to
            // the other.
            Assert.Equal("Photons", ConverterUtilities.ModalityStoreStringToDisplayString("Photon"));
            Assert.Equal("Electron", ConverterUtilities.ModalityDisplayStringToStoreString("Electrons"));

            // Doubles are rounded to the given precision: 1.26 with one digit gives "1.3", and
            // name and unit are carried into the parameter type.
            var l_oParameter = ConverterBase.CreateParameterFromTrackItPossibleValue("Dose", ParameterValueType.Double, "Gy", "1.26", 1);
            Assert.Equal(("Dose", "Gy", "1.3"), (l_oParameter.ParameterType.Name, l_oParameter.ParameterType.Unit, l_oParameter.Value));
            // Each of these yields null instead of a parameter: a decimal for an integer type, the
            // display spelling for a modality, and blank text.
            Assert.Null(ConverterBase.CreateParameterFromTrackItPossibleValue("MU", ParameterValueType.Integer, null, "1.5", null));
            Assert.Null(ConverterBase.CreateParameterFromTrackItPossibleValue("Modality", ParameterValueType.Modality, null, "Photons", null));
            Assert.Null(ConverterBase.CreateParameterFromTrackItPossibleValue("Energy", ParameterValueType.Text, null, " ", null));
        }

        [Fact]
        public void TheDataServiceLoadsSavesAndResets()
        {
            using (var l_oService = new ParameterModelDataService(m_strFile))
            {
                l_oService.LoadDatabase();
                Assert.True(l_oService.HasParameters);
                // Loading a new file seeds it, and every parameter starts with nine application
                // settings.
                Assert.All(l_oService.TrackitParameters, p => Assert.Equal(9, p.TrackItApplicationSettings.Count));
                var l_oWedge = l_oService.TrackitParameters.Single(p => p.Name == "Wedge");
                l_oWedge.TrackItPossibleValues.Add(new TrackItPossibleValue("15°"));
                l_oService.SaveDatabase();
                Assert.True(l_oService.IsTemplate(l_oWedge));
                Assert.Throws<ArgumentNullException>(() => l_oService.IsTemplate("Wedge"));

                l_oService.LoadDatabase();
                l_oWedge = l_oService.TrackitParameters.Single(p => p.Name == "Wedge");
                Assert.Equal("15°", l_oWedge.TrackItPossibleValues.Single().Value);
                // Switching Wedge to free text removes its possible values, and after reload the
                // whole table is empty, not just this parameter's list.
                l_oWedge.ValueType = ParameterValueType.String;
                l_oService.SaveDatabase();

                l_oService.LoadDatabase();
                Assert.Empty(l_oService.TrackitParameters.Single(p => p.Name == "Wedge").TrackItPossibleValues);
                Assert.Equal(0, l_oService.Context.TrackItPossibleValues.Count());

                l_oService.TrackitParameters.Single(p => p.Name == "Energy").Name = "Renamed";
                // Reset throws away the unsaved rename and rebuilds the seeded content, so Energy
                // is found again after reloading.
                l_oService.ResetToInitialDatabase();
                l_oService.LoadDatabase();
                Assert.Contains(l_oService.TrackitParameters, p => p.Name == "Energy");
            }
        }

        [Fact]
        public void PropertiesComeFromTheMeasurementsOrTheSettings()
        {
            // The identifier selects which application's settings the view models read and write.
            using (var l_oService = new ParameterModelDataService(m_strFile) { ApplicationIdentifier = TrackItApplication.QualiPhant })
            {
                var l_oData = new MeasurementData();
                l_oData.Measurements.Add(new Measurement { TreatmentUnit = new TreatmentUnit("Linac A"), MeasuringSoftware = new MeasuringSoftware("Soft") });
                var l_oProvided = new PropertiesViewModel(l_oService);
                l_oProvided.SetApplicationSpecificData(l_oData);
                // A treatment unit in the measurement fills the radiation unit and locks it
                // against editing, while measuring equipment, absent from the measurement, stays
                // editable.
                Assert.Equal(("Linac A", false, true), (l_oProvided.UserEnteredItemRadiationUnit, l_oProvided.IsEditModeRadiationUnit, l_oProvided.IsEditModeMeasuringEquipment));
                // The view model answers a validation request by reporting its radiation unit as
                // valid.
                Assert.True(Request().RadiationUnit);
                // Each view model is cleaned up before the next one is made, because Request goes
                // to every recipient registered on the default messenger.
                l_oProvided.Cleanup();

                var l_oEntered = new PropertiesViewModel(l_oService);
                l_oEntered.SetApplicationSpecificData(new MeasurementData());
                // Without measurement data the radiation unit must be entered, so an empty entry
                // is reported invalid.
                l_oEntered.UserEnteredItemRadiationUnit = string.Empty;
                Assert.False(Request().RadiationUnit);
                l_oEntered.UserEnteredItemRadiationUnit = "Linac B";
                l_oEntered.UserEnteredItemMeasuringEquipment = "Array";
                l_oEntered.IsPublishMeasuringSoftware = false;
                // Stores the entered values and the publish flag in the settings for this
                // application.
                l_oEntered.SavePublishState();
                l_oEntered.Cleanup();

                var l_oReloaded = new PropertiesViewModel(l_oService);
                l_oReloaded.SetApplicationSpecificData(new MeasurementData());
                // A new view model given empty data takes all three values from what
                // SavePublishState stored.
                Assert.Equal(("Linac B", "Array", false), (l_oReloaded.UserEnteredItemRadiationUnit, l_oReloaded.UserEnteredItemMeasuringEquipment, l_oReloaded.IsPublishMeasuringSoftware));
                l_oReloaded.Cleanup();
            }
        }

        /// <summary>
        /// Messenger.Default.Send delivers synchronously, so recipients have filled in the request
        /// by the time it is returned.
        /// </summary>
        private static ForceValidationRequest Request()
        {
            var l_oRequest = new ForceValidationRequest();
            Messenger.Default.Send(l_oRequest);
            return l_oRequest;
        }
    }
}
