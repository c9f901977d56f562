using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MileVo
{
    /// <summary>
    /// Reads and writes one INI file of [section] headers and key=value lines. Sections and keys
    /// match without regard to case, as in Windows' profile functions.
    /// </summary>
    public class CIniFileHandler
    {
        private readonly string filePath;

        public CIniFileHandler(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// The stored value, or defaultValue when the file, the section or the key is missing.
        /// </summary>
        public string GetValue(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the key's line, or adds it at the end of its section, or adds the section at
        /// the end of the file. Every other line stays as it was.
        /// </summary>
        public void SetValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            string entry = $"{key}={value}";
            int index = FindKey(lines, section, key);
            if (index >= 0)
            {
                lines[index] = entry;
            }
            else
            {
                int sectionIndex = lines.FindIndex(line => IsSection(line, section));
                if (sectionIndex < 0)
                {
                    lines.Add($"[{section}]");
                    lines.Add(entry);
                }
                else
                {
                    int end = sectionIndex + 1;
                    while (end < lines.Count && !IsSection(lines[end], null))
                    {
                        end++;
                    }
                    lines.Insert(end, entry);
                }
            }
            File.WriteAllLines(filePath, lines, Encoding.UTF8);
        }

        private List<string> ReadLines()
        {
            return File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath, Encoding.UTF8)) : new List<string>();
        }

        /// <summary>
        /// The index of the key's line within the section, or -1.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i], null))
                {
                    inSection = IsSection(lines[i], section);
                }
                else if (inSection)
                {
                    int equal = lines[i].IndexOf('=');
                    if (equal > 0 && string.Equals(lines[i].Substring(0, equal).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Whether the line is a section header: any header when section is null.
        /// </summary>
        private static bool IsSection(string line, string section)
        {
            string text = line.Trim();
            if (!text.StartsWith("[") || !text.EndsWith("]"))
            {
                return false;
            }
            return section == null || string.Equals(text.Substring(1, text.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
        }
    }
}
