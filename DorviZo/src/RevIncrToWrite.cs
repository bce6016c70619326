/*
 * Writes received incremental data into files under a task's save folder. WriteIncr is the entry
 * point: it reads the task's "syncincr" parameters from the XML cached in
 * LogProcessCenter.TaskParaFileCacheHt, or from the task's parameter file, builds an optional
 * filter of file names, and passes the chunk to _WriteIncrFilesData. That method first pads target
 * files to their stated sizes through checkMdfSize when the name contains ".qs", then for ".ql"
 * names parses the header in read_c and writes the bytes at the stated offset through w_ql and w.
 * Target paths are rebuilt by swapping the source directory for the save path, and they must pass
 * IsInSaveFolder before any write. Open FileStreams can be shared across calls through a per-task
 * Hashtable kept in the same cache under TaskID + "_FileHadle".
 */
using System;
using System.Collections;
using System.Text;
using zaltaToCommTool;
using wrtof;
using System.IO;
using zaltaToseparate;
using LogProcessCenter;
using DataStore;

namespace DorviZo
{
    public class RevIncrToWrite
    {
        /// <summary>
        /// Supplies the raw file handles that w and checkMdfSize wrap in write-only FileStreams.
        /// </summary>
        wrtof.Wrtof wrt = new wrtof.Wrtof();
        /// <summary>
        /// Reads attributes from task parameter XML, given either as a cached XML string or as a
        /// file path.
        /// </summary>
        zaltaToCommTool.XmlOpClass xmlop = new XmlOpClass();
        /// <summary>
        /// 获取写增量的线程池参数
        /// </summary>
        public void GetTaskPara(ref string DataStoreCount, ref string DataStoreSize, string TaskID, string Userid, string funID, ref string error)
        {
            // Only the "syncincr" function entry is served; any other id sets error and leaves
            // both ref outputs untouched.
            if (funID.Trim() != "syncincr")
            {
                error = "ID不等于syncincr";
                return;
            }
            string[] val;
            string DataStoreCountattributes = "DataStoreCount";
            string DataStoreSizeattributes = "DataStoreSize";
            // A cached XML string for the task takes priority over the file on disk. The file is
            // read only when no cache entry exists, and then once per attribute.
            if (LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskID.Trim()))
            {
                string strXML = LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskID.Trim()].ToString();
                // The "{0}" in the XPath is filled from the funID array. Values come back in the
                // order of the attribute array, so val[0] is DataStoreCount and val[1] is
                // DataStoreSize.
                val = xmlop.CacheGetattributeValueMultiple(strXML, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, new string[] { DataStoreCountattributes, DataStoreSizeattributes }, ref error);

