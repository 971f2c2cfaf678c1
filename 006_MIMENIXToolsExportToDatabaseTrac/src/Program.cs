using System;
using System.Windows;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary
{
    internal static class Program
    {
        /// <summary>
        /// Shows the parameter editor with the saved settings.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            new Application().Run(new ParametersView(Configuration.Load()));
        }
    }
}
