/*
 * Drives the parameter library through ParameterViewModel and ParameterModelDataService, each time
 * on a new temporary SQLite file that loading seeds with six parameters. The view model loads in
 * the background and reports DatabaseLoaded, ApplicationClosing or Cancel over the default
 * messenger under the "ParametersView" token. The tests therefore register their handlers first
 * and wait for the load, and afterwards read back through a separate service to see what reached
 * the file. The unit tests check unique naming, reload undoing unsaved edits, and unit links
 * returning to their parameters.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.Common;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;
using Xunit;

namespace MIMENIX.Tests
{
    public class ParameterLibraryTests : IDisposable
    {
        /// <summary>
        /// A new name for each test instance keeps tests from seeing each other's data.
        /// </summary>
        private readonly string m_strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            // The default messenger is static; without unregistering, this test's handlers would
            // keep firing, and keep this object alive, in later tests.
            Messenger.Default.Unregister(this);
            SQLiteConnection.ClearAllPools();
            File.Delete(m_strFile);
        }

        /// <summary>
        /// Opens a second, independent service on the same file to read back what was saved.
        /// </summary>
        private ParameterModelDataService Load()
        {
            var l_oService = new ParameterModelDataService(m_strFile);
            l_oService.LoadDatabase();
            return l_oService;
        }

        [Fact]
        public void TheEditorListsAddsDeletesSavesAndAsksForHelp()
        {
            // Messages may arrive on the loading thread, hence a thread-safe queue and an event to
            // wait on.
            var l_oMessages = new System.Collections.Concurrent.ConcurrentQueue<eNotificationMessage>();
            var l_oLoaded = new ManualResetEventSlim();
            Messenger.Default.Register<eNotificationMessage>(this, "ParametersView", m => { l_oMessages.Enqueue(m); if (m == eNotificationMessage.DatabaseLoaded) l_oLoaded.Set(); });
            HelpRequest l_oHelp = null;
            Messenger.Default.Register<HelpRequest>(this, "ParametersView", r => l_oHelp = r);

            var l_oViewModel = new ParameterViewModel(new ParameterModelDataService(m_strFile)) { Config = Configuration.Load() };
            // The DatabaseLoaded message sets the event; the test fails if it has not arrived
            // within 30 seconds.
            Assert.True(l_oLoaded.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(6, l_oViewModel.TrackItParameters.Count);

            l_oViewModel.CreateNewCommand.Execute(null);
            l_oViewModel.CreateNewCommand.Execute(null);
            // A repeated default name gets a numbered suffix: the first new parameter keeps "New
            // parameter" and the second becomes "New parameter (2)".
            Assert.Equal(new[] { "New parameter", "New parameter (2)" }, l_oViewModel.TrackItParameters.Skip(6).Select(p => p.OriginalParameter.Name));
            // Like the seeded parameters, a new one gets a setting for each of the nine
            // applications.
            Assert.Equal(9, l_oViewModel.TrackItParameters.Last().OriginalParameter.TrackItApplicationSettings.Count);

            l_oViewModel.DeleteCommand.Execute(l_oViewModel.TrackItParameters.Last());
            l_oViewModel.DeleteCommand.Execute(l_oViewModel.TrackItParameters.First(p => p.OriginalParameter.Name == "Energy"));
            // Energy stays in the list after Delete, so only "New parameter (2)" is gone: 6 + 2 −
            // 1 = 7.
            Assert.Equal(7, l_oViewModel.TrackItParameters.Count);

            l_oViewModel.Config.Language = "de";
            // The help file name carries the configured language, so "de" gives a name ending in
            // ".de.chm".
            l_oViewModel.HelpCommand.Execute(null);
            Assert.EndsWith("Track-it Import Configuration.de.chm", l_oHelp.HelpFile);

            // Accept saves the changes and asks the view to close.
            l_oViewModel.AcceptCommand.Execute(null);
            Assert.Contains(eNotificationMessage.ApplicationClosing, l_oMessages);
            l_oViewModel.Dispose();

            using (var l_oService = Load())
            {
                // Read back from the file: Energy survived, "New parameter" was saved, and its
                // deleted twin was not.
                Assert.Equal(new[] { "Energy", "New parameter" }, l_oService.TrackitParameters.Select(p => p.Name).Where(n => n == "Energy" || n.StartsWith("New")));
                // Its nine application settings were written together with it.
                Assert.Equal(9, l_oService.Context.TrackItApplicationSettings.Count(s => s.TrackItParameter.Name == "New parameter"));
            }
        }

        [Fact]
        public void CancelSavesNothing()
        {
            var l_oLoaded = new ManualResetEventSlim();
            var l_bCancelled = false;
            Messenger.Default.Register<eNotificationMessage>(this, "ParametersView", m => { l_bCancelled |= m == eNotificationMessage.Cancel; if (m == eNotificationMessage.DatabaseLoaded) l_oLoaded.Set(); });
            var l_oViewModel = new ParameterViewModel(new ParameterModelDataService(m_strFile));
            Assert.True(l_oLoaded.Wait(TimeSpan.FromSeconds(30)));
            l_oViewModel.CreateNewCommand.Execute(null);
            // An unsaved new parameter counts as a pending change.
            Assert.True(l_oViewModel.HasChanges);
            l_oViewModel.CancelCommand.Execute(null);
            Assert.True(l_bCancelled);
            l_oViewModel.Dispose();

            // Cancel wrote nothing, so the file still holds only the six seeded parameters.
            using (var l_oService = Load())
                Assert.Equal(6, l_oService.TrackitParameters.Count);
        }

        [Fact]
        public void ResetReturnsOneApplicationToItsDefaults()
        {
            using (var l_oService = Load())
            {
                // Moves every setting of every application away from its default.
                foreach (var l_oSetting in l_oService.Context.TrackItApplicationSettings.Local)
                    l_oSetting.IsShow = !l_oSetting.IsDefault;
                var l_iShown = 0;
                // Counts IsShow change notifications to learn how many settings the reset touches.
                foreach (var l_oSetting in l_oService.Context.TrackItApplicationSettings.Local)
                    l_oSetting.PropertyChanged += (s, e) => l_iShown += e.PropertyName == "IsShow" ? 1 : 0;
                // Only the chosen application is reset; its settings carry ApplicationId 4, one
                // per seeded parameter, hence six notifications.
                l_oService.ResetDefaults(TrackItApplication.MultiCheck);
                Assert.Equal(6, l_iShown);
                var l_oSettings = l_oService.Context.TrackItApplicationSettings.Local;
                Assert.All(l_oSettings.Where(s => s.ApplicationId == 4), s => Assert.Equal(s.IsDefault, s.IsShow));
                // All other applications keep the non-default state set above.
                Assert.All(l_oSettings.Where(s => s.ApplicationId != 4), s => Assert.NotEqual(s.IsDefault, s.IsShow));
            }
        }

        [Fact]
        public void UnitsGetUniqueNamesAndReloadAsSaved()
        {
            using (var l_oService = Load())
            {
                // "cm" and "Centimeter" exist already, so both get the " (2)" suffix, and a unit
                // added by the user is not a template.
                l_oService.AddUnitNew("cm", "Centimeter");
                var l_oUnit = l_oService.TrackitUnits.Last();
                Assert.Equal(("cm (2)", "Centimeter (2)", false), (l_oUnit.UnitSymbol, l_oUnit.Description, l_oUnit.IsTemplate));
                l_oService.SaveAllChanges();

                l_oService.DeleteUnit(l_oUnit);
                l_oService.AddUnitNew("Gy", "Gray");
                Assert.True(l_oService.HasChanges);
                // Reload drops both unsaved edits, the delete and the add, and clears HasChanges.
                l_oService.ReloadUnits();
                Assert.Contains(l_oUnit, l_oService.TrackitUnits);
                Assert.DoesNotContain(l_oService.TrackitUnits, u => u.UnitSymbol == "Gy");
                Assert.False(l_oService.HasChanges);

                // This time the delete is saved, so a fresh load no longer lists the unit.
                l_oService.DeleteUnit(l_oUnit);
                l_oService.SaveAllChanges();
            }
            using (var l_oService = Load())
                Assert.DoesNotContain(l_oService.TrackitUnits, u => u.UnitSymbol == "cm (2)");
        }

        [Fact]
        public void ReloadedUnitsComeBackToTheirParameters()
        {
            using (var l_oService = Load())
            {
                // What the unit editor does on Delete and then Cancel (its view model needs WPF).
                var l_oParameter = l_oService.TrackitParameters.Single(p => p.Name == "Field size");
                var l_oUnit = l_oParameter.TrackItUnit;
                // Deleting a unit also clears it from the parameter that used it.
                l_oService.DeleteUnit(l_oUnit);
                Assert.Null(l_oParameter.TrackItUnit);
                l_oService.ReloadUnits();
                // Reload brings back the very same unit object and hands it back to the parameter.
                Assert.Same(l_oUnit, l_oParameter.TrackItUnit);
                // Saving afterwards keeps the link, as the read-back finding "cm" shows.
                l_oService.SaveAllChanges();
            }
            using (var l_oService = Load())
                Assert.Equal("cm", l_oService.TrackitParameters.Single(p => p.Name == "Field size").TrackItUnit.UnitSymbol);
        }

        [Fact]
        public void AFailedLoadLeavesEmptyLists()
        {
            // Text that is not a SQLite database makes loading throw.
            File.WriteAllText(m_strFile, "not a database");
            using (var l_oService = new ParameterModelDataService(m_strFile))
            {
                Assert.ThrowsAny<Exception>(() => l_oService.LoadDatabase());
                // The failed load leaves both lists empty rather than null.
                Assert.Empty(l_oService.TrackitParameters);
                Assert.Empty(l_oService.TrackitUnits);
            }
        }
    }
}
