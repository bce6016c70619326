/*
 * Applies incoming incremental sync packets to local copies of source files for a task whose
 * function id is "syncincr". WriteIncr reads the task's parameters, either through a cached
 * parameter-file path or from the per-user task file, and hands the packet to _WriteIncrFilesData.
 * That method first replays any packets already cached in the task's stctl/stlog store through
 * WriteDataStoreToSaveData. It then either pads target files to announced sizes (checkMdfSize) or
 * writes one byte range (w_ql, then w). When a write reports error text, the packet is appended to
 * the store so a later call can replay it in order, and the WriteError string passed by ref is the
 * failure signal each step checks.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using LogProcessCenter;
using DataStore;
using zaltaToseparate;
using zaltaToCommTool;

namespace TelroRen
{
    public class RevIncrToWrite
    {
        /// <summary>
        /// XML reader for task parameter files; both parameter lookups pass the caller's error
        /// string to it by ref.
        /// </summary>
        XmlOpClass xmlop = new XmlOpClass();
        /// <summary>
        /// Returns the DataStoreCount and DataStoreSize attributes of the /para/fun element whose
        /// Id equals funID. A task in the cache table uses its stored path and one multi-attribute
        /// read, whose results come back in the order the names were passed; otherwise the path is
        /// built and each attribute is read separately. Any other function id only sets error and
        /// leaves both outputs untouched.
        /// </summary>
        public void GetTaskPara(ref string DataStoreCount, ref string DataStoreSize, string TaskID, string Userid, string funID, ref string error)
        {
            if (funID.Trim() != "syncincr")
            {
                error = "ID不等于syncincr";
                return;
            }

            string DataStoreCount_Cs = "DataStoreCount";
            string DataStoreSize_Cs = "DataStoreSize";
            string[] retvalarr;
            string TaskFilepath;
            // The cache key is the trimmed TaskID, while the fallback path below uses TaskID as
            // given.
            if (LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskID.Trim()))
            {
                TaskFilepath  = LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskID.Trim()].ToString();
                retvalarr = xmlop.CacheGetattributeValueMultiple(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), (new string[] { DataStoreCount_Cs, DataStoreSize_Cs }), ref error);
                DataStoreCount = retvalarr[0];
                DataStoreSize = retvalarr[1];
            }
            else
            {
                TaskFilepath = System.Windows.Forms.Application.StartupPath + "\\Data\\User\\" + Userid + "\\Task\\" + TaskID + ".zaltaTo.Task.Para";
                DataStoreCount = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), DataStoreCount_Cs, ref error);
                DataStoreSize = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), DataStoreSize_Cs, ref error);
            }
        }

        /// <summary>
        /// Handles one received packet: read_c is its decoded text used for parsing, qlcontent its
        /// raw bytes, and incrfilename decides how it is applied. The six parameters are read the
        /// same two ways as in GetTaskPara, and the array indexes below follow the order of the
        /// names in the request.
        /// </summary>
        public void WriteIncr(string read_c, byte[] qlcontent, string incrfilename, string TaskID, string Userid, string funID, ref string error)
        {
            if (funID.Trim() != "syncincr")
            {
                error = "ID不等于syncincr";
                return;
            }

            string MasterIp_cs = "MasterIp";
            string Port_cs = "Port";
            string SourceDir_cs = "SourceDir";
            string SourceFileNames_cs = "SourceFileNames";
            string SavePath_cs = "SavePath";
            string SaveIncrCount_cs = "SaveIncrCount";

            string MasterIp;
            string Port;
            string SourceDir;
            string SourceFileNames;
            string SavePath;
            string SaveIncrCount;

            string[] retvalarr;
            string TaskFilepath;
            if (LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskID.Trim()))
            {
                TaskFilepath = LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskID.Trim()].ToString();
                retvalarr = xmlop.CacheGetattributeValueMultiple(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), (new string[] { MasterIp_cs, Port_cs, SourceDir_cs, SourceFileNames_cs, SavePath_cs, SaveIncrCount_cs }), ref error);
                MasterIp = retvalarr[0];
                Port = retvalarr[1];
                SourceDir = retvalarr[2];
                SourceFileNames = retvalarr[3];
                SavePath = retvalarr[4];
                SaveIncrCount = retvalarr[5];
            }
            else
            {
                TaskFilepath = System.Windows.Forms.Application.StartupPath + "\\Data\\User\\" + Userid + "\\Task\\" + TaskID + ".zaltaTo.Task.Para";

                MasterIp = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), MasterIp_cs, ref error);
                Port = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), Port_cs, ref error);
                SourceDir = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), SourceDir_cs, ref error);
                SourceFileNames = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), SourceFileNames_cs, ref error);
                SavePath = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), SavePath_cs, ref error);
                SaveIncrCount = xmlop.GetattributeValue(TaskFilepath, "/para/fun[@Id=\"{0}\"]", (new string[] { funID }), SaveIncrCount_cs, ref error);
            }

            // SaveIncrCount must be a whole number; a blank attribute makes Convert.ToInt64 throw,
            // and nothing here catches it. Only a value of 0 leads to any writing; any other count
            // returns without action.
            long _SaveIncrCount = Convert.ToInt64(SaveIncrCount);
            if (_SaveIncrCount == 0)
            {
                ArrayList dbfilelist = new ArrayList();
                // A concrete file list marks the data as "mssql" and sets the check flag; "all" or
                // blank marks it as "file".
                if (SourceFileNames.Trim() != "all" && SourceFileNames.Trim() != "")
                {
                    _WriteIncrFilesData(SourceDir, SavePath, dbfilelist, _SaveIncrCount, true, read_c, qlcontent, incrfilename, TaskID, Userid, "mssql", SourceFileNames);
                }
                else
                {
                    _WriteIncrFilesData(SourceDir, SavePath, dbfilelist, _SaveIncrCount, false, read_c, qlcontent, incrfilename, TaskID, Userid, "file", SourceFileNames);
                }
            }
        }

        /// <summary>
        /// Order matters: the cached backlog is replayed before the new packet so older byte ranges
        /// land first, and if the backlog cannot be replayed the new packet is appended behind it
        /// instead of being written. An empty read_c ends the call before anything is touched.
        /// </summary>
        private void _WriteIncrFilesData(string SourceDir, string SavePath, ArrayList dbfilelist, long _SaveIncrCount, bool CheckIncrFlag, string read_c, byte[] qlcontent, string incrfilename, string TaskID, string Userid, string DataFlag, string SourceFileNames)
        {
            bool isWriteFileSuccess = false;
            string WriteError = "";
            string error = "";
            if (read_c.Trim() == "") return;

            // Both the first and second log of the store must exist and at least one must hold
            // data before a replay is tried; a lone first log does not trigger it.
            string file1 = Path.Combine(SavePath, "stlog" + TaskID + "1.log");
            string file2 = Path.Combine(SavePath, "stlog" + TaskID + "2.log");
            FileInfo fileinfo1 = new FileInfo(file1);
            FileInfo fileinfo2 = new FileInfo(file2);
            if (fileinfo1.Exists && fileinfo2.Exists)
            {
                if (fileinfo1.Length > 0 || fileinfo2.Length > 0)
                {
                    // The store is opened over 10 control/log pairs with size 1024 * 10; the fifth
                    // argument is false here but true in the two caching paths below.
                    DataStore.DataStore ds = new DataStore.DataStore(10, SavePath.Trim(), TaskID, 1024 * 10, false, DataFlag, new string[] { SourceDir }, ref error);
                    ArrayList ctlfiles = ds.GetctlFiles(ref error);
                    isWriteFileSuccess = WriteDataStoreToSaveData(ctlfiles, SourceDir, SavePath.Trim(), _SaveIncrCount, TaskID, Userid, ref WriteError, SourceFileNames);
                    // Only a failure that also carries error text keeps the backlog; a false
                    // result with no text, as with an empty control list, still falls through to
                    // cleanup.
                    if (!isWriteFileSuccess && WriteError.Trim() != "")
                    {
                        // The new packet is stored after the backlog, so the next call replays
                        // both in order.
                        ds.WriteStore(qlcontent, ref error);
                        LogProcessCenter.LogProcessCenter.LogProcessWork("缓存包写入到存储数据失败,已将新数据继续缓存.", TaskID, Userid, false);
                        return;
                    }

                    //删除标志文件
                    string sfile = Path.Combine(SavePath, TaskID + ".info");
                    // Cleanup after replay removes the .info flag file, all ten stctl/stlog pairs
                    // numbered 1 to 10 and the stw file; File.Delete does nothing for absent
                    // files.
                    File.Delete(sfile);

                    //清空增量数据包
                    for (int i = 1; i <= 10; i++)
                    {
                        string ctlfilename = Path.Combine(SavePath, "stctl" + TaskID + i.ToString() + ".ctl");
                        string logfilename = Path.Combine(SavePath, "stlog" + TaskID + i.ToString() + ".log");
                        File.Delete(ctlfilename);
                        File.Delete(logfilename);
                    }
                    File.Delete(Path.Combine(SavePath, "stw" + TaskID));
                }
            }
            //写磁盘
            if (incrfilename.Trim().IndexOf(".qs") > 0)
            {
                // A name containing ".qs" after its first character marks a size packet: read_c
                // lists target files and lengths, and checkMdfSize pads them. A failing size
                // packet is cached and ends the call; a successful one still reaches the .ql check
                // below.
                if (!(checkMdfSize(SourceDir, SavePath.Trim(), read_c, _SaveIncrCount, ref WriteError)) && WriteError.Trim() != "")
                {
                    DataStore.DataStore ds = new DataStore.DataStore(10, SavePath.Trim(), TaskID, 1024 * 10, true, DataFlag, new string[] { SourceDir }, ref error);
                    ds.WriteStore(qlcontent, ref error);
                    LogProcessCenter.LogProcessCenter.LogProcessWork("写入了:" + incrfilename.Trim() +"增量文件失败!已缓存到备机缓存包中." , TaskID, Userid, false);
                    return;
                }
            }
            // Packets whose name lacks ".ql" stop here, so a size-only packet is never parsed as a
            // byte range.
            if (incrfilename.IndexOf(".ql") < 0) return;

            LogProcessCenter.LogProcessCenter.LogProcessWork("准备写入增量:" + incrfilename.Trim() + ".....", TaskID, Userid, true);
            // Only error text counts here: a packet that w_ql skips, or one with no fileName
            // header, sets none and is neither written nor cached.
            isWriteFileSuccess = w_ql(SourceDir, SavePath.Trim(), read_c, _SaveIncrCount, qlcontent, TaskID, Userid, ref WriteError,SourceFileNames);
            if (WriteError.Trim() != "")
            {
                DataStore.DataStore ds = new DataStore.DataStore(10, SavePath.Trim(), TaskID, 1024 * 10, true, DataFlag, new string[] { SourceDir }, ref error);
                ds.WriteStore(qlcontent, ref error);
                LogProcessCenter.LogProcessCenter.LogProcessWork("写入了:" + incrfilename.Trim() + "增量文件失败!已缓存到备机缓存包中.", TaskID, Userid, false);
            }
        }

        /// <summary>
        /// Replays the cached store: each control file is paired with its log by swapping stctl for
        /// stlog and .ctl for .log, and pairs missing either file are skipped. Every control line
        /// points to one packet in that log; packets with a fileName/length/offset header go to
        /// w_ql, others to checkMdfSize. It stops at the first failure with error text and returns
        /// the result of the last packet handled, so no control files gives false.
        /// </summary>
        private bool WriteDataStoreToSaveData(ArrayList ctlfiles, string SourceDir, string SavePath, long _SaveIncrCount, string TaskID, string Userid,ref string WriteError,string SourceFileNames)
        {
             bool isWriteFileSuccess = false;
            try
            {
            for (int j = 0; j < ctlfiles.Count; j++)
            {
                string ctlfilename = ctlfiles[j].ToString().Trim();
                string logfilename = ctlfilename.Replace("stctl", "stlog").Replace(".ctl", ".log");
                if (File.Exists(ctlfilename.Trim()) && File.Exists(logfilename.Trim()))
                {
                    StreamReader read = File.OpenText(ctlfilename.Trim());
                    string str = null;
                    while ((str=read.ReadLine())!=null)
                    {
                        // Control lines are fixed-width: columns 0-19 hold a name, 20-34 the start
                        // offset in the log, the rest the length. Example: offset field "4096" and
                        // length "800" read 800 bytes from position 4096. A line shorter than 35
                        // characters makes Substring throw, which the catch below turns into
                        // WriteError.
                        string filename = str.Substring(0, 20).Trim();
                        string filestart = str.Substring(20, 15).Trim();
                        string length = str.Substring(35).Trim();
                        long sfilestart = Convert.ToInt64(filestart);
                        int len = Convert.ToInt32(length);
                        int intestlen = len;
                        // Only the first 400 bytes (all of them for a shorter packet, e.g. 120 of
                        // 120) are decoded; w_ql parses its header from this prefix, so the header
                        // up to "content:" must lie within those bytes, and takes the data from
                        // the full buffer.
                        if (intestlen > 400) intestlen = 400;
                        byte[] read_qlcontent = ReadDataStoreFile(logfilename, sfilestart, len);
                        byte[] read_csqlcontent = new byte[intestlen];
                        Array.Copy(read_qlcontent, 0, read_csqlcontent, 0, intestlen);
                        string read_c = System.Text.Encoding.Default.GetString(read_csqlcontent); ;
                        if (read_c.IndexOf("fileName:") >= 0 && read_c.IndexOf("length:") > 0 && (read_c.IndexOf("offset:") > 0))
                        {
                            isWriteFileSuccess = w_ql(SourceDir, SavePath.Trim(), read_c, _SaveIncrCount, read_qlcontent, TaskID, Userid, ref WriteError, SourceFileNames);
                        }
                        else
                        {
                            isWriteFileSuccess=checkMdfSize(SourceDir, SavePath.Trim(), read_c, _SaveIncrCount, ref WriteError);
                        }
                        if (!isWriteFileSuccess && WriteError.Trim() != "") break;
                    }
                    read.Close();
                    if (!isWriteFileSuccess && WriteError.Trim() != "") break;
                }
            }
            }
            catch (Exception e)
            {
                //出错时保留缓存包:调用方以WriteError判断
                isWriteFileSuccess = false;
                WriteError = e.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork(" 恢复增量数据发生错误-111(" + e.Message + ")...", TaskID, Userid);
            }
            return isWriteFileSuccess;
        }

        /// <summary>
        /// Returns a buffer of exactly lengh bytes read from offset; a single Read call is made, so
        /// any bytes it does not fill stay zero. On any exception it pauses one second, closes the
        /// stream if it was opened and still returns the buffer, so callers get zeros rather than
        /// an exception.
        /// </summary>
        private byte[] ReadDataStoreFile(string FileName,long offset,int lengh)
        {
            byte[] content = new byte[lengh];
            FileStream filestream=null;
            try
            {
                filestream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                filestream.Seek(offset, SeekOrigin.Begin);
                filestream.Read(content, 0, lengh);
                filestream.Close();
            }
            catch(Exception)
            {
                Thread.Sleep(1000);
                try
                {
                    if (filestream != null) filestream.Close();
                }
                catch
                {}
            }
            return content;
        }

        /// <summary>
        /// Parses a header of the form
        /// fileName:&lt;path&gt;length:&lt;n&gt;offset:&lt;n&gt;content:&lt;bytes&gt;, checks that
        /// the file belongs to this task, maps its source path to the save location and writes the
        /// content at the given offset. Files outside the selection or the target folder return
        /// true without writing, so callers treat them as handled; exceptions become WriteError
        /// text and false.
        /// </summary>
        private bool w_ql(string SourceDir, string SavePath, string read_c, long _SaveIncrCount, byte[] qlcontent, string TaskID, string Userid, ref string WriteError,string SourceFileNames)
        {
            bool isWriteFileSuccess = false;
            try
            {
                if (read_c.IndexOf("fileName:") >= 0 && read_c.IndexOf("length:") > 0 && (read_c.IndexOf("offset:") > 0))
                {
                    string[] arSourceDir = SourceDir.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    // The constants 9, 7, 7 and 8 are the lengths of the labels "fileName:",
                    // "length:", "offset:" and "content:". Example:
                    // "fileName:c:\d\a.mdflength:512offset:4096content:" yields path c:\d\a.mdf,
                    // length 512 and offset 4096.
                    string writerfilename = read_c.Substring(read_c.IndexOf("fileName:") + 9, read_c.IndexOf("length:") - read_c.IndexOf("fileName:") - 9);
                    // read_c is decoded text, so character positions differ from byte positions
                    // when the path has multibyte characters in the default encoding; count_1 is
                    // that difference and is added to contentStart to locate the content in
                    // qlcontent. Only the path is corrected this way.
                    int count_1 = System.Text.Encoding.Default.GetBytes(writerfilename).Length - writerfilename.Length;
                    string length = read_c.Substring(read_c.IndexOf("length:") + 7, read_c.IndexOf("offset:") - read_c.IndexOf("length:") - 7);
                    string offset = read_c.Substring(read_c.IndexOf("offset:") + 7, read_c.IndexOf("content:") - read_c.IndexOf("offset:") - 7);
                    int contentStart = read_c.IndexOf("content:") + 8;

                    // With "all" the path must contain SourceDir; otherwise the path must appear
                    // within the SourceFileNames text. Both tests are case-insensitive substring
                    // matches.
                    if (SourceFileNames.ToLower().Trim() == "all")
                    {
                        if (writerfilename.ToLower().IndexOf(SourceDir.ToLower().Trim()) < 0)
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("不包含:" + writerfilename.Trim() + " 文件.....", TaskID, Userid, true);
                            return true;
                        }
                    }
                    else
                    {
                        if (SourceFileNames.ToLower().IndexOf(writerfilename.ToLower()) < 0)
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("不包含:" + writerfilename.Trim() + " 文件.....", TaskID, Userid, true);
                            return true;
                        }
                    }

                    // When SourceDir lists this path followed by the separator, the source entry
                    // is this file itself, so its folder is swapped for the target folder;
                    // otherwise the SourceDir prefix is swapped. Example with count 0: SourceDir
                    // c:\data and path c:\data\sub\a.mdf become SavePath\sub\a.mdf, lowercase
                    // apart from SavePath. A positive count uses the parent of SavePath instead.
                    if (_SaveIncrCount == 0)
                    {
                        if (SourceDir.ToLower().IndexOf(writerfilename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        { writerfilename = writerfilename.ToLower().Replace(Path.GetDirectoryName(writerfilename.ToLower()), SavePath); }
                        else writerfilename = writerfilename.ToLower().Replace(SourceDir.ToLower(), SavePath);
                    }
                    
                    if (_SaveIncrCount > 0)
                    {
                        if (SourceDir.ToLower().IndexOf(writerfilename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        { writerfilename = writerfilename.ToLower().Replace(Path.GetDirectoryName(writerfilename.ToLower()), Path.GetDirectoryName(SavePath)); }
                        else writerfilename = writerfilename.ToLower().Replace(SourceDir.ToLower(), Path.GetDirectoryName(SavePath));
                    }
                    // The remapped path must resolve inside the target folder; anything else, such
                    // as a path that did not contain SourceDir and so was not remapped, is logged
                    // and skipped.
                    string targetDir = _SaveIncrCount > 0 ? Path.GetDirectoryName(SavePath) : SavePath;
                    if (!IsUnderFolder(writerfilename.Replace("\r\n", ""), targetDir))
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("不包含:" + writerfilename.Trim() + " 文件.....", TaskID, Userid, true);
                        return true;
                    }
                    // Length and offset come from the header text; non-numeric fields throw and
                    // end up as WriteError.
                    isWriteFileSuccess = w(qlcontent, contentStart + count_1, Convert.ToInt32(length), writerfilename, Convert.ToInt64(offset), TaskID, Userid, ref WriteError);
                }
                else LogProcessCenter.LogProcessCenter.LogProcessWork("不包含:fileName:等相关信息.....", TaskID, Userid, true);
            }
            catch (Exception ex)
            {
                WriteError = ex.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("w_ql..." + ex.Message, Userid);
            }
            return isWriteFileSuccess;
        }

        /// <summary>
        /// Copies _length bytes starting at contentStart out of the packet and writes them at
        /// offset in the target file, creating it if needed and leaving bytes outside that range as
        /// they are. Example: contentStart 60, _length 512, offset 4096 writes packet bytes 60-571
        /// to file bytes 4096-4607. Line breaks are stripped from the path wherever it is used.
        /// </summary>
        private bool w(byte[] qlcontent, int contentStart, int _length, string writerfilename, long offset, string TaskID, string Userid,ref string WriteError)
        {
            bool isWriteFileSuccess = false;
            try
            {
                byte[] content = new byte[_length];
                System.Array.Copy(qlcontent, contentStart, content, 0, _length);
                FileStream filestream = new FileStream(writerfilename.Replace("\r\n", ""), FileMode.OpenOrCreate, FileAccess.Write);
                filestream.Seek(offset, SeekOrigin.Begin);
                filestream.Write(content, 0, _length);
                filestream.Flush();
                filestream.Close();
                isWriteFileSuccess = true;
                LogProcessCenter.LogProcessCenter.LogProcessWork("写入数据文件为:" + writerfilename.Replace("\r\n", "").Trim() + "增量文件成功!", TaskID, Userid, true);
            }
            catch (Exception e)
            {
                WriteError = e.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("w..." + e.Message , Userid);
                LogProcessCenter.LogProcessCenter.LogProcessWork("写入数据文件为:" + writerfilename.Replace("\r\n", "").Trim() + "增量文件失败!", TaskID, Userid, true);
                isWriteFileSuccess = false;
            }
            return isWriteFileSuccess;
        }

        /// <summary>
        /// Handles size packets: read_c is a "*"-separated list of path#length entries, and each
        /// mapped target file shorter than its length is extended with zero bytes to that length,
        /// while equal or longer files are left alone. Entries mapping outside the target folder
        /// are skipped. A missing target file makes FileInfo.Length throw, which returns false with
        /// WriteError set.
        /// </summary>
        private bool checkMdfSize(string SourceDir, string SavePath, string read_c, long _SaveIncrCount, ref string WriteError)
        {
            //#,长度
            bool isWriteFileSuccess = false;
            try
            {
                string[] arclen = read_c.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < arclen.Length; i++)
                {
                    string file = arclen[i].Trim();
                    // An entry without "#" makes IndexOf return -1 and Substring throw, failing
                    // the whole list.
                    string filename = file.Substring(0, file.IndexOf("#"));
                    string slen = file.Substring(file.IndexOf("#") + 1).Trim();
                    long fullen = Convert.ToInt64(slen);



                    if (_SaveIncrCount == 0)
                    {
                        //SourceDir是文件时。filename是目录 ，则恢复到savepath整个目录中。 SourceDir是文件时。filename是文件 ，则恢复到savepath这个文件
                        if (SourceDir.ToLower().IndexOf(filename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        { filename = filename.ToLower().Replace(Path.GetDirectoryName(filename.ToLower()), SavePath); }
                        else filename = filename.ToLower().Replace(SourceDir.ToLower(), SavePath);
                    }
                    
                    if (_SaveIncrCount > 0)
                    {
                        //SourceDir是文件时。filename是目录 ，则恢复到savepath整个目录中。 SourceDir是文件时。filename是文件 ，则恢复到savepath这个文件
                        if (SourceDir.ToLower().IndexOf(filename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        { filename = filename.ToLower().Replace(Path.GetDirectoryName(filename.ToLower()), Path.GetDirectoryName(SavePath)); }
                        else filename = filename.ToLower().Replace(SourceDir.ToLower(), Path.GetDirectoryName(SavePath));
                    }

                    if (!IsUnderFolder(filename, _SaveIncrCount > 0 ? Path.GetDirectoryName(SavePath) : SavePath))
                    {
                        continue;
                    }

                    FileInfo fileinfo = new FileInfo(filename);
                    long mtflen = fileinfo.Length;
                    if (fullen > mtflen)
                    {
                        long missing = fullen - mtflen;
                        // Padding is written from a 100,000,000-byte zero buffer in whole blocks
                        // plus a remainder. Example: missing 250,000,000 gives blocks 2 and rest
                        // 50,000,000; missing 30,000,000 gives blocks 0 and one 30,000,000-byte
                        // write.
                        int blocks = Convert.ToInt32(missing / 100000000);
                        int rest = Convert.ToInt32(missing - blocks * 100000000L);
                        byte[] bytes = new byte[100000000];

                        FileStream filestream = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
                        // Writing starts at the current end, so existing content is not
                        // overwritten.
                        filestream.Seek(mtflen, SeekOrigin.Begin);
                        if (blocks > 0)
                        {
                            for (long j = 0; j < blocks; j++)
                            {
                                filestream.Write(bytes, 0, bytes.Length);
                                filestream.Flush();
                            }
                            if (rest > 0)
                            {
                                filestream.Write(bytes, 0, rest);
                                filestream.Flush();
                            }
                        }
                        else
                        {
                            filestream.Write(bytes, 0, Convert.ToInt32(missing));
                            filestream.Flush();
                        }
                        filestream.Close();
                    }
                }
            }
            catch (Exception ee)
            {
                WriteError = ee.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("checkMdfSize..." + ee.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resolves both paths to absolute form, so segments such as .. are resolved, and tests the
        /// prefix case-insensitively; the separator appended to the root keeps c:\save from
        /// matching c:\saved\x. A null or empty folder means the current directory.
        /// </summary>
        private static bool IsUnderFolder(string filename, string folder)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) root += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filename);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns true when the file name part of any listed path occurs in Content after its
        /// first character; a match at position 0 does not count, and an empty list gives false.
        /// </summary>
        private bool CheckIncr(ArrayList dbfilelist,string Content)
        {
            bool retval = false;
            for(int i=0;i<dbfilelist.Count;i++)
            {
                if (Content.IndexOf(Path.GetFileName(dbfilelist[i].ToString())) > 0)
                {
                    retval = true;
                    break;
                }
            }
            return retval;
        }
    }
}
