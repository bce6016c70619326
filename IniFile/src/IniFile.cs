/*
 * Reads and updates key=value entries inside named sections of an INI text file whose path is set
 * at construction. Both methods scan the file line by line with the same flag. The flag is set on
 * the matching section header and cleared at the next line that starts with "[" and ends with "]".
 * Reading returns the first matching value. Writing rebuilds the whole file as a list of lines,
 * with the value replaced or inserted, and then writes that list back.
 */
using System;
using System.Collections;
using System.IO;


    public class IniFile   // ini配置文件
    {

        
        /// <summary>
        /// Path of the INI file; both methods trim it before checking that the file exists and
        /// before opening it for reading.
        /// </summary>
        public string inipath = "";


        public IniFile(string _inipath)
        {
            inipath = _inipath;
        }


        /// <summary>
        /// 读ini文件特定字段的值
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            // Stays empty when the file, the section or the key is missing, and an entry written
            // as "Key=" gives the same empty result.
            string ReturnValue = "";		//返回值

            if (File.Exists(inipath.Trim()))
            {
                StreamReader objReader = File.OpenText(inipath.Trim());
                string sLine;
                int iSection = 0;

                while ((sLine = objReader.ReadLine()) != null)
                {
                    if (sLine.Trim() == "") continue;
                    // Section names match without regard to case or to spaces around the header
                    // line, and a later repeat of the same header turns the flag back on.
                    if (sLine.ToLower().Trim() == "[" + Section.ToLower() + "]")
                        iSection = 1;
                    else
                    {
                        if (iSection == 1)
                        {
                            //如果区段中的某一行它的长度小于"开关名＋＝"的长度,那么它肯定不是开关行
                            if (sLine.Length >= Key.Length + 1)
                            {
                                // The key must start the line and be followed directly by "=",
                                // matched with case. For Key "Port", "Port=8080" yields "8080",
                                // while "Port = 8080" does not match.
                                if (sLine.Substring(0, Key.Length + 1) == Key + "=")
                                {
                                    ReturnValue = sLine.Substring(Key.Length + 1);
                                    // Stops at the first match, so a duplicate key later in the
                                    // section is ignored.
                                    break;
                                }
                                else if (sLine.Substring(0, 1) == "[" && sLine.Substring(sLine.Length - 1) == "]")
                                    iSection = 0;
                            }
                            else
                            {//读到新段落的标志
                                // A line shorter than the key plus "=" can still be a header such
                                // as "[A]", so the end of the section is checked here too.
                                if (sLine.Substring(0, 1) == "[" && sLine.Substring(sLine.Length - 1) == "]")
                                    iSection = 0;
                            }
                        }
                    }
                }
                objReader.Close();
            }
            return ReturnValue;
        }

        /// <summary>
        /// 写ini文件特定字段的值
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public string IniWriteValue(string Section, string Key, string Value)
        {
            // Empty on success; otherwise it holds an error message, including when the file does
            // not exist.
            string ReturnString = "";		//返回值

            try
            {
                if (File.Exists(inipath.Trim()))
                {
                    StreamReader objReader = File.OpenText(inipath.Trim());
                    string sLine;
                    int iSection = 0;
                    bool bWritten = false;
                    // Collects every non-blank line of the new content in order.
                    ArrayList ALines = new ArrayList();

                    while ((sLine = objReader.ReadLine()) != null)
                    {
                        // Blank lines are skipped here, so the rewritten file contains none.
                        if (sLine.Trim() == "") continue;

                        //读到欲写值得头段标志
                        if (sLine.ToLower().Trim() == "[" + Section.ToLower() + "]")
                        {
                            iSection = 1;
                            ALines.Add(sLine);
                        }
                        else
                        {
                            if (iSection == 1)
                            {
                                //如果区段中的某一行它的长度小于"开关名＋＝"的长度,那么它肯定不是开关行
                                if (sLine.Length >= Key.Length + 1)
                                {
                                    if (sLine.Substring(0, Key.Length + 1) == Key + "=")
                                    {
                                        // If the old value is blank, Value is appended to the line
                                        // as read; otherwise everything after "=" is replaced.
                                        String OldValue = sLine.Substring(Key.Length + 1);
                                        if (OldValue.Trim() == "")
                                            ALines.Add(sLine + Value);
                                        else
                                            ALines.Add(sLine.Substring(0, Key.Length + 1) + Value);
                                        // Clearing the flag copies the rest of the file unchanged,
                                        // so only the first occurrence of the key in the section
                                        // is rewritten.
                                        iSection = 0;
                                        bWritten = true;
                                    }
                                    else
                                    {
                                        if (sLine.Substring(0, 1) == "[" && sLine.Substring(sLine.Length - 1) == "]")
                                        {
                                            //段落中没有该开关:加在段落末尾
                                            iSection = 0;
                                            // The new entry goes just before the next header. For
                                            // example, with "[Net]", "Host=a", "[Log]", writing
                                            // Net/Port=80 gives "[Net]", "Host=a", "Port=80",
                                            // "[Log]".
                                            ALines.Add(Key + "=" + Value);
                                            bWritten = true;
                                        }
                                        ALines.Add(sLine);
                                    }
                                }
                                else
                                {//读到新段落的标志
                                    if (sLine.Substring(0, 1) == "[" && sLine.Substring(sLine.Length - 1) == "]")
                                    {
                                        // Same insertion as above, for a header that is shorter
                                        // than the key plus "=".
                                        iSection = 0;
                                        ALines.Add(Key + "=" + Value);
                                        bWritten = true;
                                        ALines.Add(sLine);
                                    }
                                    else
                                    {
                                        ALines.Add(sLine);
                                    }
                                }
                            }
                            else
                            {
                                ALines.Add(sLine);
                            }
                        }
                    }
                    objReader.Close();
                    //没有该开关(或该段落)时加上
                    if (!bWritten)
                    {
                        // The flag is 0 here only if the section never appeared, so the header is
                        // added as well. If the flag is still 1, the section was the last one and
                        // only the entry is appended.
                        if (iSection == 0) ALines.Add("[" + Section + "]");
                        ALines.Add(Key + "=" + Value);
                    }

                    // The new content goes to a temporary file first, which then takes the place
                    // of the old one, so a failed write leaves the old file as it was.
                    StreamWriter objWriter = File.CreateText(inipath + ".tmp");

                    for (int i = 0; i < ALines.Count; i++)
                    {
                        string FinalLine = ALines[i].ToString();
                        // Every line is trimmed, so indentation and trailing spaces are removed
                        // from all lines, not only the changed one.
                        objWriter.WriteLine(FinalLine.Trim());//去掉首尾空格
                    }

                    objWriter.Flush();
                    objWriter.Close();
                    File.Delete(inipath);
                    File.Move(inipath + ".tmp", inipath);
                }
                else
                    ReturnString = inipath + "文件不存在!";
            }
            catch (Exception ee)
            {
                // An exception raised while reading or writing is returned as its message instead
                // of being thrown.
                ReturnString = ee.Message;
            }
            return ReturnString;
        }

    }
