// Stand-in for the maker's settings store MIMENIX.ApplicationData, which cannot be had.
// It keeps typed entries per folder and section, shared by every instance of the process that
// opens the same store, and Commit writes them to an XML file in that folder, from which a new
// process reads them again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MIMENIX.ApplicationData
{
    public enum eConfigurationSection
    {
        iApplication,
    }

    public interface IPTWConfiguration
    {
        void Initialize(string p_strFolder, eConfigurationSection p_eSection);
        string GetString(string p_strKey, string p_strDefault);
        void SetString(string p_strKey, string p_strValue);
        bool GetBool(string p_strKey, bool p_bDefault);
        void SetBool(string p_strKey, bool p_bValue);
        int GetInt32(string p_strKey, int p_iDefault);
        void SetInt32(string p_strKey, int p_iValue);
        bool IsBoolEntryExisting(string p_strKey);
        void Delete(string p_strKey);
        void Commit();
    }

    public class MIMENIXApplicationData : IPTWConfiguration
    {
        private static readonly Dictionary<string, Dictionary<string, KeyValuePair<string, string>>> ms_oStores =
            new Dictionary<string, Dictionary<string, KeyValuePair<string, string>>>();

        private string m_strFile;
        private Dictionary<string, KeyValuePair<string, string>> m_oEntries;

        public void Initialize(string p_strFolder, eConfigurationSection p_eSection)
        {
            m_strFile = Path.GetFullPath(Path.Combine(p_strFolder, p_eSection + ".settings.xml"));
            lock (ms_oStores)
            {
                if (!ms_oStores.TryGetValue(m_strFile, out m_oEntries))
                {
                    // Read through a stream: a path handed to XDocument.Load is taken as a URI.
                    m_oEntries = File.Exists(m_strFile)
                        ? XDocument.Parse(File.ReadAllText(m_strFile)).Root.Elements("entry").ToDictionary(
                            e => (string)e.Attribute("key"),
                            e => new KeyValuePair<string, string>((string)e.Attribute("type"), e.Value))
                        : new Dictionary<string, KeyValuePair<string, string>>();
                    ms_oStores[m_strFile] = m_oEntries;
                }
            }
        }

        public string GetString(string p_strKey, string p_strDefault) => Get(p_strKey, "string") ?? p_strDefault;

        public void SetString(string p_strKey, string p_strValue) => Set(p_strKey, "string", p_strValue ?? string.Empty);

        public bool GetBool(string p_strKey, bool p_bDefault) => bool.TryParse(Get(p_strKey, "bool"), out var l_bValue) ? l_bValue : p_bDefault;

        public void SetBool(string p_strKey, bool p_bValue) => Set(p_strKey, "bool", p_bValue.ToString());

        public int GetInt32(string p_strKey, int p_iDefault) => int.TryParse(Get(p_strKey, "int"), out var l_iValue) ? l_iValue : p_iDefault;

        public void SetInt32(string p_strKey, int p_iValue) => Set(p_strKey, "int", p_iValue.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public bool IsBoolEntryExisting(string p_strKey) => Get(p_strKey, "bool") != null;

        public void Delete(string p_strKey)
        {
            lock (ms_oStores)
                m_oEntries.Remove(p_strKey);
        }

        public void Commit()
        {
            lock (ms_oStores)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_strFile));
                new XDocument(new XElement("settings", m_oEntries.Select(e =>
                    new XElement("entry", new XAttribute("key", e.Key), new XAttribute("type", e.Value.Key), e.Value.Value)))).Save(m_strFile);
            }
        }

        private string Get(string p_strKey, string p_strType)
        {
            lock (ms_oStores)
                return m_oEntries.TryGetValue(p_strKey, out var l_oEntry) && l_oEntry.Key == p_strType ? l_oEntry.Value : null;
        }

        private void Set(string p_strKey, string p_strType, string p_strValue)
        {
            lock (ms_oStores)
                m_oEntries[p_strKey] = new KeyValuePair<string, string>(p_strType, p_strValue);
        }
    }
}
