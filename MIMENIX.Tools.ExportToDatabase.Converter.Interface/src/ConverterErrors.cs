namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface {
  /// <summary>
  /// Registration of the available error-ids for this tool
  /// </summary>
  public class ConverterErrors {
    /// <summary>
    /// Error ids are public constants, so the value is compiled into every caller. Renumbering only
    /// takes effect after dependent code is rebuilt.
    /// </summary>
    public const int MIMENIX_EXPORTTODB_ERR_WRONG_SOURCE = 1;
  }

}
