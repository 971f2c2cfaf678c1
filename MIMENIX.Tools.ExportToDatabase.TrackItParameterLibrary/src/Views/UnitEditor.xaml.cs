using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

using GalaSoft.MvvmLight.Messaging;

using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

using Validation = System.Windows.Controls.Validation;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views
{
   /// <summary>
   /// Window for viewing and editing units from the database.
   /// </summary>
   [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   public partial class UnitEditor : IDisposable
   {
      private readonly UnitEditorViewModel m_oViewModel;
      private bool m_bDisposed;

      /// <summary>
      /// Constructor.
      /// </summary>
      public UnitEditor(IParameterModelDataService p_oParameterModelDataService, Configuration p_oConfiguration)
      {
         // Language is set before InitializeComponent so the XAML uses the configured culture.
         Language = XmlLanguage.GetLanguage(p_oConfiguration.Language);

         this.InitializeComponent();
         this.Title = Properties.Resources.WINDOW_TITLE_UNITS;

         // This window creates its own view model and disposes it in Dispose and on closing.
         this.m_oViewModel = new UnitEditorViewModel(p_oParameterModelDataService, p_oConfiguration);
         this.DataContext = this.m_oViewModel;

         // These registrations use no token, so any untokened message of these types reaches this
         // window until it unregisters on closing.
         Messenger.Default.Register<TrackItUnit>(this, this.HandleEvent);
         Messenger.Default.Register<ValidationResult>(this, this.UnitsDataGrid_OnError);
         Messenger.Default.Register<MIMENIX.Components.Wpf.Messenger.HelpRequest>(this, x => x.Show(null));
         Messenger.Default.Register<ExceptionMessageBox>(this, x => x.ShowDialog(this));
      }

      /// <summary>
      /// Activates the given ErrorTemplate to indicate an invalid input value.
      /// </summary>
      public void UnitsDataGrid_OnError(ValidationResult p_oArguments)
      {
         this.HandleErrorLocal(p_oArguments);
      }

      /// <summary>
      /// Event handler to refresh UI when units are edited.
      /// </summary>
      private void HandleEvent<T>(T p_oObj)
      {
         //refresh grid when added unit to database 
         this.DataGrid_UserDefinedUnits.SelectedItem = null;
         // Clearing the selection first makes a selection change fire even when p_oObj is already
         // the selected item.
         this.DataGrid_UserDefinedUnits.SelectedItem = p_oObj;
         this.DataGrid_UserDefinedUnits.Focus();
      }

      /// <summary>
      /// Local ErrorHandler for any ValidationErrors on this page.
      /// </summary>
      private void HandleErrorLocal(ValidationResult p_oArguments)
      {
         //check inserted value if valid or not
         if (this.DataContext == null || p_oArguments == null)
            return;

         // HasError changes only when ErrorContent and IsValid agree; a mixed result leaves it as
         // it was.
         if (p_oArguments.ErrorContent != null && !p_oArguments.IsValid)
            ((UnitEditorViewModel)this.DataContext).HasError = true;
         else if (p_oArguments.ErrorContent == null && p_oArguments.IsValid)
            ((UnitEditorViewModel)this.DataContext).HasError = false;
      }

      protected virtual void Dispose(bool p_bDisposing)
      {
         // The flag keeps repeated calls from running the cleanup more than once.
         if (!this.m_bDisposed)
         {
            if (p_bDisposing)
               this.m_oViewModel.Dispose();

            this.m_bDisposed = true;
         }
      }

      public void Dispose()
      {
         // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
         Dispose(true);
      }

      private void Button_Close_Click(object p_oSender, RoutedEventArgs p_oEventArgs)
      {
         // Click comes before the button's command, so the window closes once the command has run.
         Dispatcher.BeginInvoke(new Action(Close));
      }

      private void UnitsView_Closing(object p_oSender, CancelEventArgs p_oEventArgs)
      {
         if (this.m_oViewModel?.TrackItUnits != null)
         {
            // The default view is shared by everything bound to this collection, so its filter is
            // removed before the window goes away.
            CollectionViewSource.GetDefaultView(this.m_oViewModel.TrackItUnits).Filter = null;

            this.m_oViewModel.ResetTrackItUnits();

            this.m_oViewModel.Dispose();
         }
         // Ends every message subscription this window made in its constructor.
         Messenger.Default.Unregister(this);
      }
   }
}
