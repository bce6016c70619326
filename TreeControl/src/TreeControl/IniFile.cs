/*
 * Reads and writes single values in the INI file named by Path through the Windows kernel32
 * profile-string functions. Each call opens the file by its path, and the only state kept is that
 * path.
 */
using System.Text;

namespace TreeControl
{
    public class IniFile
    {
        /// <summary>
        /// Public and settable; each read or write uses its value at the time of the call.
        /// </summary>
        public string Path; //INI文件名
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int  GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        /// <param name="inipath"></param>
        public IniFile(string inipath)
        {
            Path = inipath;
        }
        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="Section">INI文件中的节点参数</param>
        /// <param name="Key">INI文件中的键值</param>
        /// <param name="Value">INI文件中键值的值</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // The result of the write is ignored, so a failed write is not reported.
            WritePrivateProfileString(Section, Key, Value, this.Path);
        }
        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="Section">INI文件中的节点参数</param>
        /// <param name="Key">INI文件中的键值</param>
        public string IniReadValue(string Section, string Key)
        {
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            // At most 254 characters plus the terminator fit in the 255-character buffer, longer
            // values come back cut short, and a missing key yields the "" default.
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.Path);
            return temp.ToString();

        }
    }
}
