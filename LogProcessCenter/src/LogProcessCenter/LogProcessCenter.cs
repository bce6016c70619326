/*
 * Routes log messages to TCP clients registered for a user and task, and appends them to daily log
 * files under the startup folder. AddLogRequestConnect files a client in UserHt, a two-level table
 * from user id to task id to a list of connections. The LogProcessWork overloads format a line,
 * push it to those connections while holding the same lock, and then call a write_log overload
 * outside the lock. Each write_log overload picks a system, per-user or per-user-per-task file;
 * once that file reaches 10 MiB, its bytes go to a DataStore and it is emptied before the new line
 * is appended. A client only receives lines logged after it registers, since nothing is kept for
 * replay.
 */
#region NameSpace
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using System.Windows.Forms;
using DataStore;
#endregion

namespace LogProcessCenter
{
	/// <summary>
	/// 日志服务_文件夹版 的 摘要说明。
	/// </summary>
	public class LogProcessCenter
	{

        public static int Reconnected = 30;
        public static long QlNum = 50000000;

		/// <summary>
		/// Single shared sender used by both task-level LogProcessWork overloads for every client
		/// push.
		/// </summary>
		static NetStreamFun buff_process = new NetStreamFun();
        public static ArrayList TcpClientList = new ArrayList();

        static Hashtable UserHt = new Hashtable();//登陆用户连接集合。理论上不会经常变化。应该但放起来，用的时候在查
        public static Hashtable TaskParaFileCacheHt = new Hashtable();//缓存的任务参数文件集合


        /// <summary>
        /// Adds the client to the list for UserId and TaskId, creating the inner table or list on
        /// first use. Nothing removes entries here; they are dropped only when a later broadcast
        /// finds them disconnected.
        /// </summary>
        public static void AddLogRequestConnect(TcpClient logtcpc, string TaskId, string UserId)
        {


            try
            {
                // Taken on UserHt itself, the same object LogProcessWork locks, so a registration
                // cannot change a list while a broadcast is walking it.
                lock (UserHt)
                {
                    if (UserHt.ContainsKey(UserId))
                    {
                        Hashtable u = (Hashtable)UserHt[UserId];
                        if (u.ContainsKey(TaskId))
                        {
                            ArrayList al = (ArrayList)u[TaskId];
                            // No duplicate check: registering the same client twice for one task
                            // makes it receive every line twice.
                            al.Add(logtcpc);
                        }
                        else
                        {
                            ArrayList al = new ArrayList();
                            al.Add(logtcpc);
                            u.Add(TaskId, al);
                        }
                    }
                    else
                    {
                        ArrayList al = new ArrayList();
                        al.Add(logtcpc);

                        Hashtable h = new Hashtable();
                        h.Add(TaskId, al);

                        UserHt.Add(UserId, h);
                    }
                }
            }
            catch (Exception e)
            {
                // A null UserId or TaskId makes the Hashtable throw; the error is written to the
                // system log, and the client is not registered.
                write_log(e.Message + " " + e.StackTrace + DateTime.Now);
            }

        }

