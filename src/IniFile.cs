/*
 * Reads all lines of an ini file once, at construction. Each getKeyValue call then scans those
 * lines in order, matching section and key names case-insensitively and trimming spaces.
 */
using System;
using System.IO;

namespace kkGameShare
{
    /// <summary>
    /// 读取 ini 配置文件（游戏启动器的 config.ini）。节名和键名不区分大小写。
    /// </summary>
    public class IniFile : IDisposable
    {
        private string[] lines;

        public IniFile(string path)
        {
            lines = File.ReadAllLines(path);
        }

        /// <summary>
        /// 读取 [section] 下 key 的值；没有该节或该键时返回 null。
        /// </summary>
        public string getKeyValue(string section, string key)
        {
            bool inSection = false;
            foreach (string text in lines)
            {
                string line = text.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Every header line resets the current section, so a key counts only under the
                    // most recent matching header; for example "[download]" gives "download".
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0)
                {
                    // Splits at the first '=' only, and the first key that matches wins. The
                    // condition above skips lines that have no '=' or that start with one.
                    int index = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(index + 1).Trim();
                    }
                }
            }
            return null;
        }

        public void Dispose()
        {
            // After Dispose the lines are gone, so getKeyValue must not be called again.
            lines = null;
        }
    }
}
