/*
 * Looks up a localized string for a resource key, qualified as "<calling
 * assembly>:Resources:<key>", through WPFLocalizeExtension.
 */
using System.Reflection;

using WPFLocalizeExtension.Extensions;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary
{
   public static class Extensions
   {
      public static string GetLocalizedValue(this string p_strResourceKey)
      {
         return LocExtension.GetLocalizedValue<string>(Assembly.GetCallingAssembly().GetName().Name + ":Resources:" + p_strResourceKey);
      }
   }
}