        /// <summary>
        /// Sends the formatted line to each live client of this user and task, then always appends
        /// it to the per-task file.
        /// </summary>
        public static void LogProcessWork(string log, string TaskId, string UserId)
        {
            // DateTime.Now is formatted with the current culture, so the timestamp text depends on
            // the machine's regional settings.
            string NewLog = "Task:" + TaskId + " log:" + log + " datetime:" + DateTime.Now + "\r\n";

            try
            {
                lock (UserHt)
                {
                    if (UserHt.ContainsKey(UserId))
                    {
                        Hashtable TaskList = (Hashtable)UserHt[UserId];
                        if (TaskList.ContainsKey(TaskId))
                        {
                            ArrayList tcpcList = (ArrayList)TaskList[TaskId];
                            for (int i = 0; i < tcpcList.Count; i++)
                            {
                                try
                                {
                                    TcpClient tcpc = (TcpClient)tcpcList[i];
                                    // Socket.Connected reflects the state after the last I/O, so a
                                    // peer that has just gone may still count as connected until a
                                    // send fails.
                                    if (!tcpc.Client.Connected)
                                    {
                                        tcpcList.Remove(tcpc);
                                        // Removal shifts the next client into index i; stepping
                                        // back keeps it from being skipped. With clients [A,B] and
                                        // A gone, A is removed at i=0, i becomes -1, and the loop
                                        // then sends to B at i=0.
                                        i--;
                                    }
                                    else
                                    {
                                        // The whole UTF-8 encoding of NewLog is sent whatever the
                                        // 10000 argument is, since the sender replaces the sized
                                        // buffer with the encoded bytes.
                                        buff_process.Send_tcpc_Client(tcpc, 10000, NewLog);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // Runs after the lock is released, so file I/O does not hold up registrations or other
            // broadcasts.
            write_log(NewLog, TaskId, UserId);
        }

        /// <summary>
        /// Same broadcast as the three-argument overload, but the per-task file is written only
        /// when Write is true.
        /// </summary>
        public static void LogProcessWork(string log, string TaskId, string UserId, bool Write)
        {
            string NewLog = "Task:" + TaskId + " log:" + log + " datetime:" + DateTime.Now + "\r\n";

            try
            {
                lock (UserHt)
                {
                    if (UserHt.ContainsKey(UserId))
                    {
                        Hashtable TaskList = (Hashtable)UserHt[UserId];
                        if (TaskList.ContainsKey(TaskId))
                        {
                            ArrayList tcpcList = (ArrayList)TaskList[TaskId];
                            for (int i = 0; i < tcpcList.Count; i++)
                            {
                                try
                                {
                                    TcpClient tcpc = (TcpClient)tcpcList[i];
                                    if (!tcpc.Client.Connected)
                                    {
                                        tcpcList.Remove(tcpc);
                                        i--;
                                    }
                                    else
                                    {
                                        buff_process.Send_tcpc_Client(tcpc, 10000, NewLog);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }

            }
            catch { }

            if (Write)
                write_log(NewLog, TaskId, UserId);
        }

        /// <summary>
        /// No clients are told; the line goes only to the per-user file, with the time appended
        /// after a space.
        /// </summary>
        public static void LogProcessWork(string log, string UserId)
        {
            string NewLog = log + " " + DateTime.Now + "\r\n";
            write_log(NewLog, UserId);
        }

        /// <summary>
        /// Goes only to the system file; there is no user or task to route to.
        /// </summary>
        public static void LogProcessWork(string log)
        {
            string NewLog = log + " " + DateTime.Now + "\r\n";
            write_log(NewLog);
        }

        /// <summary>
        /// Appends one trimmed line to "log\system-yyyy-MM-dd-zaltaTo.log" under the startup
        /// folder. All errors are swallowed, so a failed log write never reaches the caller.
        /// </summary>
        private static void write_log(string log)
        {
            try
            {
                string LogPath = Application.StartupPath + "\\log";
                if (!Directory.Exists(LogPath))
                    Directory.CreateDirectory(LogPath);

                String time = DateTime.Now.ToString("yyyy-MM-dd");
                string LogFile = Application.StartupPath + "\\log\\" + "system-" + time + "-zaltaTo.log";

                if (File.Exists(LogFile))
                {
                    FileInfo fo = new FileInfo(LogFile);
                    // Integer division floors to whole MiB, so the limit trips at 10 MiB:
                    // 10,485,760 bytes gives 10 > 9, while 10,485,759 bytes gives 9 and is left
                    // alone.
                    if ((fo.Length / 1024 / 1024) > 9)
                    {
                        string[] LogFilterString = { };
                        string err = "";
                        DataStore.DataStore d = new DataStore.DataStore(5, LogPath, "rxlog", 200, true, "", LogFilterString, ref err);
                        byte[] logBytes = File.ReadAllBytes(LogFile);
                        d.WriteStore(logBytes, ref err);
                        // Emptied only after WriteStore returns, so the next line starts a fresh
                        // file of the same name; any exception before this point leaves the file
                        // untouched.
                        File.WriteAllBytes(LogFile, new byte[] { });
                    }
                }

                // Trim strips the "\r\n" added by LogProcessWork along with any other edge
                // whitespace, and WriteLine adds one line break back.
                StreamWriter sw = File.AppendText(LogFile);
                sw.WriteLine(log.Trim());
                sw.Flush();
                sw.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Per-user file "UserId-yyyy-MM-dd-zaltaTo.log" in the same folder, with the same 10 MiB
        /// hand-off to DataStore.
        /// </summary>
        private static void write_log(string log, string UserId)
        {
            try
            {
                string LogPath = Application.StartupPath + "\\log";
                if (!Directory.Exists(LogPath))
                    Directory.CreateDirectory(LogPath);

                String time = DateTime.Now.ToString("yyyy-MM-dd");
                string LogFile = Application.StartupPath + "\\log\\" + UserId + "-" + time + "-zaltaTo.log";
                // UserId is part of the file name, so a value with ".." or separators could
                // resolve outside the log folder; such a line is dropped without writing.
                if (!IsInsideFolder(LogPath, LogFile))
                    return;

                if (File.Exists(LogFile))
                {
                    FileInfo fo = new FileInfo(LogFile);
                    if ((fo.Length / 1024 / 1024) > 9)
                    {
                        string[] LogFilterString = { };
                        string err = "";
                        DataStore.DataStore d = new DataStore.DataStore(5, LogPath, "rxlog", 200, true, "", LogFilterString, ref err);
                        byte[] logBytes = File.ReadAllBytes(LogFile);
                        d.WriteStore(logBytes, ref err);
                        File.WriteAllBytes(LogFile, new byte[] { });
                    }
                }

                StreamWriter sw = File.AppendText(LogFile);
                sw.WriteLine(log.Trim());
                sw.Flush();
                sw.Close();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Per-task file "UserId-TaskId-yyyy-MM-dd-zaltaTo.log", with the same size rule and folder
        /// check as the per-user file.
        /// </summary>
        private static void write_log(string log, string TaskId, string UserId)
        {
            try
            {
                string LogPath = Application.StartupPath + "\\log";
                if (!Directory.Exists(LogPath))
                    Directory.CreateDirectory(LogPath);

                String time = DateTime.Now.ToString("yyyy-MM-dd");
                string LogFile = Application.StartupPath + "\\log\\" + UserId + "-" + TaskId + "-" + time + "-zaltaTo.log";
                if (!IsInsideFolder(LogPath, LogFile))
                    return;

                if (File.Exists(LogFile))
                {
                    FileInfo fo = new FileInfo(LogFile);
                    if ((fo.Length / 1024 / 1024) > 9)
                    {
                        string[] LogFilterString = { };
                        string err = "";
                        DataStore.DataStore d = new DataStore.DataStore(5, LogPath, "rxlog", 200, true, "", LogFilterString, ref err);
                        byte[] logBytes = File.ReadAllBytes(LogFile);
                        d.WriteStore(logBytes, ref err);
                        File.WriteAllBytes(LogFile, new byte[] { });
                    }
                }

                StreamWriter sw = File.AppendText(LogFile);
                sw.WriteLine(log.Trim());
                sw.Flush();
                sw.Close();
            }
            catch
            {
            }

        }

        /// <summary>
        /// True when the resolved file path lies under the folder. GetFullPath throws on malformed
        /// paths, and the calling write_log catches that, so the line is lost.
        /// </summary>
        private static bool IsInsideFolder(string folder, string file)
        {
            // The trailing separator stops a sibling such as "log2" from passing as inside "log"
            // by prefix alone.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(file);
            // Ordinal comparison that ignores case, matching how Windows treats path names.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }


	}
}
