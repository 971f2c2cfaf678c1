using System;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Common
{
    /// <summary>
    /// What the parameter editor's view models tell its views.
    /// </summary>
    public enum eNotificationMessage
    {
        DatabaseLoading,
        DatabaseLoaded,
        DatabaseLoadError,
        ChangesSaved,
        Cancel,
        ApplicationClosing,
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// The attribute of type T on the enum member, or null.
        /// </summary>
        public static T GetAttributeOfEnumValue<T>(this Enum p_eValue) where T : Attribute
        {
            return p_eValue.GetType().GetField(p_eValue.ToString())?.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }
    }
}
