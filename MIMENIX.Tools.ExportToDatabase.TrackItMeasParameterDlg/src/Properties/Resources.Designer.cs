namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties {
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string VALIDATION_AREA => ResourceManager.GetString("VALIDATION_AREA", Culture);

        public static string TITLE => ResourceManager.GetString("TITLE", Culture);

        public static string HEADER_Publish => ResourceManager.GetString("HEADER_Publish", Culture);

        public static string HEADER_Name => ResourceManager.GetString("HEADER_Name", Culture);

        public static string HEADER_Value => ResourceManager.GetString("HEADER_Value", Culture);

        public static string HEADER_Unit => ResourceManager.GetString("HEADER_Unit", Culture);

        public static string LABEL_RadiationUnit => ResourceManager.GetString("LABEL_RadiationUnit", Culture);

        public static string LABEL_MeasuringEquipment => ResourceManager.GetString("LABEL_MeasuringEquipment", Culture);

        public static string LABEL_MeasuringSoftware => ResourceManager.GetString("LABEL_MeasuringSoftware", Culture);

        public static string LABEL_Comment => ResourceManager.GetString("LABEL_Comment", Culture);

        public static string LABEL_Files => ResourceManager.GetString("LABEL_Files", Culture);

        public static string BUTTON_AddFiles => ResourceManager.GetString("BUTTON_AddFiles", Culture);

        public static string BUTTON_OK => ResourceManager.GetString("BUTTON_OK", Culture);

        public static string BUTTON_Cancel => ResourceManager.GetString("BUTTON_Cancel", Culture);
    }
}
