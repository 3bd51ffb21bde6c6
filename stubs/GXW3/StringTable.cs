// Stand-in for the host engineering tool's string table (Mileria.GXW3.Resource.StringTable.Managed.StringTable)
// and for its common string IDs (Mileria.GXW3.Resource.Common.StringID). Texts, font name and culture come from
// the plain table StringTable.txt (embedded): the section named after the owner's namespace, then [Common].
using System;
using System.Collections.Generic;
using System.IO;

namespace Mileria.GXW3.Resource.StringTable.Managed
{
    public class StringTable : IDisposable
    {
        private static Dictionary<string, Dictionary<string, string>> s_sections;

        private readonly Dictionary<string, string> m_own;
        private readonly Dictionary<string, string> m_common;

        private StringTable(object owner)
        {
            Dictionary<string, Dictionary<string, string>> sections = Load();
            string ns = owner.GetType().Namespace ?? "";
            string name = ns.Substring(ns.LastIndexOf('.') + 1);
            sections.TryGetValue(name, out m_own);
            m_common = sections["Common"];
        }

        public static StringTable CreateStringTable(object owner)
        {
            return new StringTable(owner);
        }

        public static StringTable CreateStringTable<T>(T owner)
        {
            return new StringTable(owner);
        }

        public string GetString(GXW3StringID id)
        {
            return Find(((int)id).ToString()) ?? id.ToString();
        }

        public string GetFontName()
        {
            return Find("FontName");
        }

        public string GetCulture()
        {
            return Find("Culture");
        }

        public void Dispose()
        {
        }

        private string Find(string key)
        {
            string text;
            if ((m_own != null && m_own.TryGetValue(key, out text)) || m_common.TryGetValue(key, out text))
            {
                return text;
            }
            return null;
        }

        private static Dictionary<string, Dictionary<string, string>> Load()
        {
            if (s_sections != null)
            {
                return s_sections;
            }
            var sections = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            using (Stream s = typeof(StringTable).Assembly.GetManifestResourceStream("StringTable.txt"))
            using (var reader = new StreamReader(s))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0 || line[0] == '#')
                    {
                        continue;
                    }
                    if (line[0] == '[')
                    {
                        current = new Dictionary<string, string>();
                        sections[line.Trim('[', ']')] = current;
                        continue;
                    }
                    int tab = line.IndexOf('\t');
                    string key = line.Substring(0, tab);
                    GXW3StringID id;
                    if (Enum.TryParse(key, out id))
                    {
                        key = ((int)id).ToString();
                    }
                    current[key] = line.Substring(tab + 1);
                }
            }
            s_sections = sections;
            return sections;
        }
    }
}

namespace Mileria.GXW3.Resource.Common
{
    public static class StringID
    {
        public const int IDS_COMMON_APPNAME = 1;
    }
}
