/*
 * Hosts the parameter window and connects it to the shared view models and the messenger. The
 * constructor applies the configured language and hands the configuration to the view model taken
 * from the locator. It then builds the markup, registers message handlers and restores the saved
 * size, position and state. Notification messages either tear the view down or switch the window
 * off and on around database loading. Validation errors raised by grid text boxes go to the
 * ParameterViewModel resolved from the service locator.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using GalaSoft.MvvmLight.Messaging;

using CommonServiceLocator;

using MIMENIX.Components.Wpf.Constants;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.Common;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

using Application = System.Windows.Application;
using Validation = System.Windows.Controls.Validation;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views
{
   /// <summary>
   /// Main window displaying all parameters and providing actions.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public partial class ParametersView : INotifyPropertyChanged
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      public ParametersView(Configuration p_oConfiguration)
      {
         // Set before the markup is loaded, so elements created by InitializeComponent inherit the
         // configured language.
         Language = XmlLanguage.GetLanguage(p_oConfiguration.Language);

         // The cast requires the locator's view model to derive from ParameterViewModelBase; it
         // gets the configuration before the markup's bindings are created.
         DataContext = ViewModelLocator.GetViewModelLocator().ParametersViewModel;
         ((ParameterViewModelBase)this.DataContext).Config = p_oConfiguration;

         this.InitializeComponent();

         //Register to show help
         Messenger.Default.Register<HelpRequest>(this, nameof(ParametersView), x => x.Show(null));
         // Each registration uses nameof(ParametersView) as token, so only messages sent with that
         // token reach these handlers.
         Messenger.Default.Register<eNotificationMessage>(this, nameof(ParametersView), this.CloseApplicationCommands);
         // Any WindowRequest sent under this token must be a DialogRequest, as the cast requires;
         // the dialog is shown with this window as owner.
         Messenger.Default.Register<WindowRequest>(this, nameof(ParametersView), x => ((DialogRequest)x).ShowDialog(this));
         Messenger.Default.Register<MessageBoxRequest>(this, nameof(ParametersView), x => x.Show(this));
      
         var iWidth = p_oConfiguration.WindowWidth;
         var iHeight = p_oConfiguration.WindowHeight;
         var iLeft = p_oConfiguration.WindowLeft;
         var iTop = p_oConfiguration.WindowTop;
         var iState = p_oConfiguration.WindowState;

         Width = iWidth;
         Height = iHeight;
         // int.MinValue in either coordinate marks a missing position, e.g. Left = int.MinValue
         // with Top = 120 still centres the window in Normal state.
         if ((iLeft == int.MinValue) || (iTop == int.MinValue))
         {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            WindowState = WindowState.Normal;
         }
         else
         {
            // A stored 0 (Normal) keeps the current state; other values are cast directly, e.g. 2
            // becomes Maximized.
            if (iState != 0)
               WindowState = (WindowState)iState;

            Left = iLeft;
            Top = iTop;
         }
      }

      /// <summary>
      /// Getter for the locator of the view.
      /// </summary>
      public ViewModelLocator GetLocator => ViewModelLocator.GetViewModelLocator();

      

      private void CloseApplicationCommands(eNotificationMessage p_oNotificationMessage)
      {
         switch (p_oNotificationMessage)
         {
            case eNotificationMessage.ApplicationClosing:
            {
               // Close application immediately
               Messenger.Default.Unregister(this);
               ViewModelLocator.GetViewModelLocator().Cleanup();
               this.Close();
               break;
            }
            // Both release the messenger registrations and the locator's view models but leave the
            // window open.
            case eNotificationMessage.ChangesSaved:
            case eNotificationMessage.Cancel:
            {
               Messenger.Default.Unregister(this);
               ViewModelLocator.GetViewModelLocator().Cleanup();
               break;
            }
            case eNotificationMessage.DatabaseLoading:
            {
               // CheckAccess is false when the message comes from another thread; IsEnabled must
               // be set on the window's dispatcher thread, so Invoke marshals the change there and
               // waits for it.
               if (!CheckAccess())
               {
                  Dispatcher.Invoke(() =>
                  {
                     IsEnabled = false;
                  });
               }
               else
               {
                  IsEnabled = false;
               }
               break;
            }
            case eNotificationMessage.DatabaseLoaded:
            {
               if (!CheckAccess())
               {
                  Dispatcher?.Invoke(() =>
                  {
                     IsEnabled = true;
                  });
               }
               else
               {
                  IsEnabled = true;
               }
               break;
            }
            // A load error changes nothing, so the window keeps its current enabled state.
            case eNotificationMessage.DatabaseLoadError:
            {
               break;
            }
         }
      }

      /// <summary>
      /// Activates the given ErrorTemplate to indicate an invalid input value.
      /// </summary>
      private void ParametersDataGrid_OnError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
      {
         // Only errors from TextBox editors are forwarded; other sources inside the grid are
         // ignored.
         if (!(p_oEventArgs.OriginalSource is TextBox))
            return;

         var oViewModel = ServiceLocator.Current.GetInstance<ParameterViewModel>();
         oViewModel.ValidationError(p_oSender, p_oEventArgs);
      }

      private void Button_Close_Click(object p_oSender, RoutedEventArgs p_oEventArgs)
      {
         // Click comes before the button's command, so the window closes once the command has run.
         Dispatcher.BeginInvoke(new System.Action(Close));
      }

      private void ParametersView_Closing(object p_oSender, CancelEventArgs p_oEventArgs)
      {
      }

#region INPC stuff
      /// <summary>
      /// Event handler of the base class, which is used to notify the UI of property changes.
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Method to fire a property changed event.
      /// </summary>
      /// <param name="p_oPropertyName"></param>
      protected virtual void OnPropertyChanged([CallerMemberName] string p_oPropertyName = null)
      {
         // Raises nothing when no handler is attached; called without an argument,
         // CallerMemberName supplies the calling member's name.
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
      }
#endregion

   }
}
