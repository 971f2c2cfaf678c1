using System;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Common
{
    /// <summary>
    /// What the parameter editor's view models tell its views.
    /// </summary>
    public enum eNotificationMessage
    {
        /// <summary>
        /// The database is being loaded.
        /// </summary>
        DatabaseLoading,

        /// <summary>
        /// The database load has ended.
        /// </summary>
        DatabaseLoaded,

        /// <summary>
        /// The database could not be loaded.
        /// </summary>
        DatabaseLoadError,

        /// <summary>
        /// The changes have been saved.
        /// </summary>
        ChangesSaved,

        /// <summary>
        /// The user cancelled.
        /// </summary>
        Cancel,

        /// <summary>
        /// The application closes.
        /// </summary>
        ApplicationClosing,
    }

    /// <summary>
    /// Extensions of enum values.
    /// </summary>
    public static class EnumExtensions
    {
        #region Methods

        /// <summary>
        /// The attribute of type T on the enum member, or null.
        /// </summary>
        public static T GetAttributeOfEnumValue<T>(this Enum p_eValue) where T : Attribute
        {
            return p_eValue.GetType().GetField(p_eValue.ToString())?.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }

        #endregion
    }
}
