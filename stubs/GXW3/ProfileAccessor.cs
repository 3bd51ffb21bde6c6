// Stand-in for the host's module profile access (…UnitToolGroup.ProfileAccess): ProfileAccessor answers from the
// section of the plain table Profile.txt (embedded) named after the module: channel count, error and alarm
// lists, the input-range texts per channel and the setting range of each input range.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.ProfileAccess
{
    public struct ST_ERROR_INFO
    {
        public int iErrorCode;
        public string szCause;
        public string szSolution;
    }

    public struct ST_ALARM_INFO
    {
        public int iAlarmCode;
        public string szCause;
        public string szSolution;
    }

    /// <summary>One bound of a range; compareFlag tells whether the bound itself is excluded (1: above it, 4: below it).</summary>
    public struct ST_RANGE_INFO
    {
        public int rangeValue;
        public int compareFlag;
    }

    public interface IProfileAccessor : IDisposable
    {
        bool Initialize(string unitName);
        bool GetChannelCount(ref int count);
        bool GetErrorInfo(ref List<ST_ERROR_INFO> list);
        bool GetAlarmInfo(ref List<ST_ALARM_INFO> list);
        bool GetRangeComboInfo(string section, string key, ref List<Dictionary<int, Dictionary<int, string>>> list);
        bool GetRangeInfo(string section, string key, ref List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>> list);
    }

    public class ProfileAccessor : IProfileAccessor
    {
        private List<string[]> m_lines;
        private int m_channels;

        /// <summary>Reads the profile of the named module; false when there is none.</summary>
        public bool Initialize(string unitName)
        {
            m_lines = null;
            using (Stream s = typeof(ProfileAccessor).Assembly.GetManifestResourceStream("Profile.txt"))
            using (var reader = new StreamReader(s))
            {
                List<string[]> section = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0 || line[0] == '#') continue;
                    if (line[0] == '[')
                    {
                        section = line == "[" + unitName + "]" ? (m_lines = new List<string[]>()) : null;
                        continue;
                    }
                    if (section != null) section.Add(line.Split('\t'));
                }
            }
            return m_lines != null && int.TryParse(Find("ChannelCount").Select(f => f[1]).FirstOrDefault(), out m_channels);
        }

        public bool GetChannelCount(ref int count)
        {
            count = m_channels;
            return true;
        }

        public bool GetErrorInfo(ref List<ST_ERROR_INFO> list)
        {
            list.AddRange(Find("Error").Select(f => new ST_ERROR_INFO { iErrorCode = Hex(f[1]), szCause = f[2], szSolution = f[3] }));
            return true;
        }

        public bool GetAlarmInfo(ref List<ST_ALARM_INFO> list)
        {
            list.AddRange(Find("Alarm").Select(f => new ST_ALARM_INFO { iAlarmCode = Hex(f[1]), szCause = f[2], szSolution = f[3] }));
            return true;
        }

        /// <summary>list[0][channel][range code] = range text, for each channel.</summary>
        public bool GetRangeComboInfo(string section, string key, ref List<Dictionary<int, Dictionary<int, string>>> list)
        {
            var texts = Find("Range", section, key).ToDictionary(f => int.Parse(f[3]), f => f[4]);
            if (texts.Count == 0) return false;
            list.Add(Enumerable.Range(0, m_channels).ToDictionary(ch => ch, ch => texts));
            return true;
        }

        /// <summary>list[channel][range code][0] = { lower bound, upper bound }, for each channel.</summary>
        public bool GetRangeInfo(string section, string key, ref List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>> list)
        {
            var limits = Find("Limit", section, key).ToDictionary(f => int.Parse(f[3]), f => new Dictionary<int, List<ST_RANGE_INFO>>
            {
                { 0, new List<ST_RANGE_INFO> { new ST_RANGE_INFO { rangeValue = int.Parse(f[4]) }, new ST_RANGE_INFO { rangeValue = int.Parse(f[5]) } } }
            });
            if (limits.Count == 0) return false;
            for (int ch = 0; ch < m_channels; ch++) list.Add(limits);
            return true;
        }

        public void Dispose()
        {
        }

        private IEnumerable<string[]> Find(string kind, string section = null, string key = null)
        {
            return m_lines.Where(f => f[0] == kind && (section == null || (f[1] == section && f[2] == key)));
        }

        private static int Hex(string text)
        {
            return int.Parse(text.Substring(2), NumberStyles.HexNumber);
        }
    }
}
