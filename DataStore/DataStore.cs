/*
 * Appends data blocks to numbered log files and indexes each block with a fixed-width text record
 * in the matching control file, then finds a block again by step number or by time. WriteStore
 * reads the current file number from the stw file and moves to the next log once the current one
 * has reached filesize KB, but not past numcount. It then appends the bytes, appends the record
 * and saves the file number. GetctlFiles lists the existing control files in number order, and
 * Find walks them record by record, counting steps across files by the bytes of the files before.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace DataStore
{
    /// <summary>
    /// 数据块存储：把数据块依次写入 stlog&lt;dbname&gt;1.log ... stlog&lt;dbname&gt;n.log，
    /// 每写一块在同号的 stctl&lt;dbname&gt;n.ctl 里记一条 47 字节的记录
    /// (20 位时间 + 15 位偏移 + 10 位长度 + 回车换行)。
    /// &lt;dbname&gt;.info 记录 [info] filesize numcount dbname，stw&lt;dbname&gt; 记录正在写的文件号。
    /// 全部记录按文件号再按顺序编号，第一条为第 0 步。
    /// </summary>
    public class DataStore
    {
        /// <summary>
        /// Bytes per control record: 20 for the time, 15 for the offset, 10 for the length and 2
        /// for CR LF. Find moves through a control file in steps of this size and turns a byte
        /// position into a step number by dividing by it.
        /// </summary>
        const int RecordSize = 47;

        /// <summary>
        /// Highest log number: WriteStore stops moving to a new file here, and GetctlFiles looks
        /// for control files 1 through this value.
        /// </summary>
        private int numcount;
        private string dir;
        private string dbname;
        /// <summary>
        /// Limit per log file in KB; it is multiplied by 1024 before it is compared with the log's
        /// byte length.
        /// </summary>
        private int filesize;

        /// <summary>
        /// filesize 以 KB 计，一个日志文件写满后换下一个，第 numcount 个写满后继续写在最后一个里。
        /// create 为 true 时建立目录和 .info 文件(写入用)，为 false 时只读已有的文件。
        /// </summary>
        public DataStore(int numcount, string dir, string dbname, int filesize, bool create, string dbtype, string[] filter, ref string error)
        {
            this.numcount = numcount;
            this.dir = dir;
            this.dbname = dbname;
            this.filesize = filesize;
            try
            {
                if (create)
                {
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    string info = Path.Combine(dir, dbname + ".info");
                    // An existing .info file is left as it is, so opening the store again with
                    // other settings does not rewrite it.
                    if (!File.Exists(info))
                        File.WriteAllText(info, "[info]\r\nfilesize=" + filesize + "\r\nnumcount=" + numcount + "\r\ndbname=" + dbname + "\r\n");
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
        }

        /// <summary>
        /// Path of the control file for log number n; for example, dbname "a" and n 3 give
        /// stctla3.ctl in dir.
        /// </summary>
        private string CtlFile(int n)
        {
            return Path.Combine(dir, "stctl" + dbname + n + ".ctl");
        }

        /// <summary>
        /// 写入一个数据块
        /// </summary>
        public bool WriteStore(byte[] content, ref string error)
        {
            try
            {
                string stw = Path.Combine(dir, "stw" + dbname);
                int n = 1;
                // Without an stw file, writing starts at file 1; otherwise the number left by the
                // last successful write is used.
                if (File.Exists(stw))
                    n = Convert.ToInt32(File.ReadAllText(stw).Trim());
                string log = Path.Combine(dir, "stlog" + dbname + n + ".log");
                // The write moves on only when the current log exists, has reached the limit and a
                // higher number is allowed. With filesize 1024, a 1,048,576-byte log 2 and
                // numcount 5, the block goes to log 3; when n equals numcount, blocks keep going
                // into the last file.
                if (n < numcount && File.Exists(log) && new FileInfo(log).Length >= (long)filesize * 1024)
                {
                    n++;
                    log = Path.Combine(dir, "stlog" + dbname + n + ".log");
                }
                // The block's offset is the log's length before the append, so a new log starts at
                // 0.
                long offset = File.Exists(log) ? new FileInfo(log).Length : 0;
                using (FileStream fs = new FileStream(log, FileMode.Append, FileAccess.Write))
                    fs.Write(content, 0, content.Length);
                // Each field is left-aligned and padded with spaces, so offset 2048 becomes "2048"
                // plus 11 spaces. The offset must fit in 15 digits and the length in 10 for the
                // record to stay at RecordSize bytes.
                string record = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").PadRight(20) + offset.ToString().PadRight(15) + content.Length.ToString().PadRight(10) + "\r\n";
                using (FileStream fs = new FileStream(CtlFile(n), FileMode.Append, FileAccess.Write))
                {
                    byte[] r = Encoding.Default.GetBytes(record);
                    fs.Write(r, 0, r.Length);
                }
                // The file number is saved last, so it moves forward only after both the block and
                // its record have been written.
                File.WriteAllText(stw, n.ToString());
                return true;
            }
            catch (Exception ee)
            {
                error = ee.Message;
                return false;
            }
        }

        /// <summary>
        /// 按文件号顺序返回已有的 ctl 文件
        /// </summary>
        public ArrayList GetctlFiles(ref string error)
        {
            ArrayList ls = new ArrayList();
            // Numbers 1 through numcount are tried in order; a missing file is skipped and the
            // later files stay in order after it.
            for (int n = 1; n <= numcount; n++)
            {
                if (File.Exists(CtlFile(n)))
                    ls.Add(CtlFile(n));
            }
            // An empty list is returned with a message in error rather than an exception.
            if (ls.Count == 0)
                error = "没有数据块文件!";
            return ls;
        }

        /// <summary>
        /// 找到第一个时间不早于 time 的数据块
        /// </summary>
        public bool FindDataBlockFromDateTime(DateTime time, ref string ctlFile, ref long block, ref long offsetctl, ref long length, ref string error)
        {
            // A negative step tells Find to match on time instead of step number.
            return Find(-1, time, ref ctlFile, ref block, ref offsetctl, ref length, ref error);
        }

        /// <summary>
        /// 找到第 step 步(从 0 起)的数据块
        /// </summary>
        public bool FindDataBlockFromStep(long step, ref string ctlFile, ref long block, ref long offsetctl, ref long length, ref string error)
        {
            // Because step is given, Find ignores the time argument.
            return Find(step, DateTime.MinValue, ref ctlFile, ref block, ref offsetctl, ref length, ref error);
        }

        /// <summary>
        /// block 为之前各 ctl 文件的字节数，offsetctl 为记录在本 ctl 文件中的偏移，
        /// length 为本文件中此记录之后的字节数(不含最后一条记录)。
        /// </summary>
        private bool Find(long step, DateTime time, ref string ctlFile, ref long block, ref long offsetctl, ref long length, ref string error)
        {
            try
            {
                // Running total of the bytes of the control files already passed; added to the
                // offset within the current file, it gives the record's position in the whole
                // sequence.
                long before = 0;
                foreach (string ctl in GetctlFiles(ref error))
                {
                    byte[] all = File.ReadAllBytes(ctl);
                    // Only whole 47-byte records are visited, so bytes left over at the end of a
                    // file are not read.
                    for (long off = 0; off + RecordSize <= all.Length; off += RecordSize)
                    {
                        // Step example: if file 1 holds 3 records (141 bytes), the second record
                        // of file 2 has before 141 and off 47, and (141+47)/47 = 4, so it is step
                        // 4. A time that does not parse throws, and the search ends with that
                        // message.
                        bool found = step >= 0 ? (before + off) / RecordSize == step
                            : Convert.ToDateTime(Encoding.Default.GetString(all, (int)off, 20).Trim()) >= time;
                        if (found)
                        {
                            ctlFile = ctl;
                            block = before;
                            offsetctl = off;
                            // Bytes of this file that come after the matched record; a 141-byte
                            // file matched at off 47 gives 141-47-47 = 47, which is one record.
                            length = all.Length - RecordSize - off;
                            return true;
                        }
                    }
                    // The file's whole length is added, including any leftover bytes.
                    before += all.Length;
                }
                // Reached when no record matches, which includes having no control files; it
                // replaces the message set by GetctlFiles.
                error = "没有找到对应的数据块!";
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return false;
        }
    }
}
