/*
 * Sets up the MVVM Light container once and hands out the parameter view model from it.
 * GetViewModelLocator creates the single instance lazily. Its constructor points ServiceLocator at
 * SimpleIoc.Default and registers one data service, the design one in design mode and
 * ParameterModelDataService otherwise, plus a view model wrapping that same instance. Cleanup
 * disposes and unregisters the runtime registrations and drops the singleton, so the next
 * GetViewModelLocator call builds everything again.
 */
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using log4net;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels {
   /// <summary>
   /// This class contains static references to all the view models in the
   /// application and provides an entry point for the bindings.
   /// </summary>
   public class ViewModelLocator {
      private static ViewModelLocator                        ms_oLocator;
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance" , "CA1802:UseLiteralsWhereAppropriate")]
      private static readonly ILog                           msro_oLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Initializes a new instance of the ViewModelLocator class.
      /// </summary>
      private ViewModelLocator()
      {
         msro_oLogger.Debug(@"Initializing ...");

         ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
         msro_oLogger.Debug(@"Registering view models (local)...");
         if (GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic) {
            var l_oModelDataService = new ParameterModelDesignDataService();

            // The factory returns the one instance created above, and true creates it immediately.
            // So the interface resolution and the view model share a single data service.
            SimpleIoc.Default.Register<IParameterModelDataService>(() => l_oModelDataService, true);

            // The IsRegistered check keeps a repeated construction from registering the view model
            // twice.
            if (SimpleIoc.Default.IsRegistered<ParameterDesignViewModel>() == false) {
               SimpleIoc.Default.Register<ParameterDesignViewModel>(() => new ParameterDesignViewModel(l_oModelDataService), true);
            }
         } else {
            var l_oModelDataService = new ParameterModelDataService();

            SimpleIoc.Default.Register<IParameterModelDataService>(() => l_oModelDataService, true);

            if (SimpleIoc.Default.IsRegistered<ParameterViewModel>() == false) {
               SimpleIoc.Default.Register<ParameterViewModel>(() => new ParameterViewModel(l_oModelDataService), true);
            }
         }
         msro_oLogger.Debug(@"Initializing completed.");
      }

      /// <summary>
      /// Gets the Parameter view model.
      /// </summary>
      public ParameterViewModelBase ParametersViewModel
      {
         get
         {
            // Checks design mode again, so the resolved type matches the branch the constructor
            // registered.
            if (GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic) {
               return ServiceLocator.Current.GetInstance<ParameterDesignViewModel>();
            }
            return ServiceLocator.Current.GetInstance<ParameterViewModel>();
         }
      }

      /// <summary>
      /// Gibt das ViewModellLocator-Objekt zurück (singleton-pattern)
      /// </summary>
      /// <returns>The <see cref="ViewModelLocator" />.</returns>
      public static ViewModelLocator GetViewModelLocator()
      {
         // Builds the locator on the first call, or after Cleanup has cleared the field; later
         // calls return the cached one.
         if (ms_oLocator == null) {
            ms_oLocator = new ViewModelLocator();
            return ms_oLocator;
         }
         return ms_oLocator;
      }

      /// <summary>
      /// Cleans up.
      /// </summary>
      public void Cleanup()
      {
         msro_oLogger.Debug(@"Cleaning up ...");

         // With no provider set nothing can be resolved, so only the cached locator is cleared.
         if (ServiceLocator.IsLocationProviderSet == false) {
            ms_oLocator = null;
            return;
         }

         // View models are disposed before the data services they wrap. Both registrations are
         // then removed so a new constructor can register them again.
         foreach (ParameterViewModel oViewModel in ServiceLocator.Current.GetAllInstances<ParameterViewModel>()) {
            oViewModel.Dispose();
         }

         foreach (IParameterModelDataService oDataService in ServiceLocator.Current.GetAllInstances<IParameterModelDataService>()) {
            oDataService.Dispose();
         }

         if (SimpleIoc.Default.IsRegistered<ParameterViewModel>() == true) {
            SimpleIoc.Default.Unregister<ParameterViewModel>();
         }
         if (SimpleIoc.Default.IsRegistered<IParameterModelDataService>() == true) {
            SimpleIoc.Default.Unregister<IParameterModelDataService>();
         }
         ms_oLocator = null;
         msro_oLogger.Debug(@"Cleaning up completed.");
      }
   }
}
