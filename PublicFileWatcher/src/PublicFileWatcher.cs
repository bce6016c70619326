/*
 * Watches folders for file and folder changes and records each event as a numbered ".ql" text file
 * in a storage folder that is paired by index with the watched folder. FileWatcherAndDriverUpdate
 * loads the file types, stores both path lists and rebuilds two sets of watchers. On the watched
 * folders, handlers build a tagged event string and pass it to checkEvt, which drops a repeat of
 * the previous event and writes the string under the next free number. On a staging folder beside
 * each storage folder, each new ".ql" is moved into storage under the next free number. Both paths
 * share the qlNum counter under a lock on the instance.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace PublicFileWatcher
{
    public class PublicFileWatcher
    {
        /// <summary>
        /// Starts at 0 and only grows; both the event writer and the staging mover take numbers
        /// from it, so the two share one sequence.
        /// </summary>
        public long qlNum = 0;
        private String[] SavePath = new String[] { };//存储信息的文件位置

        private String[] MonitorPath = new String[] { };//监控的文件目录

        private String[] WatcherFileTypes = new String[] { };

        /// <summary>
        /// The last event string passed to checkEvt, kept even when that event was not written, so
        /// that an identical event right after it is dropped.
        /// </summary>
        private String EvtListLast = "";

        /// <summary>
        /// The watchers made by Ql_File_Watcher and File_Watcher; a new call releases the earlier
        /// ones first, so watchers do not pile up and stopping really stops them.
        /// </summary>
        private System.Collections.Generic.List<FileSystemWatcher> QlWatchers = new System.Collections.Generic.List<FileSystemWatcher>();
        private System.Collections.Generic.List<FileSystemWatcher> FileWatchers = new System.Collections.Generic.List<FileSystemWatcher>();


        /// <summary>
        /// Loads the file types, stores the paths, then rebuilds both watcher sets; _true_false is
        /// handed to every watcher, so passing false leaves new watchers that raise no events.
        /// </summary>
        public void FileWatcherAndDriverUpdate(String[] _MonitorPath, String[] _SavePath, bool _true_false)
        {
            try 
            {
                String fileTypes = File.ReadAllText(Application.StartupPath + @"\WatcherFileTypes");
                // Entries are split on a literal token and empties are dropped, so
                // "*.txt[*1sp1*]*.doc" gives {"*.txt", "*.doc"}.
                WatcherFileTypes = fileTypes.Trim().Split(new String[] { "[*1sp1*]" }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ex_wft) 
            {
                // On a read failure the error goes to a log beside the program and
                // WatcherFileTypes keeps its earlier value, which is empty on a first call, so
                // Changed events then record nothing.
                File.WriteAllText(Application.StartupPath + @"\WatcherFileTypes.log", Application.StartupPath + @"\WatcherFileTypes.log   " + ex_wft.Message);
            }
            this.MonitorPath = _MonitorPath;//监控的文件目录
            this.SavePath = _SavePath;//存储信息的文件位置

            Ql_File_Watcher(_true_false, SavePath);
            File_Watcher(_true_false, MonitorPath, "1");
        }

        //监听指定目录的文件创建事件,只监听.ql文件
        public void Ql_File_Watcher(bool true_false, string[] _files_list)
        {
            foreach (FileSystemWatcher w in QlWatchers) w.Dispose();
            QlWatchers.Clear();
            for (int i = 0; i < _files_list.Length; i++)
            {
                if (_files_list[i].Trim() == "") continue;

                FileSystemWatcher fileWatcher1 = new FileSystemWatcher();
                // The staging folder is the storage path with ".rxjt" appended, created when
                // missing so the watcher has a path to attach to.
                if (!Directory.Exists(_files_list[i].Trim() + ".rxjt")) Directory.CreateDirectory(_files_list[i].Trim() + ".rxjt");

                fileWatcher1.Path = _files_list[i].Trim() + ".rxjt";
                fileWatcher1.IncludeSubdirectories = false;

                fileWatcher1.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
                fileWatcher1.Filter = "*.ql";
                fileWatcher1.InternalBufferSize = 100000000;
                fileWatcher1.Created += new FileSystemEventHandler(Ql_fileWatcher_Created);//创建日志文件
                fileWatcher1.EnableRaisingEvents = true_false;
                QlWatchers.Add(fileWatcher1);
            }
        }


        //监听.ql文件创建，移动到存储目录
        public void Ql_fileWatcher_Created(object sender, FileSystemEventArgs e)
        {
            // The file can already be gone by the time the event arrives; then nothing is moved.
            if (File.Exists(e.FullPath.ToString().Trim()))
            {
                for (int i = 0; i < SavePath.Length; i++)
                {
                    // The staging folder is found by a case-insensitive substring match of its
                    // path, and the first storage path that matches is used.
                    if (e.FullPath.ToLower().IndexOf(SavePath[i].Trim().ToLower() + ".rxjt") >= 0)
                    {

                        // A move that fails because another record took this number retries with the
                        // next number, so numbers can be skipped. Any other failure (a missing
                        // storage folder, a file still locked) ends the loop and leaves the file in
                        // the staging folder. The lock keeps two handlers off the same number.
                        lock (this)
                        while (true)
                        {
                            qlNum = qlNum + 1;

                            // Numbers already taken are passed over: with 1.ql and 2.ql present
                            // and qlNum at 0, the file is moved to 3.ql.
                            if (!File.Exists(Path.Combine(SavePath[i].Trim(), qlNum.ToString() + ".ql")))
                            {
                                try
                                {
                                    File.Move(e.FullPath.ToString(), Path.Combine(SavePath[i].Trim(), qlNum.ToString() + ".ql"));
                                    break;
                                }
                                catch
                                {
                                    if (File.Exists(Path.Combine(SavePath[i].Trim(), qlNum.ToString() + ".ql"))) continue;
                                    break;
                                }
                            }
                        }
                        break;
                    }

                }


            }
        }

        //监听指定目录的所有文件事件
        public void File_Watcher(bool true_false, string[] _files_list, String SubDir)
        {
            foreach (FileSystemWatcher w in FileWatchers) w.Dispose();
            FileWatchers.Clear();
            for (int i = 0; i < _files_list.Length; i++)
            {
                if (_files_list[i].Trim() == "") continue;

                FileSystemWatcher fileWatcher1 = new FileSystemWatcher();
                fileWatcher1.Path = _files_list[i].ToString().Trim();//指定监听文件夹
                // Subfolders are included only for "1"; any other value keeps the watcher on the
                // top folder alone.
                if (SubDir.Trim() == "1") fileWatcher1.IncludeSubdirectories = true;//是否包含子目录

                fileWatcher1.NotifyFilter = (NotifyFilters.FileName //指定该属性是文件名修改
                    | NotifyFilters.Attributes
                    | NotifyFilters.Size
                    | NotifyFilters.LastWrite
                    | NotifyFilters.Security);//指定该属性是修改文件安全信息

                fileWatcher1.Filter = "*.*";//指定文件类型

                fileWatcher1.InternalBufferSize = 100000000;

                fileWatcher1.Created += new FileSystemEventHandler(fileWatcher1_Created);//创建事件
                fileWatcher1.Deleted += new FileSystemEventHandler(fileWatcher1_Deleted);//删除事件
                fileWatcher1.Changed += new FileSystemEventHandler(fileWatcher1_Changed);//更改事件
                fileWatcher1.Renamed += new RenamedEventHandler(fileWatcher1_Renamed);//重命名事件

                fileWatcher1.EnableRaisingEvents = true_false;//true_false启动fileWatcher,false为关闭则监听事件不会触发
                FileWatchers.Add(fileWatcher1);

                // Folder events come from a second watcher that sees only folder names, so a
                // deleted folder, which can no longer be tested, is still recorded as a folder.
                FileSystemWatcher dirWatcher = new FileSystemWatcher();
                dirWatcher.Path = fileWatcher1.Path;
                dirWatcher.IncludeSubdirectories = fileWatcher1.IncludeSubdirectories;
                dirWatcher.NotifyFilter = NotifyFilters.DirectoryName;//指定该属性是目录名修改
                dirWatcher.InternalBufferSize = 100000000;
                dirWatcher.Created += new FileSystemEventHandler(fileWatcher1_Created);
                dirWatcher.Deleted += new FileSystemEventHandler(fileWatcher1_Deleted);
                dirWatcher.Renamed += new RenamedEventHandler(fileWatcher1_Renamed);
                dirWatcher.EnableRaisingEvents = true_false;
                FileWatchers.Add(dirWatcher);
            }
        }

        //监听创建文件和文件夹
        private void fileWatcher1_Created(object sender, System.IO.FileSystemEventArgs e)
        {
            // A created entry that still exists as a folder gets the "d" tag; anything else,
            // including an entry already gone, gets "f".
            if (Directory.Exists(e.FullPath.ToString().Trim()))//判断是文件创建还是文件夹创建
            {
                checkEvt("[*create*]d" + e.FullPath.Trim(), e.FullPath.Trim());
            }
            else
            {
                checkEvt("[*create*]f" + e.FullPath.Trim(), e.FullPath.Trim());
            }

        }

        //删除文件和文件夹
        private void fileWatcher1_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {
            // A deleted path no longer exists, so the test mostly relies on the sender being the
            // folder-only watcher built in File_Watcher.
            if (Directory.Exists(e.FullPath.ToString().Trim()) || ((FileSystemWatcher)sender).NotifyFilter == NotifyFilters.DirectoryName)//判断是文件还是文件夹
            {
                checkEvt("[*delete*]d" + e.FullPath.Trim(), e.FullPath.Trim());
            }
            else
            {
                checkEvt("[*delete*]f" + e.FullPath.Trim(), e.FullPath.Trim());
            }
        }

        //更改文件
        private void fileWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            // Folder changes are ignored, and only files whose name contains one of the listed
            // types are recorded.
            if (Directory.Exists(e.FullPath.ToString().Trim()))//文件夹的更改不处理
            {
                return;
            }


            bool checkFileType = false;
            for (int i = 0; i < WatcherFileTypes.Length; i++)
            {
                // The "*" is removed and the rest must appear after the first character: for
                // "*.txt", "a.txt" has ".txt" at index 1 and matches.
                if (e.Name.ToLower().IndexOf(WatcherFileTypes[i].ToLower().Replace("*", "")) > 0)
                {
                    checkFileType = true;
                    break;
                }
            }

            if (checkFileType)
            {
                // A change is recorded with the create tag, so a Created event followed by a
                // Changed event for the same file yields the same string and checkEvt drops the
                // second.
                checkEvt("[*create*]f" + e.FullPath.Trim(), e.FullPath.Trim());
            }
        }

        //重命名文件和文件夹
        private void fileWatcher1_Renamed(object sender, System.IO.RenamedEventArgs e)
        {
            if (Directory.Exists(e.FullPath.ToString().Trim()))//判断是文件还是文件夹
            {
                // The old path is passed for matching, so the watched folder is chosen by where
                // the entry was before the rename.
                checkEvt("[*rename*]d[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim(), e.OldFullPath.Trim());
            }
            else
            {
                checkEvt("[*rename*]f[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim(), e.OldFullPath.Trim());
            }
        }

        //检查事件，写入文件事件
        private void checkEvt(String evt_s, String FullPath)
        {
            // A string equal to the previous one is skipped, so bursts of the same event on one
            // file produce a single record.
            if (EvtListLast != evt_s && (EvtListLast.Replace("[*create*]", "") != evt_s.Replace("[*change*]", "")))
            {

                // The index of the matching watched folder also picks the storage folder, so
                // SavePath needs an entry at every index of MonitorPath that can match.
                for (int i = 0; i < MonitorPath.Length; i++)
                {
                    // Matching is a case-insensitive substring test, and the first watched folder
                    // that contains the path wins.
                    if (FullPath.ToLower().IndexOf(MonitorPath[i].Trim().ToLower()) >= 0)
                    {
                        // Events come on several threads; the lock keeps two of them off the same
                        // number.
                        lock (this)
                        while (true)
                        {
                            qlNum = qlNum + 1;

                            if (!File.Exists(Path.Combine(SavePath[i].Trim(), qlNum.ToString() + ".ql")))
                            {
                                // The record's content is the tagged event string itself; its file
                                // name is the next number not yet present in that storage folder.
                                File.WriteAllText(Path.Combine(SavePath[i].ToString().Trim(), qlNum.ToString() + ".ql"), evt_s, Encoding.Default);
                                break;
                            }
                        }
                        break;
                    }

                }
            }

            // Updated whether or not anything was written, including when no watched folder
            // matched.
            EvtListLast = evt_s;
        }



    }

}
