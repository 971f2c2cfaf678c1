/*
 * Shows a parameter view model as the window's data context, closes with whatever result the view
 * model requests, runs its loaded command once the window is loaded, and passes validation errors
 * and picked files on to it.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Views
{
    /// <summary>
    /// The dialog a converter shows before an export: ShowDialog returns true after OK.
    /// </summary>
    public partial class ParameterDialog : Window
    {
        private readonly ParameterViewModel m_oViewModel;

        public ParameterDialog(ParameterViewModel p_oViewModel)
        {
            InitializeComponent();
            DataContext = m_oViewModel = p_oViewModel;
            // Setting DialogResult closes the modal window and makes ShowDialog return that value.
            p_oViewModel.CloseRequested += (s, r) => DialogResult = r;
            Loaded += (s, e) => p_oViewModel.LoadedCommand.Execute(null);
        }

        private void OnValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs) => m_oViewModel.ValidationError(p_oSender, p_oEventArgs);

        private void OnAddFiles(object p_oSender, RoutedEventArgs p_oEventArgs)
        {
            var l_oDialog = new OpenFileDialog { Multiselect = true };
            // A cancelled picker returns false or null, so nothing is added.
            if (l_oDialog.ShowDialog(this) != true)
                return;
            foreach (var l_strFile in l_oDialog.FileNames)
                m_oViewModel.FilesForUpload.Add(l_strFile);
        }
    }
}
