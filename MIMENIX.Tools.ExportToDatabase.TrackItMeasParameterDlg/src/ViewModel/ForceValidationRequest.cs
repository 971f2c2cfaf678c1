namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    /// <summary>
    /// Sent before the inputs are checked; each receiver reports whether its input is valid.
    /// </summary>
    public class ForceValidationRequest
    {
        public bool RadiationUnit { get; set; }
    }
}
