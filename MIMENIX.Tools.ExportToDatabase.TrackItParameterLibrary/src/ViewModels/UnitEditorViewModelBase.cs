using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System.IO;
using System.Diagnostics;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    /// <summary>
    ///     Base class for the Unit editor view models.
    /// </summary>
    public abstract class UnitEditorViewModelBase : ViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        ///     Flag, whichs indicates, if the validation already threw an error.
        /// </summary>
        private bool m_bHasValidateError;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets a value indicating whether this instance has changes.
        /// </summary>
        /// <value><c>true</c> if this instance has changes; otherwise, <c>false</c>.</value>
        public abstract bool HasChanges { get; }

        /// <summary>
        ///     Gets a value indicating whether this instance has changes and no errors.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has changes and no errors; otherwise, <c>false</c>.
        /// </value>
        public abstract bool HasChangesNoErrors { get; }

        /// <summary>
        ///     Gets a value indicating whether this instance is closed via OK button.
        ///     Usable to determine the result, when User Closes User Interface.
        /// </summary>
        /// <value><c>true</c> if this instance is closed; otherwise, <c>false</c>.</value>
        public abstract bool IsClosedByButton { get; protected set; }

        #endregion

        #region Abstract Methods

        /// <summary>
        ///     Called when [cancel action].
        /// </summary>
        protected abstract void OnCancelAction();

        /// <summary>
        ///     Called when [delete action].
        /// </summary>
        /// <param name="p_oTrackItUnit">The TrackIt unit.</param>
        protected abstract void OnDeleteAction(object p_oTrackItUnit);

        /// <summary>
        ///     Called when [insert action].
        /// </summary>
        protected abstract void OnInsertAction();

        /// <summary>
        ///     Called when [ok action].
        /// </summary>
        protected abstract void OnOkAction();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="UnitEditorViewModelBase" /> class.
        /// </summary>
        /// <param name="p_oConfiguration">The configuration.</param>
        protected UnitEditorViewModelBase(Configuration p_oConfiguration)
        {
            // OnHelpAction reads Config.Language, so a null configuration fails only when help is
            // invoked, not here.
            this.Config = p_oConfiguration;
            this.m_bHasValidateError = false;

            // The collection is created once and its setter is private, so bindings keep pointing
            // at this instance. Derived classes should add and clear items rather than replace it.
            this.ValidationErrors = new ObservableCollection<ValidationErrorEventArgs>();

            // OK is enabled only while HasChangesNoErrors is true, so derived classes must keep
            // that property current. The WPF RelayCommand re-queries it through the
            // CommandManager.
            this.OkCommand = new RelayCommand(this.OnOkAction, () => this.HasChangesNoErrors);
            // Cancel has no can-execute condition and is always available.
            this.CancelCommand = new RelayCommand(this.OnCancelAction);
            this.HelpCommand = new RelayCommand(this.OnHelpAction);
        }

        #endregion

        #region All other Methods

        /// <summary>
        ///     Sends an error request.
        /// </summary>
        /// <param name="p_oException">The exception.</param>
        protected void SendErrorRequest(Exception p_oException)
        {
            var oMsgBox = new ExceptionMessageBox
            {
                Image = System.Windows.MessageBoxImage.Error,
                Message = p_oException.Message,
                StackTrace = p_oException.StackTrace
            };
            // The unit editor shows every ExceptionMessageBox it receives.
            Messenger.Default.Send(oMsgBox);
        }

        #endregion
        #region Implementation of ICommand

        /// <summary>
        ///     Gets or sets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        ///     Gets the help command.
        /// </summary>
        public RelayCommand HelpCommand { get; }

        /// <summary>
        ///     Gets a value indicating whether this instance has error.
        /// </summary>
        /// <value><c>true</c> if this instance has error; otherwise, <c>false</c>.</value>
        public bool HasError
        {
            get
            {
                return this.m_bHasValidateError;
            }

            set
            {
                // PropertyChanged is raised only on a real change, which keeps bound views from
                // refreshing needlessly.
                if (value == this.m_bHasValidateError)
                {
                    return;
                }
                this.m_bHasValidateError = value;
                // The name string must match the property name, or bindings to HasError will not
                // update.
                this.RaisePropertyChanged("HasError");
            }
        }

        /// <summary>
        ///     Gets or sets the ok command.
        /// </summary>
        /// <value>The ok command.</value>
        public ICommand OkCommand { get; set; }

        /// <summary>
        ///     Gets or sets the validation errors.
        /// </summary>
        /// <value>The validation errors.</value>
        public ObservableCollection<ValidationErrorEventArgs> ValidationErrors { get; private set; }

        /// <summary>
        ///     Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        protected Configuration Config { get; set; }

        /// <summary>
        ///     Handles the HelpAction event of the help command.
        /// </summary>
        private void OnHelpAction()
        {
            //Determine application directory.
            var oCurrentProcess = Process.GetCurrentProcess();
            // The path of the main executable is used rather than the working directory, so the
            // help file is always looked for next to the program file.
            var fiApplication = new FileInfo(oCurrentProcess.MainModule.FileName);
            var sApplicationDirectory = fiApplication.DirectoryName;

            //Determine help file name.
            var sHelpFile = string.Format("Track-it Import Configuration.{0}.chm",
                this.Config.Language);

            //Build path from application directory and help file name.
            var sPath = Path.Combine(sApplicationDirectory, sHelpFile);

            //Send Help Request.
            var request = new HelpRequest(sPath);
            // Opening the help file is left to whichever recipient handles HelpRequest. If none is
            // registered, the help action does nothing.
            Messenger.Default.Send(request);
        }

        #endregion Implementation of ICommand
       #region IDisposable

        /// <summary>
        ///     Performs application-defined tasks associated with freeing, releasing,
        ///     or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Passing true lets derived classes release managed resources as well. The base
            // implementation releases nothing.
            this.Dispose(true);
            // This keeps a finalizer declared by a derived class from running again after an
            // explicit Dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="p_bDisposing">
        ///     <c>true</c> to release both managed and unmanaged resources;
        ///     <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool p_bDisposing)
        {
            //Empty virtual Dispose method. Filled in inheriting classes.
        }

        #endregion IDisposable
    }
}
