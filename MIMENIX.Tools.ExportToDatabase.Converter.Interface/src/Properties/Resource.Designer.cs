namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties {
    /// <summary>
    /// Strongly typed access to Resource.resx.
    /// </summary>
    public class Resource {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resource() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        ///   Looks up a string like "The file "{0}" does not exist or cannot be read: {1}".
        /// </summary>
        public static string LOGERROR_FileNotExist {
            get {
                return ResourceManager.GetString("LOGERROR_FileNotExist", Culture);
            }
        }
    }
}
