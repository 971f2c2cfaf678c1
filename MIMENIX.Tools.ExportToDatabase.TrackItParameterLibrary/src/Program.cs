using System;
using System.Windows;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary
{
    internal static class Program
    {
        /// <summary>
        /// Shows the parameter editor with the saved settings once the application runs, so its
        /// view model starts the load on the dispatcher's thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var l_oApplication = new Application();
            l_oApplication.Startup += (p_oSender, p_oEventArgs) => new ParametersView(Configuration.Load()).Show();
            l_oApplication.Run();
        }
    }
}
