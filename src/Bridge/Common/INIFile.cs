using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// The settings file UCS.ini beside the program: [Section] lines, then Key=Value lines; a
    /// line that starts with ';' is a comment. A key that is missing throws.
    /// </summary>
    internal class INIFile
    {
        internal const string c_FileName = "UCS.ini";

        private readonly Dictionary<string, Dictionary<string, string>> m_Sections = new Dictionary<string, Dictionary<string, string>>();

        internal static INIFile Load()
        {
            INIFile tINIFile = new INIFile();
            Dictionary<string, string> tSection = null;
            foreach (string tRawLine in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, c_FileName)))
            {
                string tLine = tRawLine.Trim();
                if (tLine.Length == 0 || tLine.StartsWith(";") == true)
                {
                    continue;
                }
                if (tLine.StartsWith("[") == true && tLine.EndsWith("]") == true)
                {
                    tSection = new Dictionary<string, string>();
                    tINIFile.m_Sections[tLine.Substring(1, tLine.Length - 2)] = tSection;
                    continue;
                }
                int tIndex = tLine.IndexOf('=');
                if (tSection == null || tIndex < 0)
                {
                    throw new FormatException("Invalid line in " + c_FileName + ":" + tLine);
                }
                tSection[tLine.Substring(0, tIndex).Trim()] = tLine.Substring(tIndex + 1).Trim();
            }
            return tINIFile;
        }

        /// <summary>
        /// The part after "inPrefix:" of every section named so.
        /// </summary>
        internal string[] GetSectionKeys(string inPrefix)
        {
            return m_Sections.Keys.Where(tName => tName.StartsWith(inPrefix + ":")).Select(tName => tName.Substring(inPrefix.Length + 1)).ToArray();
        }

        internal string GetString(string inSection, string inKey)
        {
            Dictionary<string, string> tSection;
            string tValue;
            if (m_Sections.TryGetValue(inSection, out tSection) == false || tSection.TryGetValue(inKey, out tValue) == false)
            {
                throw new KeyNotFoundException("Not Found in " + c_FileName + ":[" + inSection + "] " + inKey);
            }
            return tValue;
        }

        internal bool GetBool(string inSection, string inKey)
        {
            return bool.Parse(GetString(inSection, inKey));
        }

        internal int GetInt(string inSection, string inKey)
        {
            return int.Parse(GetString(inSection, inKey));
        }

        internal string[] GetList(string inSection, string inKey)
        {
            return GetString(inSection, inKey).Split(',').Select(tValue => tValue.Trim()).Where(tValue => tValue.Length > 0).ToArray();
        }
    }
}