                DataStoreCount = val[0];
                DataStoreSize = val[1];
            }
            else
            {
                // Per-user task parameter file:
                // <StartupPath>\Data\User\<Userid>\Task\<TaskID>.zaltaTo.Task.Para.
                string xmlfilepath = System.Windows.Forms.Application.StartupPath + "\\Data\\User\\" + Userid + "\\Task\\" + TaskID + ".zaltaTo.Task.Para";
                DataStoreCount = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, DataStoreCountattributes, ref error); ;
                DataStoreSize = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, DataStoreSizeattributes, ref error); ;
            }
        }
        /// <summary>
        /// read_c is the text form of the received chunk and qlcontent holds the same chunk as
        /// bytes. Writing goes ahead only for the "syncincr" id and only when SaveIncrCount is
        /// zero. Any other count returns without writing or logging.
        /// </summary>
        public void WriteIncr(string read_c, byte[] qlcontent, string incrfilename, string TaskID, string Userid, string funID, ref string error)
        {
            if (funID.Trim() != "syncincr")
            {
                error = "ID不等于syncincr";
                return;
            }
            string[] val;
            string MasterIpattributes = "MasterIp";
            string Portattributes = "Port";
            string SourceDirattributes = "SourceDir";
            string SourceFileNamesattributes = "SourceFileNames";
            string SavePathattributes = "SavePath";
            string SaveIncrCountattributes = "SaveIncrCount";

            if (LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskID.Trim()))
            {
                string strXML = LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskID.Trim()].ToString();
                // The order of the six names here fixes the val indexes read just below.
                val = xmlop.CacheGetattributeValueMultiple(strXML, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, new string[] { MasterIpattributes, Portattributes, SourceDirattributes, SourceFileNamesattributes, SavePathattributes, SaveIncrCountattributes }, ref error);
                MasterIpattributes = val[0];
                Portattributes = val[1];
                SourceDirattributes = val[2];
                SourceFileNamesattributes = val[3];
                SavePathattributes = val[4];
                SaveIncrCountattributes = val[5];
            }
            else
            {
                string xmlfilepath = System.Windows.Forms.Application.StartupPath + "\\Data\\User\\" + Userid + "\\Task\\" + TaskID + ".zaltaTo.Task.Para";
                MasterIpattributes = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, MasterIpattributes, ref error);
                Portattributes = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, Portattributes, ref error);
                SourceDirattributes = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, SourceDirattributes, ref error); ;
                SourceFileNamesattributes = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, SourceFileNamesattributes, ref error);
                SavePathattributes = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, SavePathattributes, ref error); ;
                SaveIncrCountattributes = xmlop.GetattributeValue(xmlfilepath, "/para/fun[@Id=\"{0}\"]", new string[] { funID }, SaveIncrCountattributes, ref error); ;
            }
            // A non-numeric SaveIncrCount makes Convert throw out of WriteIncr, because there is
            // no catch at this level.
            long _SaveIncrCount = Convert.ToInt64(SaveIncrCountattributes);
            if (_SaveIncrCount == 0)
            {
                ArrayList dbfilelist = new ArrayList();
                // A SourceFileNames value of "all" or empty means no filter, so every chunk is
                // accepted (CheckIncrFlag false).
                if (SourceFileNamesattributes.Trim() != "all" && SourceFileNamesattributes.Trim() != "")
                {
                    // SourceFileNames is a list of groups split by userapp_sp1. Each group is
                    // split again by userapp_sp2, and its first part is skipped. Only the
                    // remaining trimmed parts become accepted file names.
                    string[] tempList = SourceFileNamesattributes.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < tempList.Length; i++)
                    {
                        string[] sfnlist = tempList[i].Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                        for (int sfni = 1; sfni < sfnlist.Length; sfni++)
                        {
                            dbfilelist.Add(sfnlist[sfni].Trim());
                        }
                    }
                    // A filter list that ends up empty still passes CheckIncrFlag true. CheckIncr
                    // then finds no match, so nothing is written.
                    _WriteIncrFilesData(SourceDirattributes, SavePathattributes, dbfilelist, _SaveIncrCount, true, read_c, qlcontent, incrfilename, TaskID, Userid);
                }
                else
                {
                    _WriteIncrFilesData(SourceDirattributes, SavePathattributes, dbfilelist, _SaveIncrCount, false, read_c, qlcontent, incrfilename, TaskID, Userid);
                }
            }
            return;
        }
        #region _WriteIncrFilesData
        /// <summary>
        /// The order matters. Size padding for ".qs" chunks runs before the ".ql" write, and a
        /// failed padding stops the whole call. A name with ".qs" but no ".ql" is padded only.
        /// </summary>
        private void _WriteIncrFilesData(string SourceDir, string SavePath, ArrayList dbfilelist, long _SaveIncrCount, bool CheckIncrFlag, string read_c, byte[] qlcontent, string incrfilename, string TaskID, string Userid)
        {

            bool isSucc = false;
            // IndexOf(...) > 0 means a name that starts with ".qs" does not trigger padding.
            if (incrfilename.Trim().IndexOf(".qs") > 0)
            {
                bool tempB = checkMdfSize(SourceDir, SavePath.Trim(), read_c, incrfilename, _SaveIncrCount, TaskID.Trim());
                if (!tempB)
                    return;
            }
            
            // An empty chunk or a name without ".ql" ends here with nothing logged.
            if (read_c.Trim() == "" || incrfilename.IndexOf(".ql") < 0)
                return;

            if (CheckIncrFlag)
            {
                // When a filter is active, the chunk text must mention one of the accepted file
                // names, otherwise it is dropped silently.
                if (!CheckIncr(dbfilelist, read_c))
                {
                    return;
                }
            }
            isSucc = w_ql(SourceDir, SavePath.Trim(), read_c, _SaveIncrCount, qlcontent, TaskID, Userid);
            if (!isSucc)
            {
                // The success message passes false as an extra argument to the logger, which the
                // failure message does not.
                LogProcessCenter.LogProcessCenter.LogProcessWork("写入了:" + incrfilename.Trim() + "增量文件失败!", TaskID, Userid);
            }
            else
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("写入了:" + incrfilename.Trim() + "增量文件成功!", TaskID, Userid, false);
            }
        }
        #region w_ql
        /// <summary>
        /// read_c must look like "fileName:&lt;path&gt;length:&lt;n&gt;offset:&lt;n&gt;content:..."
        /// in that order. The text between markers becomes the target path, the byte count and the
        /// file offset. A chunk missing any marker returns false without a write.
        /// </summary>
        private bool w_ql(string SourceDir, string SavePath, string read_c, long _SaveIncrCount, byte[] qlcontent, string TaskID, string Userid)
        {
            bool IsSucc = false;
            try
            {
                if (read_c.IndexOf("fileName:") >= 0 && read_c.IndexOf("length:") > 0 && read_c.IndexOf("offset:") > 0)
                {
                    // The 9 and 7 are the lengths of the "fileName:" and "length:"/"offset:"
                    // markers, so each Substring takes exactly the text between two markers.
                    string writerfilename = read_c.Substring(read_c.IndexOf("fileName:") + 9, read_c.IndexOf("length:") - read_c.IndexOf("fileName:") - 9);
                    // s is the number of extra bytes the path takes in Encoding.Default compared
                    // with its character count. It turns the character index of "content:" into a
                    // byte index in qlcontent. For example, a path with two characters of two
                    // bytes each gives s = 2, and the data read starts two bytes later.
                    int s = System.Text.Encoding.Default.GetBytes(writerfilename).Length - writerfilename.Length;
                    string _length = read_c.Substring(read_c.IndexOf("length:") + 7, read_c.IndexOf("offset:") - read_c.IndexOf("length:") - 7);
                    string offset = read_c.Substring(read_c.IndexOf("offset:") + 7, read_c.IndexOf("content:") - read_c.IndexOf("offset:") - 7);
                    int contentStart = read_c.IndexOf("content:") + 8;
                    if (_SaveIncrCount == 0)
                    {
                        // If SourceDir contains this path followed by userapp_sp1, the path was
                        // listed as a single file. Its own directory is then replaced with
                        // SavePath. Otherwise the SourceDir prefix is replaced. Both paths are
                        // lowercased first, so the result is lowercase.
                        if (SourceDir.ToLower().IndexOf(writerfilename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        {
                            writerfilename = writerfilename.ToLower().Replace(Path.GetDirectoryName(writerfilename.ToLower()), SavePath);
                        }
                        else
                            writerfilename = writerfilename.ToLower().Replace(SourceDir.ToLower(), SavePath);
                    }
                    // With a positive SaveIncrCount the directory above SavePath is the target
                    // root instead of SavePath itself.
                    if (_SaveIncrCount > 0)
                    {
                        if (SourceDir.ToLower().IndexOf(writerfilename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        {
                            writerfilename = writerfilename.ToLower().Replace(Path.GetDirectoryName(writerfilename.ToLower()), Path.GetDirectoryName(SavePath));
                        }
                        else
                            writerfilename = writerfilename.ToLower().Replace(SourceDir.ToLower(), Path.GetDirectoryName(SavePath));
                    }
                    // The rebuilt path must resolve inside the same root used for the rewrite. If
                    // it does not, the IOException is caught below, logged, and the method returns
                    // false.
                    if (!IsInSaveFolder(writerfilename, _SaveIncrCount > 0 ? Path.GetDirectoryName(SavePath) : SavePath))
                        throw new IOException("目标文件不在保存目录中:" + writerfilename);
                    // _length and offset are parsed from header text, so bad numbers throw here
                    // and end up in the same catch.
                    IsSucc = w(qlcontent, contentStart + s, Convert.ToInt32(_length), writerfilename, Convert.ToInt64(offset), TaskID, Userid);
                }
            }
            catch (Exception e)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("w_ql..." + e.Message,Userid);
            }
            return IsSucc;
        }
        #endregion
        #region w
        /// <summary>
        /// contentStart and _length select the bytes of qlcontent to write. An out-of-range slice
        /// throws in Array.Copy, which is logged and returns false before any file is opened.
        /// </summary>
        private bool w(byte[] qlcontent, int contentStart, int _length, string writerfilename, long offset, string TaskID, string Userid)
        {
            bool isSucc = false;
            try
            {
                byte[] writecontent = new byte[_length];
                Array.Copy(qlcontent, contentStart, writecontent, 0, _length);
                #region 1480504_new
                FileStream outfileStream = null;
                string TaskIDFileHanhleKey = TaskID.Trim() + "_FileHadle";
                try
                {
                    // The per-task handle table maps a trimmed target path to an open FileStream.
                    // A stream opened here is stored in it and stays open for later chunks to the
                    // same file.
                    if (LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskIDFileHanhleKey.Trim()))
                    {
                        Hashtable tempHt_FileHadle = (Hashtable)LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskIDFileHanhleKey];
                        if (tempHt_FileHadle.ContainsKey(writerfilename.Trim()))
                        {
                            outfileStream = (FileStream)tempHt_FileHadle[writerfilename.Trim()];
                        }
                        else
                        {
                            int mode = 1180054;
                            IntPtr IpFile = wrt.GetFileWriteOrReadHandle(writerfilename.Replace("\r\n", ""), mode);
                            outfileStream = new FileStream(IpFile, FileAccess.Write);
                            tempHt_FileHadle.Add(writerfilename.Trim(), outfileStream);
                        }
                    }
                }
                catch
                {
                }
                //没有缓存的句柄时,本次打开的写完即关闭
                bool uncached = outfileStream == null;
                // Without a per-task handle table, a fresh stream is opened for this one write and
                // closed right after, using the uncached flag.
                if (outfileStream == null)
                {
                    int mode = 1180054;
                    IntPtr IpFile = wrt.GetFileWriteOrReadHandle(writerfilename.Replace("\r\n", ""), mode);
                    outfileStream = new FileStream(IpFile, FileAccess.Write);
                }
                // Seeking from the start places the chunk at its absolute offset, so chunks can
                // arrive in any order.
                outfileStream.Seek(offset, SeekOrigin.Begin);
                outfileStream.Write(writecontent, 0, _length);
                outfileStream.Flush();
                if (uncached) outfileStream.Close();
                #endregion 1480504_new
                isSucc = true;
            }
            catch (Exception e)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("w..." + e.Message, Userid);
                isSucc = false;
            }
            return isSucc;
        }
        #endregion
        #region checkMdfSize
        /// <summary>
        /// read_c here is a "*"-separated list of "path#length" entries. Each target file shorter
        /// than its stated length is extended with zero bytes from its current end. The method
        /// returns false if any entry fails to parse, falls outside the save folder, or cannot be
        /// written.
        /// </summary>
        private bool checkMdfSize(string SourceDir, string SavePath, string read_c, string incrfilename, long _SaveIncrCount, string TaskID)
        {
            if (incrfilename.Trim().IndexOf(".qs") < 0)
                return true;
            try
            {
                string[] mdffilelist = read_c.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < mdffilelist.Length; i++)
                {
                    string mdfinfo = mdffilelist[i].Trim();
                    // An entry without "#" makes Substring throw, so the whole check returns
                    // false.
                    string writerfilename = mdfinfo.Substring(0, mdfinfo.IndexOf("#"));
                    string mdflength = mdfinfo.Substring(mdfinfo.IndexOf("#") + 1).Trim();
                    long _length = Convert.ToInt64(mdflength);
                    if (_SaveIncrCount == 0)
                    {
                        if (SourceDir.ToLower().IndexOf(writerfilename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        {
                            writerfilename = writerfilename.ToLower().Replace(Path.GetDirectoryName(writerfilename.ToLower()), SavePath);
                        }
                        else
                            writerfilename = writerfilename.ToLower().Replace(SourceDir.ToLower(), SavePath);
                    }
                    if (_SaveIncrCount > 0)
                    {
                        if (SourceDir.ToLower().IndexOf(writerfilename.ToLower() + zaltaToseparate.zaltaToseparate.userapp_sp1) >= 0)
                        {
                            writerfilename = writerfilename.ToLower().Replace(Path.GetDirectoryName(writerfilename.ToLower()), Path.GetDirectoryName(SavePath));
                        }
                        else
                            writerfilename = writerfilename.ToLower().Replace(SourceDir.ToLower(), Path.GetDirectoryName(SavePath));
                    }
                    if (!IsInSaveFolder(writerfilename, _SaveIncrCount > 0 ? Path.GetDirectoryName(SavePath) : SavePath))
                        throw new IOException("目标文件不在保存目录中:" + writerfilename);
                    // FileInfo.Length throws if the target file does not yet exist, which also
                    // ends in the catch and returns false.
                    FileInfo fi = new FileInfo(writerfilename);
                    long fileLength = fi.Length;
                    if (_length > fileLength)
                    {
                        // The gap is written in 100,000,000-byte blocks from one zero buffer. For
                        // example, missing = 250,000,000 gives blocks = 2 and rest = 50,000,000,
                        // so it becomes two full writes and one partial write.
                        long missing = _length - fileLength;
                        int blocks = (int)(missing / 100000000);
                        int rest = (int)(missing - blocks * 100000000);
                        byte[] zeros = new byte[100000000];

                        FileStream outfileStream = null;
                        string TaskIDFileHanhleKey = TaskID.Trim() + "_FileHadle";
                        try
                        {
                            // Handles are shared with w through the same per-task table, so a
                            // stream opened here for padding is reused by later chunk writes to
                            // that file.
                            if (LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskIDFileHanhleKey.Trim()))
                            {
                                Hashtable tempHt_FileHadle = (Hashtable)LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskIDFileHanhleKey];
                                if (tempHt_FileHadle.ContainsKey(writerfilename.Trim()))
                                {
                                    outfileStream = (FileStream)tempHt_FileHadle[writerfilename.Trim()];
                                }
                                else
                                {
                                    int mode = 1180054;
                                    IntPtr IpFile = wrt.GetFileWriteOrReadHandle(writerfilename.Replace("\r\n", ""), mode);
                                    outfileStream = new FileStream(IpFile, FileAccess.Write);
                                    tempHt_FileHadle.Add(writerfilename.Trim(), outfileStream);
                                }
                            }
                        }
                        catch
                        {
                        }
                        if (outfileStream == null)
                        {
                            int mode = 1180054;
                            IntPtr IpFile = wrt.GetFileWriteOrReadHandle(writerfilename.Replace("\r\n", ""), mode);
                            outfileStream = new FileStream(IpFile, FileAccess.Write);
                        }

                        // Writing starts at the old end of the file, so existing bytes are never
                        // overwritten by the padding.
                        outfileStream.Seek(fileLength, SeekOrigin.Begin);
                        if (blocks > 0)
                        {
                            for (long j = 0; j < blocks; j++)
                            {
                                outfileStream.Write(zeros, 0, zeros.Length);
                                outfileStream.Flush();
                            }
                            if (rest > 0)
                            {
                                outfileStream.Write(zeros, 0, rest);
                                outfileStream.Flush();
                            }
                        }
                        else
                        {
                            // With no full block, the whole gap fits in one write from the buffer.
                            // For example, missing = 300 writes 300 zero bytes.
                            outfileStream.Write(zeros, 0, (int)missing);
                            outfileStream.Flush();
                        }

                    }
                }
                
            }
            catch (Exception e)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("checkMdfSize..." + e.Message);
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Both paths are resolved to full paths and compared without regard to case. An empty base
        /// means the current directory.
        /// </summary>
        private static bool IsInSaveFolder(string filePath, string baseDir)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // The trailing separator stops a sibling such as "C:\save2\x" from matching a base of
            // "C:\save".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            // Line breaks are removed from the path, as they are where handles are opened, so the
            // checked path is the one that gets opened.
            string full = Path.GetFullPath(filePath.Replace("\r\n", "").Trim());
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        #region CheckIncr判断是否是要获取同步的文件
        /// <summary>
        /// Returns true if the chunk text contains the bare file name of any listed entry. A match
        /// at position 0 is not counted, because the test is IndexOf &gt; 0.
        /// </summary>
        private bool CheckIncr(ArrayList dbfilelist, string Content)
        {
            bool isSucc = false;
            for (int i = 0; i < dbfilelist.Count; i++)
            {
                if (Content.IndexOf(Path.GetFileName(dbfilelist[i].ToString())) > 0)
                {
                    isSucc = true;
                    break;
                }//end if
            }//end for i
            return isSucc;
        }
        #endregion
        #endregion
    }
}
