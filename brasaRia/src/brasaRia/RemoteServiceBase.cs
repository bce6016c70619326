/*
 * Serves remote clients of a backup system. As a MarshalByRefObject it is reached through a proxy,
 * so every public method runs on the host. The methods cover login and user records, per-user
 * tasks and client servers kept as XML under the startup folder's Data\\User tree, raw file-system
 * and host queries, searches over the 47-byte control records of a data store, and licence loading
 * and registration. All XML access goes through the one xmlop instance. Results come back as
 * strings: "[su:]" or "[er:]..." status text, with lists joined by "[1*sp*1]" between records and
 * "[2*sp*2]" between fields. Failures mostly land in the ref error argument instead of being
 * thrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.ServiceProcess;
using System.Management;
using System.Diagnostics;
using System.Collections;
using System.Net.Sockets;
using System.Net;
using zaltaToseparate;
using DataStore;
using System.Data;
using System.Data.SqlClient;
namespace brasaRia
{
    /// <summary>
    /// Remoting hands clients a proxy to this object rather than a copy. Any field state lives on
    /// the host and is shared by every call made through the same instance.
    /// </summary>
    public class RemoteServiceBase : MarshalByRefObject
    {
        /// <summary>
        /// Every XML read and write in this class goes through this helper. Methods pass it a file
        /// path, a path pattern with an argument array, and a ref error string that reports
        /// failures back to them.
        /// </summary>
        private XmlOpClass xmlop = new XmlOpClass();

        #region 用户登陆验证
        /// <summary>
        /// Checks a login in two steps: the id must appear among the entries of User.zaltaTo.Data,
        /// and the pwd para in that user's own settings file must equal Pwd, with both sides
        /// trimmed. Returns "[su:]" on a match, "[er:]密码错误!" for a wrong password and "[er:]" plus
        /// the message on an exception. A missing user returns the plain text "没有此用户!" and a failed
        /// list read returns the raw error, both without the "[er:]" prefix, so a caller testing
        /// only for "[er:]" will not see them as errors.
        /// </summary>
        public string UserCheck(string Userid, string Pwd)
        {
            string v = "";
            try
            {
                string r = "";
                string ufull = Application.StartupPath + "\\Data\\User\\User.zaltaTo.Data";
                // The per-user settings file sits beside the list and is named from the id; Userid
                // "admin" gives Data\\User\\admin.Para.zaltaTo.Data.
                string sfull = Application.StartupPath + "\\Data\\User\\" + Userid + ".Para.zaltaTo.Data";
                ArrayList users = xmlop.GetAllKeyInnerText(ufull, "/userlist", new string[] 
				{ 
				}, ref r);
                // A non-empty r means the list could not be read, and its text is returned as it
                // is before any lookup.
                if (r.Trim() != "")
                {
                    v = r;
                    return v;
                }
                bool findUser = false;
                for (int i = 0; i < users.Count; i++)
                {
                    XmlElement xc = (XmlElement)users[i];
                    // The stored text is trimmed but Userid is not, so an id sent with surrounding
                    // spaces finds no user.
                    if (xc.InnerText.Trim() == Userid)
                    {
                        findUser = true;
                        break;
                    }
                }
                if (!findUser)
                    return "没有此用户!";
                // The pwd para is located by its key attribute. r is passed again but not tested
                // afterwards, so the outcome rests only on comparing the returned text with Pwd.
                string innertext = xmlop.GetInnerText(sfull, "/user/para[@key=\"{0}\"]", new string[] { "pwd" }, ref r);
                if (innertext.Trim() == Pwd.Trim())
                {
                    v = "[su:]";
                }
                else
                    v = "[er:]密码错误!";
            }
            catch (Exception ee)
            {
                v = "[er:]" + ee.Message;
            }
            return v;
        }
        #endregion


        #region 备份任务参数操作
        /// <summary>
        /// Lists the *.zaltaTo.Task files under Data\\User\\&lt;UserId&gt;\\Task in the order
        /// FileSort gives for FileOrder.CreationTime. Each task becomes "name[2*sp*2]Img", where
        /// name is the file name without the extension and Img is the Img attribute of the file's
        /// /config element; Daily.zaltaTo.Task with Img="db" yields "Daily[2*sp*2]db". On an
        /// exception, error is set and the entries gathered before it are still returned, possibly
        /// none.
        /// </summary>
        public string[] GetTaskList(string UserId, ref string error)
        {
            string tasks = "";
            try
            {
                string path = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task";
                DirectoryInfo di = new DirectoryInfo(path);
                FileInfo[] taskFiles = di.GetFiles("*.zaltaTo.Task");
                Array.Sort(taskFiles, new FileSort(FileOrder.CreationTime));
                foreach (FileInfo taskFile in taskFiles)
                {
                    // error is handed to each attribute read but is not tested inside the loop.
                    string img = xmlop.GetattributeValue(taskFile.FullName, "/config", new string[] { }, "Img", ref error);
                    // Each record ends with "[1*sp*1]" so the final Split can cut them apart.
                    // RemoveEmptyEntries drops the empty piece after the last separator, and an
                    // empty string gives an empty array.
                    tasks += taskFile.Name.Replace(".zaltaTo.Task", "") + "[2*sp*2]" + img + "[1*sp*1]";
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return tasks.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Removes both files of a task: &lt;TaskName&gt;.zaltaTo.Task and its companion with
        /// ".Para" appended. Returns "[su:]" when both deletes return, or "[er:]" plus the message
        /// (also copied into error) when either throws. If the second delete throws, the first one
        /// is not undone.
        /// </summary>
        public string DelTaskData(string UserId, string TaskName, ref string error)
        {
            string v = "";
            try
            {
                string file = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task\\" + TaskName + ".zaltaTo.Task";
                File.Delete(file);
                File.Delete(file + ".Para");
                v = "[su:]";
            }
            catch (Exception ee)
            {
                v = "[er:]" + ee.Message;
                error = ee.Message;
            }
            return v;
        }
        #endregion


        #region 用户添加修改
        /// <summary>
        /// Returns the trimmed text of each element that Ergodic yields for serverlist/id in the
        /// user's Server\\Server.zaltaTo.Data; these are the entries AddClient adds and DelClient
        /// removes.
        /// </summary>
        public string[] GetClientList(string UserId, ref string error)
        {
            string t = "";	
            try
            {
                string f = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Server\\Server.zaltaTo.Data";
                // error is checked straight after the read, so a failed read returns an empty
                // array before any element is touched.
                ArrayList t0 = xmlop.Ergodic(f, "serverlist", "id", ref error);
                if (error.Trim() != "")
                    return new string[] { };
                for (int i = 0; i < t0.Count; i++)
                {
                    XmlElement v = (XmlElement)t0[i];
                    t += v.InnerText.Trim() + "[1*sp*1]";
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return t.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string[] GetClientParaList(string UserId, string ip, ref string error)
        {
            string t = "";
            string f = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Server\\" + ip.Trim().Replace(".", "") + ".Para.zaltaTo.Data";
            XmlDocument t0 = xmlop.LoadXml(f, ref error);
            XmlElement v = xmlop.FindElement(t0, "/server", new string[] { }, ref error);
            XmlNodeList vals = v.ChildNodes;
            for (int i = 0; i < vals.Count; i++)
            {
                var val = (XmlElement)vals[i];
                t += val.Name + "[2*sp*2]" + val.InnerText.Trim() + "[1*sp*1]";
            }
            return t.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Removes a client in the reverse order of AddClient: first its id element from
        /// Server.zaltaTo.Data, then, only when that succeeds, the per-IP parameter file. t starts
        /// as "[er:]", so a false result returns bare "[er:]" with the detail left in error, while
        /// an exception appends its message.
        /// </summary>
        public string DelClient(string UserId, string ip, ref string error)
        {
            string t = "[er:]";
            try
            {
                string path = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Server\\Server.zaltaTo.Data";
                string p = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Server\\" + ip.Replace(".", "").Trim() + ".Para.zaltaTo.Data";
                // ip is matched as given against the id elements, while the file name uses the
                // trimmed IP without dots.
                bool r = xmlop.DelElementInnerText(path, "/serverlist", new string[] { }, "id", ip, ref error);
                if (r == true)
                {
                    File.Delete(p);
                    t = "[su:]";
                }
            }
            catch (Exception ee)
            {
                t += ee.Message;
            }
            return t;
        }

        /// <summary>
        /// Registers a client by adding an id element to Server.zaltaTo.Data. It then copies the
        /// template config\\IP.Para.zaltaTo.Data over the per-IP file and adds id, hostname and
        /// approotpath nodes under its /server element. content needs at least three items:
        /// content[1] becomes hostname, content[2] becomes approotpath, and content[0] is not read.
        /// The three writes to the new file are not checked one by one; success only needs error to
        /// be empty after all of them.
        /// </summary>
        public string AddClient(string UserId, string ip, string[] content, ref string error)
        {
            string t = "[er:]";
            try
            {
                string path = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Server\\Server.zaltaTo.Data";
                string p = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Server\\" + ip.Trim().Replace(".", "") + ".Para.zaltaTo.Data";
                // If the id element cannot be added, nothing else is written and bare "[er:]" is
                // returned.
                bool r = xmlop.CreateNodeValue(path, "/serverlist", new string[] { }, "id", ip, new string[] { }, new string[] { }, ref error);
                if (r)
                {
                    // The template must be in place before the CreateNodeValue calls on p, because
                    // they add nodes to that file's /server element. Overwrite is on, so an older
                    // file for the same IP is replaced.
                    File.Copy(Application.StartupPath + "\\config\\IP.Para.zaltaTo.Data", p, true);
                    xmlop.CreateNodeValue(p, "/server", new string[] { }, "id", ip, new string[] { }, new string[] { }, ref error);
                    xmlop.CreateNodeValue(p, "/server", new string[] { }, "hostname", content[1].Trim(), new string[] { }, new string[] { }, ref error);
                    xmlop.CreateNodeValue(p, "/server", new string[] { }, "approotpath", content[2].Trim(), new string[] { }, new string[] { }, ref error);
                    if (error.Trim() == "")
                        t = "[su:]";
                }
            }
            catch (Exception ee)
            {
                t += ee.Message;
            }
            return t;
        }
        #endregion

        #region 用户管理操作
        /// <summary>
        /// Returns the ids of users whose numeric level para is strictly greater than the caller's.
        /// With the caller at level 1 and users at levels 1, 2 and 3, only the users at 2 and 3 are
        /// listed; the caller drops out because its level is equal. Any exception, such as level
        /// text that Convert.ToInt32 cannot parse, ends the scan silently and returns the ids found
        /// so far, without the catch writing to error.
        /// </summary>
        public string[] GetUserList(string UserId, ref string error)
        {
            string r0 = "";
            try
            {
                string sfull = Application.StartupPath + "\\Data\\User\\" + UserId + ".Para.zaltaTo.Data";
                string ufull = Application.StartupPath + "\\Data\\User\\User.zaltaTo.Data";
                // The caller's level is read by key from its own settings file. An empty level or
                // a reported error returns an empty array.
                string level = xmlop.GetInnerText(sfull, "/user/para[@key=\"{0}\"]", new string[] { "level" }, ref error);
                if (level.Trim() != "" && error.Trim() == "")
                {
                    ArrayList r = xmlop.GetAllKeyInnerText(ufull, "/userlist", new string[] { }, ref error);
                    for (int i = 0; i < r.Count; i++)
                    {
                        XmlElement xe = (XmlElement)r[i];
                        string fullp = Application.StartupPath + "\\Data\\User\\" + xe.InnerText.Trim() + ".Para.zaltaTo.Data";
                        // error is shared by every read in this loop and is not tested inside it.
                        string level1 = xmlop.GetInnerText(fullp, "/user/para[@key=\"{0}\"]", new string[] { "level" }, ref error);
                        if (Convert.ToInt32(level) < Convert.ToInt32(level1))
                        {
                            r0+=xe.InnerText.Trim()+"[1*sp*1]";
                        }
                    }
                }
            }
            catch
            { }
            return r0.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Adds UserId to User.zaltaTo.Data and gives it a settings file copied from
        /// config\\UserID.Para.zaltaTo.Data. Returns "[su:]", "此用户已经存在!" for a duplicate id, or a
        /// raw error or exception message without a prefix.
        /// </summary>
        public string CreateUser(string UserId, ref string error)
        {
            string t = "";
            try
            {
                string ufull = Application.StartupPath + "\\Data\\User\\User.zaltaTo.Data";
                string sfull = Application.StartupPath + "\\Data\\User\\" + UserId + ".Para.zaltaTo.Data";
                bool findUser = false;
                ArrayList userlist = xmlop.GetAllKeyInnerText(ufull, "/userlist", new string[] { }, ref error);
                if (error.Trim() != "")
                {
                    t = error;
                    return t;
                }
                for (int i = 0; i < userlist.Count; i++)
                {
                    XmlElement xe = (XmlElement)userlist[i];
                    if (xe.InnerText.Trim() == UserId)
                    {
                        findUser = true;
                        t = "此用户已经存在!";
                        break;
                    }
                }
                if (!findUser)
                {
                    // The id is appended to the list before its settings file exists. This
                    // File.Copy does not overwrite, so an existing <UserId>.Para.zaltaTo.Data
                    // makes the copy throw, leaving the id listed and the message returned.
                    xmlop.CreateNodeValue(ufull, "/userlist", new string[] { }, "id", UserId, new string[] { }, new string[] { }, ref error);
                    if (error.Trim() == "")
                    {
                        File.Copy(Application.StartupPath + "\\config\\UserID.Para.zaltaTo.Data", sfull);
                        t = "[su:]";
                    }
                    else
                        t = error;
                }
            }
            catch (Exception ee)
            {
                t = ee.Message;
            }
            return t;
        }

        /// <summary>
        /// Renames a user. First it confirms NewUserid is not listed. Then it removes the old entry
        /// from User.zaltaTo.Data, adds the new one, and copies the settings file to
        /// &lt;NewUserid&gt;.Para.zaltaTo.Data before deleting the old file. Returns "[su:]", a
        /// duplicate or not-found message, or a raw error text.
        /// </summary>
        public string EditUser(string Userid, string NewUserid, ref string error)
        {
            string t = "";
            try
            {
                string ufull = Application.StartupPath + "\\Data\\User\\User.zaltaTo.Data";
                string sfull = Application.StartupPath + "\\Data\\User\\" + Userid + ".Para.zaltaTo.Data";
                string dfull = Application.StartupPath + "\\Data\\User\\" + NewUserid + ".Para.zaltaTo.Data";
                bool findUser = false;
                ArrayList userlist = xmlop.GetAllKeyInnerText(ufull, "/userlist", new string[] { }, ref error);
                if (error.Trim() != "")
                {
                    t = error;
                    return t;
                }
                // The duplicate check runs before any change, so a clash leaves list and files
                // untouched. Renaming a user to its own id is refused here, because Userid is then
                // found as an existing NewUserid.
                for (int i = 0; i < userlist.Count; i++)
                {
                    XmlElement xe = (XmlElement)userlist[i];
                    if (xe.InnerText.Trim() == NewUserid)
                    {
                        t = "此用户已经存在!";
                        return t;
                    }
                }
                for (int i = 0; i < userlist.Count; i++)
                {
                    XmlElement xe = (XmlElement)userlist[i];
                    if (xe.InnerText.Trim() == Userid)
                    {
                        findUser = true;

                        // Once DelXE succeeds the old entry is gone. If the next CreateNodeValue
                        // fails, the early return leaves the user listed under neither id.
                        xmlop.DelXE(ufull, "/userlist", new string[] { }, Userid, ref error);
                        if (error.Trim() != "")
                            return error;

                        xmlop.CreateNodeValue(ufull, "/userlist", new string[] { }, "id", NewUserid, new string[] { }, new string[] { }, ref error);
                        if (error.Trim() != "")
                            return error;

                        // Copy with overwrite and then delete, not a move. If the copy throws, the
                        // list already holds the new id while the file still has the old name.
                        File.Copy(sfull, dfull,true);
                        File.Delete(sfull);

                        t = "[su:]";
                        break;
                    }
                }
                if (!findUser)
                    t = "没有此用户!";
            }
            catch (Exception ee)
            {
                t = ee.Message;
            }
            return t;
        }

        /// <summary>
        /// Removes UserId from User.zaltaTo.Data and deletes its settings file, but only after
        /// DelXE reports no error. Returns "[su:]", "用户不存在" when the id is not listed, or a raw
        /// error or exception message. The user's Data\\User\\&lt;UserId&gt; folder, which holds
        /// tasks and servers, is not touched.
        /// </summary>
        public string DelUser(string UserId, ref string error)
        {
            string t = "";
            try
            {
                string ufull = Application.StartupPath + "\\Data\\User\\User.zaltaTo.Data";
                string sfull = Application.StartupPath + "\\Data\\User\\" + UserId + ".Para.zaltaTo.Data";
                bool findUser = false;
                ArrayList userlist = xmlop.GetAllKeyInnerText(ufull, "/userlist", new string[] { }, ref error);
                if (error.Trim() != "")
                {
                    t = error;
                    return t;
                }
                for (int i = 0; i < userlist.Count; i++)
                {
                    XmlElement xe = (XmlElement)userlist[i];
                    if (xe.InnerText.Trim() == UserId)
                    {
                        findUser = true;

                        xmlop.DelXE(ufull, "/userlist", new string[] { }, UserId, ref error);
                        if (error.Trim() != "")
                            return error;
                        File.Delete(sfull);
                        t = "[su:]";
                        break;
                    }
                }
                if (!findUser)
                {
                    t = "用户不存在";
                }
            }
            catch (Exception ee)
            {
                t = ee.Message;
            }
            return t;
        }

        /// <summary>
        /// Changes one para element in the user's settings file according to OpFlag. "new" appends
        /// a para with keyvalue as its text and key, type and property attributes. "edit" rewrites
        /// the para whose key attribute equals key, and "del" removes it. Any other flag does
        /// nothing and, with error empty, still returns "[su:]". error is not cleared first, so
        /// text already in it on entry turns the result into "[er:]".
        /// </summary>
        public string UserParaOp(string UserId, string key, string keyvalue, string property, string type, string OpFlag, ref string error)
        {
            string t = "";
            try
            {
                string sfull = Application.StartupPath + "\\Data\\User\\" + UserId + ".Para.zaltaTo.Data";
                if (OpFlag == "new")
                {
                    xmlop.CreateNodeValue(sfull, "/user", new string[] { }, "para", keyvalue, new string[] { "key", "type", "property" }, new string[] { key, type, property }, ref error);
                }
                if (OpFlag == "edit")
                {
                    xmlop.ModifyXE(sfull, "/user/para[@key=\"{0}\"]", new string[] { key }, keyvalue, new string[] { "key", "type", "property" }, new string[] { key, type, property }, ref error);
                }
                if (OpFlag == "del")
                {
                    xmlop.DelElement(sfull, "/user/para[@key=\"{0}\"]", new string[] { key }, ref error);
                }
                if (error.Trim() == "")
                    t = "[su:]";
                else
                    t = "[er:]" + error;
            }
            catch (Exception ee)
            {
                // The catch writes to error, not to t, so an exception returns "" instead of an
                // "[er:]" string.
                error = "[er:]" + ee.Message + "  " + ee.StackTrace;
            }
            return t;
        }

        /// <summary>
        /// Returns each child of /user as "key[2*sp*2]property[2*sp*2]text", using its key and
        /// property attributes and its untrimmed inner text. The type attribute that UserParaOp
        /// writes is left out. A missing attribute gives an empty field, because GetAttribute
        /// returns an empty string for it.
        /// </summary>
        public string[] GetUserParaList(string UserId, ref string error)
        {
            string[] ls = new string[] { };
            try
            {
                string sfull = Application.StartupPath + "\\Data\\User\\" + UserId + ".Para.zaltaTo.Data";
                ArrayList r = xmlop.GetAllKeyInnerText(sfull, "/user", new string[] { }, ref error);
                if (error.Trim() != "")
                    return ls;
                string r0 = "";
                for (int i = 0; i < r.Count; i++)
                {
                    XmlElement re = (XmlElement)r[i];
                    r0 += re.GetAttribute("key") + "[2*sp*2]" + re.GetAttribute("property") + "[2*sp*2]" + re.InnerText + "[1*sp*1]";
                }
                ls = r0.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return ls;
        }
        #endregion

        #region 访问文件系统
        /// <summary>
        /// The file-system helpers below share one pattern: they return true only when the call
        /// completes, and otherwise put the exception message plus stack trace into error.
        /// File.Delete does not throw for a missing file in an existing folder, so that case still
        /// returns true.
        /// </summary>
        public bool DelFile(string FileFullName, ref string error)
        {
            bool r = false;
            try
            {
                File.Delete(FileFullName);
                r = true;
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return r;
        }
        /// <summary>
        /// Deletes Path recursively with all its files and subfolders; a missing directory throws
        /// and returns false.
        /// </summary>
        public bool DelDir(string Path, ref string error)
        {
            bool r = false;
            try
            {
                Directory.Delete(Path, true);
                r = true;
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return r;
        }
        /// <summary>
        /// Directory.Move both renames and relocates, and fails when NewPath already exists.
        /// </summary>
        public bool RenameDir(String OldPath, String NewPath, ref string error)
        {
            bool r = false;
            try
            {
                Directory.Move(OldPath, NewPath);
                r = true;
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return r;
        }
        /// <summary>
        /// File.Move does not overwrite, so an existing NewFileFullName makes the call fail.
        /// </summary>
        public bool RenameFile(string OldFileFullName, string NewFileFullName, ref string error)
        {
            bool r = false;
            try
            {
                File.Move(OldFileFullName, NewFileFullName);
                r = true;
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return r;
        }
        /// <summary>
        /// Appends one line, creating the file when needed, and closes the writer on every call.
        /// The registration code relies on this to build a file line by line, and each line is on
        /// disk once the call returns.
        /// </summary>
        public bool WriteLineToFile(string FileFullName, string LineStr, ref string error)
        {
            bool r = false;
            try
            {
                StreamWriter w = File.AppendText(FileFullName);
                w.WriteLine(LineStr);
                w.Flush();
                w.Close();
                r = true;
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return r;
        }
        public bool CopyFile(string SourceFileName, string DesFileName, bool overwrite, ref string error)
        {
            bool r = false;
            try
            {
                File.Copy(SourceFileName, DesFileName, overwrite);
                r = true;
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return r;
        }
        /// <summary>
        /// Writes buff into the file starting at byte offset, creating the folder and the file when
        /// needed, so a file can arrive in pieces. For example, 65536-byte chunks are written at
        /// offsets 0, 65536 and 131072. FileMode.OpenOrCreate keeps existing content: bytes outside
        /// the written range stay as they were and the file is never shortened. The folder check
        /// sits outside the try, so a failure there reaches the caller as an exception instead of
        /// in error.
        /// </summary>
        public bool WriteFile(string fullfilename, byte[] buff, long offset, ref string error)
        {
            bool r = false;
            string path = System.IO.Path.GetDirectoryName(fullfilename);
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            using (System.IO.FileStream fsWrite = new System.IO.FileStream(fullfilename, FileMode.OpenOrCreate, FileAccess.Write))
            {
                try
                {
                    // A freshly opened stream is at position 0, so seeking from Current is the
                    // same as seeking from the start. An offset past the end makes the file grow
                    // when the bytes are written.
                    fsWrite.Seek(offset, SeekOrigin.Current);
                    BufferedStream bufferWriter = new BufferedStream(fsWrite);
                    bufferWriter.Write(buff, 0, ((byte[])buff).Length);
                    fsWrite.Flush();
                    // Closing the BufferedStream flushes its pending bytes into fsWrite. The
                    // fsWrite.Flush before it runs while the data may still sit in that buffer.
                    bufferWriter.Close();
                    fsWrite.Close();
                    r = true;
                }
                catch (Exception ee)
                {
                    error = ee.Message + "  " + ee.StackTrace;
                }
            }
            return r;
        }
        /// <summary>
        /// Returns the host's startup folder, which every path in this class is built from; error
        /// is never set.
        /// </summary>
        public string GetAppPath(ref string error)
        {
            return Application.StartupPath;
        }
        /// <summary>
        /// Returns the whole file as bytes, or an empty array with error set when the read fails.
        /// </summary>
        public byte[] ReadFile(string fullfilename, ref string error)
        {
            byte[] v = new byte[] { };
            try
            {
                v = System.IO.File.ReadAllBytes(fullfilename);
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return v;
        }
        /// <summary>
        /// Reads the file as text using File.ReadAllText's encoding detection; returns "" with
        /// error set on failure.
        /// </summary>
        public string ReadFileTxt(string fullfilename, ref string error)
        {
            string v = "";
            try
            {
                v = File.ReadAllText(fullfilename);
            }
            catch (Exception ee)
            {
                error = ee.Message + "  " + ee.StackTrace;
            }
            return v;

        }
        /// <summary>
        /// Lists logical drives such as "C:\\", each followed by zaltaToseparate.system_sp1. It
        /// leaves out a drive whose name contains "A", which among drive names only A: does, and
        /// any drive whose DriveType text contains "cdrom". GetLogicalDrives is called outside the
        /// try, so its exception is not caught.
        /// </summary>
        public string GetDriverList(ref string error)
        {
            string[] items = System.IO.Directory.GetLogicalDrives();
            string f = "";
            try
            {
                for (int i = 0; i < items.Length; i++)
                {
                    DriveInfo DI = new DriveInfo(items[i].ToString().Trim());
                    if (!(items[i].ToString().Trim().ToUpper().IndexOf("A") >= 0 || DI.DriveType.ToString().ToLower().Trim().IndexOf("cdrom") >= 0))
                    {
                        f += items[i].ToString().Trim() + zaltaToseparate.zaltaToseparate.system_sp1;
                    }
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return f;
        }
        /// <summary>
        /// Lists the immediate subfolders of Path, each followed by zaltaToseparate.system_sp1. A
        /// folder that has subfolders of its own gets "[exists_dir_o]" appended. Each call
        /// overwrites the dirlog file in the startup folder with the subfolder count. A subfolder
        /// whose contents cannot be listed is skipped silently by the inner catch; only a failure
        /// on Path itself sets error.
        /// </summary>
        public string GetDirList(string Path, ref string error)
        {
            string f = "";
            string p = Path;
            try
            {
                string[] items=System.IO.Directory.GetDirectories(p);
                File.WriteAllText( Application.StartupPath + "\\dirlog", items.Length.ToString());
                for (int i = 0; i < items.Length; i++)
                {
                    try
                    {
                        string d=items[i].ToString().Trim();
                        // Only subfolders count here, so a folder that holds nothing but files
                        // gets no marker.
                        if (System.IO.Directory.GetDirectories(d).Length>0)
                        {
                            d += "[exists_dir_o]";
                        }
                        f += d + zaltaToseparate.zaltaToseparate.system_sp1;
                    }
                    catch { }
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return f;
        }
        /// <summary>
        /// Lists the full paths of files directly inside Path, without recursing, each followed by
        /// zaltaToseparate.system_sp1.
        /// </summary>
        public string GetFileList(string Path, ref string error)
        {
            string f = "";
            try
            {
                string[] items = System.IO.Directory.GetFiles(Path);
                for (int i = 0; i < items.Length; i++)
                {
                    f += items[i].ToString().Trim() + zaltaToseparate.zaltaToseparate.system_sp1;
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return f;
        }
        /// <summary>
        /// Lists the names of the services installed on the host, each followed by
        /// zaltaToseparate.system_sp1.
        /// </summary>
        public string GetServiceList(ref string error)
        {
            string f = "";
            try
            {
                System.ServiceProcess.ServiceController[] sts = System.ServiceProcess.ServiceController.GetServices();
                for (int i = 0; i < sts.Length; i++)
                {
                    System.ServiceProcess.ServiceController ser = sts[i];
                    f += ser.ServiceName + zaltaToseparate.zaltaToseparate.system_sp1;

                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return f;
        }
        /// <summary>
        /// Lists the names of running processes; a name repeats once for each running instance.
        /// </summary>
        public string GetProcessNames(ref string error)
        {
            string f = "";
            try
            {
                System.Diagnostics.Process[] ss = System.Diagnostics.Process.GetProcesses();
                for (int i = 0; i < ss.Length; i++)
                {
                    f += ss[i].ProcessName.Trim() + zaltaToseparate.zaltaToseparate.system_sp1;
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return f;
        }
        /// <summary>
        /// Makes sure Path exists, creating any missing parents; a folder that already exists also
        /// returns true.
        /// </summary>
        public bool CreateDir(string Path, ref string error)
        {
            bool v = false;
            try
            {
                if (!System.IO.Directory.Exists(Path))
                    System.IO.Directory.CreateDirectory(Path);
                v = true;
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return v;
        }
        /// <summary>
        /// Returns the full paths of subfolders of Path whose names end in _index, or an empty list
        /// when Path does not exist.
        /// </summary>
        public ArrayList GetDataBkSetIndexNames(string Path, ref string error)
        {
            ArrayList ls = new ArrayList();
            try
            {
                if (Directory.Exists(Path))
                {
                    string[] r2 = Directory.GetDirectories(Path, "*_index");
                    for (int i = 0; i < r2.Length; i++)
                    {
                        ls.Add(r2[i].Trim());
                    }
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return ls;
        }
        /// <summary>
        /// Joins the host name, the OS version string, the fixed value 5000 and the application
        /// base directory with "[1*sp*1]", giving four fields in that order.
        /// </summary>
        public string GetHostSystemRes(ref string error)
        {
            string r = "";
            try
            {
                r = System.Net.Dns.GetHostName().Trim() + "[1*sp*1]" + Environment.OSVersion.VersionString + "[1*sp*1]5000[1*sp*1]"+System.AppDomain.CurrentDomain.BaseDirectory.Trim();
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return r;
        }
        #endregion

        #region 数据块查询
        /// <summary>
        /// Searches the data store described by the INI file DbnameIndex, whose [info] section
        /// gives filesize, numcount and dbname. DataStore locates a starting point from a date
        /// (flag "timepoint") or from a record number (flag "step") and returns the control file, a
        /// base block, a byte offset and a length. The control file is then read as 47-byte
        /// records. When redo01.log and control01.ctl both exist in the index folder, each record
        /// is parsed, and only records whose log text mentions redo01, redo02 or redo03 followed by
        /// .loglength are reported. Otherwise every record in range is reported by its first 20
        /// bytes. Entries read "text[1]recordnumber[111]"; any other flag, or a missing index file,
        /// returns "".
        /// </summary>
        public string FindstctlDataBlock(string flag, string DbnameIndex, string info, ref string error)
        {
            string v = "";
            try
            {
                if (File.Exists(DbnameIndex))
                {
                    IniFile inif = new IniFile(DbnameIndex);
                    string filesize = inif.IniReadValue("info", "filesize");
                    string numcount = inif.IniReadValue("info", "numcount");
                    string dbname = inif.IniReadValue("info", "dbname");
                    string path = System.IO.Path.GetDirectoryName(DbnameIndex);
                    // numcount and filesize must be integer text. Otherwise Convert throws and the
                    // search ends with only error set.
                    DataStore.DataStore DataStorectl = new DataStore.DataStore(
                        Convert.ToInt32(numcount.Trim()),
                        System.IO.Path.GetDirectoryName(DbnameIndex),
                        dbname,
                        Convert.ToInt32(filesize),
                        false, "mssql", new string[] { }, ref error);

                    string offsetctlFileName = "";
                    long offsetctl = 0;
                    long Lengh = 0;
                    long block = 0;
                    bool yesOrno = false;
                    string stlog = "";
                    string re = "";
                    int reCount = 0;
                    int reCount1 = 0;
                    // info must parse as a date here, and as an Int64 in the step branch; a parse
                    // failure goes to the catch with an empty result.
                    if (flag.Trim() == "timepoint")
                    {
                        yesOrno = DataStorectl.FindDataBlockFromDateTime(
                            Convert.ToDateTime(info.Trim()),
                            ref offsetctlFileName,
                            ref block,
                            ref offsetctl,
                            ref Lengh, ref error);

                        // When nothing is located, offsetctlFileName stays empty, File.Exists is
                        // false and nothing is read; yesOrno itself is not tested.
                        if (File.Exists(offsetctlFileName))
                        {
                            // The log holding each entry's text is named after the control file,
                            // so ...\\stctl3.ctl becomes ...\\stlog3.log. Replace works on the
                            // whole path, so a folder name containing stctl changes as well.
                            stlog = offsetctlFileName.Replace("stctl", "stlog").Replace(".ctl", ".log");
                            FileStream fsCopy = new FileStream(offsetctlFileName, FileMode.Open, System.IO.FileAccess.Read);
                            BinaryReader br = new BinaryReader(fsCopy);
                            // Lengh/47 is the number of further records, and <= also includes
                            // record i = 0, so Lengh 470 reads 11 records. The bound is evaluated
                            // on every pass, which is why reassigning Lengh inside the loop
                            // changes how far it runs.
                            for (int i = 0; i <= Lengh / 47; i++)
                            {
                                // Record i starts at offsetctl + i*47; offsetctl 940 and i 3 give
                                // byte 1081.
                                br.BaseStream.Seek(offsetctl + i * 47, System.IO.SeekOrigin.Begin);
                                #region 压缩字符查询
                                if (File.Exists(System.IO.Path.Combine(path, "redo01.log")) &&
                                    File.Exists(System.IO.Path.Combine(path, "control01.ctl")))
                                {
                                    #region 超过50次退出
                                    // The scan stops after more than 50 matches. The check runs
                                    // before each read, so the loop ends on the pass after the
                                    // 51st match.
                                    if (reCount > 50)
                                    {
                                        break;
                                    }
                                    #endregion
                                    // This branch widens the range to the end of the control file.
                                    // With a 9400-byte file and offsetctl 940, Lengh becomes 8413
                                    // and 8413/47 = 179. i then runs to 179, and the last seek is
                                    // 940 + 179*47 = 9353, the start of the final record.
                                    Lengh = fsCopy.Length - 47 - offsetctl;
                                    #region 查询内容
                                    // Only 45 of the 47 bytes are read. getdatastoreinfo splits
                                    // them into 20 characters of time, 15 of log offset, and the
                                    // rest as length.
                                    byte[] ctlcontent = br.ReadBytes(45);
                                    string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                    string gettime = "";
                                    long offset = 0;
                                    int lengh = 0;
                                    getdatastoreinfo(ctlcontentstr, ref gettime, ref offset, ref lengh);
                                    int lengh1 = lengh;
                                    // At most 400 bytes of each log entry are read, so a marker
                                    // lying further in is not seen.
                                    if (lengh1 > 400)
                                        lengh1 = 400;
                                    string logtext = ReadDataStoreFile(stlog, offset, lengh1);
                                    #endregion
                                    // IndexOf > 0 means a marker at the very first character is
                                    // not counted. A match only stores re, and later matches
                                    // overwrite it. re is added to v when a non-matching record
                                    // follows, so each run of matching records contributes just
                                    // its last record.
                                    if (logtext.ToLower().IndexOf("redo01.loglength") > 0 ||
                                        logtext.ToLower().IndexOf("redo02.loglength") > 0 ||
                                        logtext.ToLower().IndexOf("redo03.loglength") > 0)
                                    {
                                        // The record number is block/47 + offsetctl/47 + i; block
                                        // 4700, offsetctl 940 and i 3 give 100 + 20 + 3 = 123.
                                        re = gettime + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                        reCount++;
                                    }
                                    else
                                    {
                                        if (re.Trim() != "")
                                        {
                                            v += re;
                                            re = "";
                                        }

                                    }
                                }
                                else
                                {
                                    // Without the two marker files, each record contributes its
                                    // raw first 20 bytes, the time text, and the 50-match limit
                                    // does not apply.
                                    byte[] ctlcontent = br.ReadBytes(20);
                                    string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                    v += ctlcontentstr + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                }
                                #endregion
                            }
                            // A run still open when the loop ends, either by the limit or by the
                            // range, is added here so its last match is kept.
                            if (re.Trim() != "")
                            {
                                v += re;
                                re = "";
                            }
                            br.Close();
                            fsCopy.Close();
                        }
                    }
                    else
                        if (flag.Trim() == "step")
                        {
                            // Same walk as the timepoint branch; the only difference is that
                            // DataStore locates the start from the record number in info.
                            yesOrno = DataStorectl.FindDataBlockFromStep(
                            Convert.ToInt64(info.Trim()),
                            ref offsetctlFileName,
                            ref block,
                            ref offsetctl,
                            ref Lengh, ref error);
                            if (File.Exists(offsetctlFileName))
                            {
                                stlog = offsetctlFileName.Replace("stctl", "stlog").Replace(".ctl", ".log");
                                FileStream fsCopy = new FileStream(offsetctlFileName, FileMode.Open, System.IO.FileAccess.Read);
                                BinaryReader br = new BinaryReader(fsCopy);
                                for (int i = 0; i <= Lengh / 47; i++)
                                {
                                    br.BaseStream.Seek(offsetctl + i * 47, System.IO.SeekOrigin.Begin);
                                    #region 压缩字符查询
                                    if (File.Exists(System.IO.Path.Combine(path, "redo01.log")) &&
                                        File.Exists(System.IO.Path.Combine(path, "control01.ctl")))
                                    {
                                        #region 超过50次退出
                                        if (reCount > 50)
                                        {
                                            break;
                                        }
                                        #endregion
                                        // The range is widened here exactly as in the timepoint
                                        // branch, so a step search also scans to the end of the
                                        // control file.
                                        Lengh = fsCopy.Length - 47 - offsetctl;
                                        #region 查询内容
                                        byte[] ctlcontent = br.ReadBytes(45);
                                        string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                        string gettime = "";
                                        long offset = 0;
                                        int lengh = 0;
                                        getdatastoreinfo(ctlcontentstr, ref gettime, ref offset, ref lengh);
                                        int lengh1 = lengh;
                                        if (lengh1 > 400)
                                            lengh1 = 400;
                                        string logtext = ReadDataStoreFile(stlog, offset, lengh1);
                                        #endregion
                                        if (logtext.ToLower().IndexOf("redo01.loglength") > 0 ||
                                            logtext.ToLower().IndexOf("redo02.loglength") > 0 ||
                                            logtext.ToLower().IndexOf("redo03.loglength") > 0)
                                        {
                                            re = gettime + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                            reCount++;
                                        }
                                        else
                                        {
                                            if (re.Trim() != "")
                                            {
                                                v += re;
                                                re = "";
                                            }

                                        }
                                    }
                                    else
                                    {
                                        byte[] ctlcontent = br.ReadBytes(20);
                                        string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                        v += ctlcontentstr + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                    }
                                    #endregion

                                }
                                // The open run is added here as well, before the reader is closed.
                                if (re.Trim() != "")
                                {
                                    v += re;
                                    re = "";
                                }

                                br.Close();
                                fsCopy.Close();
                            }
                        }
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return v.Trim();
        }

        /// <summary>
        /// Summarizes the data store behind DbnameIndex as "count[1]first[2]last". count is the
        /// summed length of all control files from GetctlFiles divided by 47. first is the first 20
        /// bytes of the first control file, and last is the last-write time of the final one.
        /// Control files of 4700 and 2350 bytes give 7050/47 = 150 records. With an empty file
        /// list, ls[0] throws and the catch leaves v empty with the message in error.
        /// </summary>
        public string FindstctlStepOrTimePoint(string DbnameIndex, ref string error)
        {
            string v = "";
            try
            {
                long fileslen = 0;
                string r1 = "";
                if (File.Exists(DbnameIndex))
                {
                    IniFile inif = new IniFile(DbnameIndex);
                    string filesize = inif.IniReadValue("info", "filesize");
                    string numcount = inif.IniReadValue("info", "numcount");
                    string dbname = inif.IniReadValue("info", "dbname");
                    DataStore.DataStore DataStorectl = new DataStore.DataStore(
                        Convert.ToInt32(numcount.Trim()),
                        System.IO.Path.GetDirectoryName(DbnameIndex),
                        dbname,
                        Convert.ToInt32(filesize),
                        false, "mssql", new string[] { }, ref error);
                    ArrayList ls = DataStorectl.GetctlFiles(ref error);
                    for (int i = 0; i < ls.Count; i++)
                    {
                        string ctlPath = ls[i].ToString().Trim();
                        FileInfo ctlFile = new FileInfo(ctlPath);
                        // The later integer division drops any partial trailing record, so 7060
                        // bytes still count as 150.
                        fileslen += ctlFile.Length;
                    }
                    if (ls.Count >= 0)
                    {
                        FileStream fsCopy = new FileStream(ls[0].ToString(), FileMode.Open, System.IO.FileAccess.Read);
                        BinaryReader br = new BinaryReader(fsCopy);
                        byte[] fh = br.ReadBytes(20);
                        // These 20 bytes are the time field of the first record, the same field
                        // getdatastoreinfo returns as gettime.
                        string firstTime = Encoding.Default.GetString(fh);
                        FileInfo lastCtl = new FileInfo(ls[ls.Count - 1].ToString());
                        r1 = firstTime.Trim() + "[2]" + lastCtl.LastWriteTime.ToString();
                        br.Close();
                        fsCopy.Close();
                        v = (fileslen / 47).ToString() + "[1]" + r1;
                    }
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return v;
        }
        /// <summary>
        /// 从内容中获取ctl文件的偏移量，读取字符串长度
        /// </summary>
        private void getdatastoreinfo(string content, ref string gettime, ref long offset, ref int lengh)
        {
            // Needs at least 35 characters: positions 0-19 are the time, 20-34 the log offset, and
            // the rest the length, each trimmed. For a 45-byte record decoded one character per
            // byte, the length field is the last 10 characters. Non-numeric offset or length text
            // makes Convert throw, and the calling search's catch turns that into an error result.
            gettime = content.Substring(0, 20).Trim();
            string a = content.Substring(20, 15).Trim();
            string b = content.Substring(35).Trim();
            offset = Convert.ToInt64(a);
            lengh = Convert.ToInt32(b);
        }
        /// <summary>
        /// 读取文件内容
        /// </summary>
        private string ReadDataStoreFile(string FileName, long offset, int lengh)
        {
            // Returns up to lengh bytes from offset in FileName, decoded with the system default
            // encoding and trimmed. Any failure, including a missing log file, yields "", which
            // the searches treat as a non-match. One Read may return fewer bytes than asked near
            // the end of the file, and the unfilled rest of buf stays zero.
            string contentret = "";
            FileStream fsCopy = null;
            try
            {
                fsCopy = new FileStream(FileName, FileMode.Open, System.IO.FileAccess.Read);
                fsCopy.Seek(offset, System.IO.SeekOrigin.Begin);
                byte[] buf = new byte[lengh];
                fsCopy.Read(buf, 0, lengh);
                string logtext = Encoding.Default.GetString(buf);
                fsCopy.Close();
                contentret = logtext.Trim();
            }
            catch (Exception ee)
            {
                try
                {
                    if (fsCopy != null)
                        fsCopy.Close();
                }
                catch
                { }
                contentret = "";
            }
            return contentret;
        }

        /// <summary>
        /// Runs the same scan as FindstctlDataBlock, over the same index, DataStore lookup and
        /// 47-byte records. The match test is whether the log text contains DirOrFile instead of a
        /// redo marker. Detailed parsing applies whenever DirOrFile is not blank, rather than
        /// depending on marker files. A blank DirOrFile lists every record in range by its 20-byte
        /// time text.
        /// </summary>
        public string FindFileOrDirFromDataBlock(string flag, string DbnameIndex, string info, string DirOrFile, ref string error)
        {
            string v = "";
            try
            {
                if (File.Exists(DbnameIndex))
                {
                    IniFile inif = new IniFile(DbnameIndex);
                    string filesize = inif.IniReadValue("info", "filesize");
                    string numcount = inif.IniReadValue("info", "numcount");
                    string dbname = inif.IniReadValue("info", "dbname");
                    string path = System.IO.Path.GetDirectoryName(DbnameIndex);
                    DataStore.DataStore DataStorectl = new DataStore.DataStore(
                        Convert.ToInt32(numcount.Trim()),
                        System.IO.Path.GetDirectoryName(DbnameIndex),
                        dbname,
                        Convert.ToInt32(filesize),
                        false, "mssql", new string[] { }, ref error);

                    string offsetctlFileName = "";
                    long offsetctl = 0;
                    long Lengh = 0;
                    long block = 0;
                    bool yesOrno = false;
                    string stlog="";
                    string re = "";
                    int reCount = 0;
                    int reCount1 = 0;
                    if (flag.Trim() == "timepoint")
                    {
                        yesOrno = DataStorectl.FindDataBlockFromDateTime(
                            Convert.ToDateTime(info.Trim()),
                            ref offsetctlFileName,
                            ref block,
                            ref offsetctl,
                            ref Lengh, ref error);
                        if (File.Exists(offsetctlFileName))
                        {
                            stlog = offsetctlFileName.Replace("stctl", "stlog").Replace(".ctl", ".log");
                            FileStream fsCopy = new FileStream(offsetctlFileName, FileMode.Open, System.IO.FileAccess.Read);
                            BinaryReader br = new BinaryReader(fsCopy);
                            for (int i = 0; i <= Lengh / 47; i++)
                            {
                                br.BaseStream.Seek(offsetctl + i * 47, System.IO.SeekOrigin.Begin);
                                #region 查询文件、文件夹
                                // A non-blank DirOrFile brings in the 50-match limit and the
                                // widening of the range to the end of the control file.
                                if (DirOrFile.Trim() != "")
                                {
                                    #region 超过50次退出
                                    if (reCount > 50)
                                    {
                                        break;
                                    }
                                    #endregion
                                    Lengh = fsCopy.Length - 47 - offsetctl;
                                    #region 查询内容
                                    byte[] ctlcontent = br.ReadBytes(45);
                                    string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                    string gettime = "";
                                    long offset = 0;
                                    int lengh = 0;
                                    getdatastoreinfo(ctlcontentstr, ref gettime, ref offset, ref lengh);
                                    int lengh1 = lengh;
                                    if (lengh1 > 400)
                                        lengh1 = 400;
                                    string logtext = ReadDataStoreFile(stlog, offset, lengh1);
                                    #endregion
                                    // The log text is lower-cased but DirOrFile is not, so only a
                                    // DirOrFile already in lower case can match. As in the other
                                    // search, a hit at position 0 is ignored.
                                    if (logtext.ToLower().IndexOf(DirOrFile) > 0)
                                    {
                                        re = gettime + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                        reCount++;
                                    }
                                    else
                                    {
                                        if (re.Trim() != "")
                                        {
                                            v += re;
                                            re = "";
                                        }

                                    }
                                }
                                else
                                {
                                    byte[] ctlcontent = br.ReadBytes(20);
                                    string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                    // With a blank DirOrFile, every record in range is listed and
                                    // there is no 50-match limit.
                                    v += ctlcontentstr + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                }
                                #endregion
                            }
                            if (re.Trim() != "")
                            {
                                v += re;
                                re = "";
                            }
                            br.Close();
                            fsCopy.Close();
                        }
                    }
                    else
                        if (flag.Trim() == "step")
                        {
                            yesOrno = DataStorectl.FindDataBlockFromStep(
                            Convert.ToInt64(info.Trim()),
                            ref offsetctlFileName,
                            ref block,
                            ref offsetctl,
                            ref Lengh, ref error);
                            if (File.Exists(offsetctlFileName))
                            {
                                stlog = offsetctlFileName.Replace("stctl", "stlog").Replace(".ctl", ".log");
                                FileStream fsCopy = new FileStream(offsetctlFileName, FileMode.Open, System.IO.FileAccess.Read);
                                BinaryReader br = new BinaryReader(fsCopy);
                                for (int i = 0; i <= Lengh / 47; i++)
                                {
                                    br.BaseStream.Seek(offsetctl + i * 47, System.IO.SeekOrigin.Begin);
                                    #region 查询文件、文件夹
                                    if (DirOrFile.Trim() != "")
                                    {
                                        #region 超过50次退出
                                        if (reCount > 50)
                                        {
                                            break;
                                        }
                                        #endregion
                                        Lengh = fsCopy.Length - 47 - offsetctl;
                                        #region 查询内容
                                        byte[] ctlcontent = br.ReadBytes(45);
                                        string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                        string gettime = "";
                                        long offset = 0;
                                        int lengh = 0;
                                        getdatastoreinfo(ctlcontentstr, ref gettime, ref offset, ref lengh);
                                        int lengh1 = lengh;
                                        if (lengh1 > 400)
                                            lengh1 = 400;
                                        string logtext = ReadDataStoreFile(stlog, offset, lengh1);
                                        #endregion
                                        // The step branch applies the same case rule: DirOrFile is
                                        // compared as given against lower-cased text.
                                        if (logtext.ToLower().IndexOf(DirOrFile) > 0)
                                        {
                                            re = gettime + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                            reCount++;
                                        }
                                        else
                                        {
                                            if (re.Trim() != "")
                                            {
                                                v += re;
                                                re = "";
                                            }

                                        }
                                    }
                                    else
                                    {
                                        byte[] ctlcontent = br.ReadBytes(20);
                                        string ctlcontentstr = Encoding.Default.GetString(ctlcontent);
                                        v += ctlcontentstr + "[1]" + Convert.ToString(block / 47 + offsetctl / 47 + i) + "[111]";
                                    }
                                    #endregion

                                }
                                if (re.Trim() != "")
                                {
                                    v += re;
                                    re = "";
                                }

                                br.Close();
                                fsCopy.Close();
                            }
                        }
                }
            }
            catch (Exception ee)
            {
                error = ee.Message;
            }
            return v.Trim();
        }
        #endregion

        #region 注册部分
        /// <summary>
        /// Loads and checks the licence through _RegFileLoad. For any UseDay other than "正式版", it
        /// then runs SWCheck.Check against yzsw.dll with UseDay as a number. If Check returns text,
        /// that text goes into error while the method still returns true, so callers must test
        /// error as well; otherwise UseDay receives retCode. For "正式版", UseDay is set to that text
        /// unchanged.
        /// </summary>
        public bool RegFileLoad(ref string UseDay, ref string error)
        {
            bool f = false;
            #region 从注册文件获取授权信息
            f = _RegFileLoad(ref error);
            #endregion
            #region 加密狗信息检查
            if (f) 
            {
                if (License.UseDay.Trim() != "正式版")
                {
                   SWCheck r=new SWCheck();
                   int retCode = 0;

                   // License.UseDay must be integer text here; a non-numeric value throws from
                   // Convert.ToInt32 outside any try.
                   string aaaaa = r.Check(Application.StartupPath + "\\yzsw.dll"
                   , Convert.ToInt32(License.UseDay.Trim()), out retCode);
                   #region 加密狗验证失败
                   if (aaaaa.Trim() != "")
                   {
                       error = aaaaa;
                   }
                   #endregion
                   else
                   {
                       UseDay = retCode.ToString();
                   }
                }
                else
                    UseDay = License.UseDay.Trim();
            }
            #endregion

            return f;
        }

        /// <summary>
        /// Reads rx.license from the startup folder into License. It accepts the licence only if
        /// the first 16 characters of SWCheck.GetMd5 over Reg.resutl_code(Reg.jm_code()) equal
        /// License.HardwareCode. For a UseDay other than "正式版", the first field of UserInfo, split
        /// by License.sp1, is parsed as the registration date, and the licence is refused once more
        /// days than UseDay have passed since then. On success the sPackage list is rebuilt from
        /// License.ModList. Each failure returns false with a message in error, and several also
        /// write detail to error.log.
        /// </summary>
        private bool _RegFileLoad(ref string error)
        {
            string f = Application.StartupPath + "\\rx.license";
            #region 文件不存在直接退出
            if (!File.Exists(f))
            {
                error = "没有授权文件!";
                return false;
            }
            #endregion

            // Parse failures come back through error. It must be empty on entry, since any earlier
            // text would be read as a parse failure.
            License.LicenseFileRead(System.IO.File.ReadAllText(f), ref error);
            #region 授权文件解析失败
            if (error.Trim() != "")
            {
                // WriteAllText replaces whatever error.log held before, so the file only ever
                // shows the latest failure.
                System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", error.Trim());
                return false;
            }
            #endregion

            #region 授权码检查
            // On a mismatch, error.log receives the code computed on this host, not the one stored
            // in the licence.
            if (SWCheck.GetMd5(Reg.resutl_code(Reg.jm_code())).Substring(0, 16).Trim() != License.HardwareCode.Trim())
            {
                System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", SWCheck.GetMd5(Reg.resutl_code(Reg.jm_code())).Substring(0, 16).Trim());
                error = "授权码错误!";
                return false;
            }
            #endregion
                #region 测试版检查
                if (License.UseDay.Trim() != "正式版")
                {
                    #region 注册时间检查
                    System.DateTime t_s = DateTime.Now;
                    // The registration date must be the first field of UserInfo, written as text
                    // that Convert.ToDateTime accepts in the host's culture.
                    string[] s = License.UserInfo.Split(new string[] { License.sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        t_s = Convert.ToDateTime(s[0].Trim());
                    }
                    catch
                    {
                        System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", "注册时间错误" + s[0].Trim());
                        error = "注册时间错误" + s[0].Trim() + "!";
                        return false;
                    }
                    #endregion
                    #region 首次使用时间检查
                    System.DateTime bbbbb = System.DateTime.Now;
                    SWCheck a = new SWCheck();

                    // GetFirstLoginTime fills bbbbb, but only its returned error text affects the
                    // outcome; expiry below is measured from the registration date t_s.
                    error = a.GetFirstLoginTime(Application.StartupPath + "\\yzsw.dll", ref bbbbb);
                    if (error.Trim() != "")
                    {
                        System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", "获取时间错误" + error.Trim());
                        error = "获取时间错误" + error.Trim() + "!";
                        return false;
                    }
                    // With UseDay "30", a registration date 30.5 days ago gives d = 30.5 > 30 and
                    // the licence is refused; at 29.9 days it passes.
                    TimeSpan tm = System.DateTime.Now.Subtract(t_s);
                    double d = tm.TotalDays;
                    if (d > Convert.ToInt32(License.UseDay))
                    {
                        error = "授权文件过期!";
                        return false;
                    }
                    #endregion
                }
                #endregion
            #region 更新包列表
            try
            {
                // The package list is rebuilt from scratch on every successful load. The old file
                // is deleted and the XML is written one line at a time, with one sp element per
                // ModList entry, all carrying the same Img value. Errors from DelFile and
                // WriteLineToFile only go into error, and true is still returned.
                string path=System.IO.Path.Combine(Application.StartupPath,"Data\\User\\Admin\\sPackage\\sPackage");
                DelFile(path,ref error);
                WriteLineToFile(path, "<config>", ref error);
                for (int i = 0; i < License.ModList.Length; i++)
                {
                    WriteLineToFile(path, " <sp Name=\""+License.ModList[i].Trim()+"\" Img=\"容灾备份\">aaa</sp>", ref error);
                }
                WriteLineToFile(path, "</config>", ref error);
                return true;
            }
            catch (Exception ee)
            {
                error = "注册失败!" + ee.Message;
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Registers a licence passed in as text. It runs the same checks as _RegFileLoad, but the
        /// hardware code comes from the caller's PwdCode instead of Reg.jm_code(), and most
        /// failures report a generic message pointing at error.log. Only when every check passes is
        /// the content saved as rx.license, so a rejected licence leaves the current file in place.
        /// After saving, yzsw.dll is deleted, three other DLLs get last-write times 1, 2 and 3
        /// minutes ahead of now, and the sPackage list is rebuilt.
        /// </summary>
        public bool RegOp(string PwdCode, string LicenseFileContent, ref string error)
        {
            License.LicenseFileRead(LicenseFileContent, ref error);
            #region 授权文件解析失败
            if (error.Trim() != "")
            {
                return false;
            }
            #endregion

            #region 授权码检查
            // The caller's PwdCode stands where _RegFileLoad uses Reg.jm_code(), so it must
            // produce the licence's HardwareCode.
            if (SWCheck.GetMd5(Reg.resutl_code(PwdCode.Trim())).Substring(0, 16).Trim() != License.HardwareCode.Trim())
            {
                System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", SWCheck.GetMd5(Reg.resutl_code(PwdCode.Trim())).Substring(0, 16).Trim());
                error = "注册失败,相关日志保存在了error.log文件中!";
                return false;
            }
            #endregion
            #region 测试版检查
            if (License.UseDay.Trim() != "正式版")
            {
                #region 注册时间检查
                System.DateTime t_s = DateTime.Now;
                string[] s = License.UserInfo.Split(new string[] { License.sp1 }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    t_s = Convert.ToDateTime(s[0].Trim());
                }
                catch
                {
                    System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", "注册时间错误" + s[0].Trim());
                    error = "注册失败,相关日志保存在了error.log文件中!";
                    return false;
                }
                #endregion
                #region 首次使用时间检查
                System.DateTime bbbbb = System.DateTime.Now;
                SWCheck a = new SWCheck();

                error = a.GetFirstLoginTime(Application.StartupPath + "\\yzsw.dll", ref bbbbb);
                if (error.Trim() != "")
                {
                    System.IO.File.WriteAllText(Application.StartupPath + "\\error.log", "获取时间错误" + error.Trim());
                    error = "注册失败,相关日志保存在了error.log文件中!";
                    return false;
                }
                TimeSpan tm = System.DateTime.Now.Subtract(t_s);
                double d = tm.TotalDays;
                if (d > Convert.ToInt32(License.UseDay))
                {
                    error = "注册失败,授权文件过期!";
                    return false;
                }
                #endregion
            }
            #endregion

            System.IO.File.WriteAllText(Application.StartupPath + "\\rx.license", LicenseFileContent);
            System.IO.File.Delete(Application.StartupPath + "\\yzsw.dll");

            // Setting LastWriteTime needs each file to exist. A missing DLL throws here, outside
            // any try, after rx.license has already been written.
            DateTime t = DateTime.Now;
            System.IO.FileInfo b = new System.IO.FileInfo(Application.StartupPath + "\\gxypys.dll");
            b.LastWriteTime = t.AddMinutes(1);
            System.IO.FileInfo c = new System.IO.FileInfo(Application.StartupPath + "\\sjp0.dll");
            c.LastWriteTime = t.AddMinutes(2);
            System.IO.FileInfo e = new System.IO.FileInfo(Application.StartupPath + "\\skss6.dll");
            e.LastWriteTime = t.AddMinutes(3);
            #region 更新包列表
            try
            {
                // Identical to the rebuild in _RegFileLoad, so both paths leave the same sPackage
                // content for the same licence.
                string path=System.IO.Path.Combine(Application.StartupPath,"Data\\User\\Admin\\sPackage\\sPackage");
                DelFile(path,ref error);
                WriteLineToFile(path, "<config>", ref error);
                for (int i = 0; i < License.ModList.Length; i++)
                {
                    WriteLineToFile(path, " <sp Name=\""+License.ModList[i].Trim()+"\" Img=\"容灾备份\">aaa</sp>", ref error);
                }
                WriteLineToFile(path, "</config>", ref error);
                return true;
            }
            catch (Exception ee)
            {
                error = "注册失败!" + ee.Message;
                return false;
            }
            #endregion
        }
        #endregion

        #region 文件状况
        /// <summary>
        /// Returns false for a missing path or one the host cannot reach; error is left unchanged
        /// in that case.
        /// </summary>
        public bool DirExist(string Path, ref string error)
        {
            bool b = false;
            try
            {
                b = Directory.Exists(Path);
            }
            catch (Exception ee)
            {
                error = ee.Message;
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Checks for files only, so a directory at fullfilename returns false.
        /// </summary>
        public bool FileExist(string fullfilename, ref string error)
        {
            bool b = false;
            try
            {
                b = File.Exists(fullfilename);
            }
            catch (Exception ee)
            {
                error = ee.Message;
                b = false;
            }
            return b;
        }
        #endregion
    }
}
