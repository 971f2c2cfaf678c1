// Stand-in for the WPFLocalizeExtension package, which no registry here serves: the two calls the
// project makes, backed by the program's own resources, with no WPF type.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;

        /// <summary>
        /// The invariant culture and every culture for which a satellite resource assembly lies
        /// beside the program.
        /// </summary>
        public ObservableCollection<CultureInfo> MergedAvailableCultures
        {
            get
            {
                var l_oCultures = new ObservableCollection<CultureInfo> { CultureInfo.InvariantCulture };
                foreach (var l_strFolder in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
                {
                    if (!Directory.GetFiles(l_strFolder, "*.resources.dll").Any())
                        continue;
                    try { l_oCultures.Add(CultureInfo.GetCultureInfo(Path.GetFileName(l_strFolder))); }
                    catch (CultureNotFoundException) { }
                }
                return l_oCultures;
            }
        }
    }
}

namespace WPFLocalizeExtension.Extensions
{
    public class LocExtension
    {
        /// <summary>
        /// Looks up "Assembly:Dictionary:Key" in the resources of that loaded assembly whose name
        /// ends with ".Dictionary.resources", in the dictionary's culture.
        /// </summary>
        public static T GetLocalizedValue<T>(string p_strKey)
        {
            var l_astrParts = p_strKey.Split(':');
            var l_oAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == l_astrParts[0]);
            var l_strResource = l_oAssembly?.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + l_astrParts[1] + ".resources"));
            if (l_strResource == null)
                return default(T);
            var l_oManager = new ResourceManager(l_strResource.Substring(0, l_strResource.Length - ".resources".Length), l_oAssembly);
            return (T)l_oManager.GetObject(l_astrParts[2], Engine.LocalizeDictionary.Instance.Culture);
        }
    }
}
