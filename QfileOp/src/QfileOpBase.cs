/*
 * Deletes, backs up, copies and lists files and folders for a task, and watches folders with
 * FileSystemWatcher so that file events are recorded. The delete methods read a backup spec: if
 * its first item is "0" they delete only, and otherwise they first copy or move to the backup path
 * given as its second item. A folder entry of "AppUserTaskRoot" maps to the user's task folder
 * under the application startup path. File_Watcher sends filtered events into the shared EvtList.
 * File_Watcher_CreateQf and File_Watcher_CreateQfV2 share one watcher list and the task, user,
 * last-event and counter state, and they write each accepted event as a numbered .qf file in that
 * task folder. Each setup disposes the watchers from its previous call before creating new ones,
 * so calling again with false leaves nothing raising events.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using ParaStruct;
using zaltaToCommTool;
using IniFile;
using zaltaToseparate;

using System.Text;

namespace QfileOp
{
    /// <summary>
    /// Keeps state per instance: the watcher lists, the event list and the .qf bookkeeping all live
    /// in fields. Watcher callbacks set up by the same instance therefore share that state.
    /// </summary>
    public class QfileOpBase
    {
        CommTool buff_process = new CommTool();
        /// <summary>
        /// checkEvt appends accepted events here under lock(EvtList). Watchers without a
        /// SynchronizingObject raise their events on thread-pool threads, so appends can come from
        /// several threads.
        /// </summary>
        public ArrayList EvtList = new ArrayList();
        /// <summary>
        /// checkEvt stores events only when this trims to "1". With the default "0", events are
        /// filtered and then dropped.
        /// </summary>
        public String SaveList = "0";
        /// <summary>
        /// checkEvt's substring filters. Each entry has its '*' characters removed and is compared
        /// case-insensitively against the whole event text. An empty array accepts every event.
        /// </summary>
        public string[] FileTypes = new String[]{};
        /// <summary>
        /// Text of the last event written as a .qf file, used to suppress repeats. Both CreateQf
        /// setups reset it to "" so the first event after a setup is always written.
        /// </summary>
        private string EvtListLast_2 = "";
        
        
        
        /// <summary>
        /// Path of the most recent .qf file. If that file no longer exists when a repeated event
        /// arrives, the repeat is written again as a new file.
        /// </summary>
        private string LastQf = "";


        //监听任务的TaskId
        private string TaskId_2 = "";
        /// <summary>
        /// Along with TaskId_2, it is set by the CreateQf setups and forms the folder path
        /// Data\User\{UserId_2}\Task\{TaskId_2} where .qf files go.
        /// </summary>
        private string UserId_2 = "";



        private string _ChangeEvtType = "";


        //文件监控
        long qfnum = 1;
        DateTime createTime = DateTime.Now;

        //20131227 ADD
        private string _FileTypeON = "1";
        /// <summary>
        /// Pattern text for EvtCreateQfV2. It is searched with IndexOf for "*"+extension, for the
        /// file name, and for "*.*".
        /// </summary>
        private string ___FileType = "";
        //20131227 ADD END
        //已建的监控:再次调用(含以false停止)时先释放
        private ArrayList _watchers = new ArrayList();
        /// <summary>
        /// Shared by File_Watcher_CreateQf and File_Watcher_CreateQfV2, so setting up either one
        /// disposes the watchers the other created.
        /// </summary>
        private ArrayList _watchers_2 = new ArrayList();



        //加入删除文件的方法
        public QfileOpBase()
        { 
        }


        /// <summary>
        /// 按照特定规则删除文件
        /// </summary>
        /// <param name="Files">文件列表</param>
        /// <param name="TaskId">任务ID</param>
        /// <param name="UserId">用户ID</param>
        /// <param name="BkDelFile">是否删除文件(标识修改的类型)</param>
        public string doDelFile(string[] Files, string TaskId, string UserId, string BkDelFile)
        {

            // The literal "successul" is returned on success. Any exception that escapes the loop
            // turns the result into "error:" plus the message.
            string _exec_res = "successul";

            // An exception here ends the loop, so files after the failing one are not processed.
            try
            {
                string[] _Files = Files;
                // Item 0 of the split is the mode and item 1 is the backup folder. An empty
                // BkDelFile leaves no item 0, and indexing it throws into the outer catch, giving
                // an error result.
                string[] _BkDelFile = BkDelFile.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < _Files.Length; j++)
                {
                    // FileInfo does not require the file to exist, so a missing path only fails at
                    // Delete or Copy.
                    FileInfo _file = new FileInfo(_Files[j].Trim());
                    // Mode "0" deletes without backup. Any other first item takes the backup
                    // branch, which needs item 1.
                    if (_BkDelFile[0] == "0")
                    {
                        try
                        {
                            // Delete failures are swallowed so the remaining files are still
                            // processed. The log line after this is written whether or not the
                            // delete succeeded.
                            _file.Delete();
                        }
                        catch { }
                        LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _file.FullName, TaskId, UserId);
                    }
                    else
                    {

                        // The copy goes into the backup folder flat, without sub-paths, and the
                        // GUID text is appended straight after the file name. For example, a.txt
                        // becomes a.txt followed by the 36-character GUID. A failed copy throws
                        // and stops the remaining files.
                        System.IO.File.Copy(_file.FullName, _BkDelFile[1] + "\\" + _file.Name + Guid.NewGuid());
                        LogProcessCenter.LogProcessCenter.LogProcessWork("备份文件:" + _file.FullName, TaskId, UserId);
                        try
                        {
                            _file.Delete();
                        }
                        catch { }
                        LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _file.FullName, TaskId, UserId);

                    }

                }
            }
            catch (Exception _ex)
            {
                _exec_res = "error:" + _ex.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _exec_res, TaskId, UserId);
            }


            return _exec_res;

        }

        /// <summary>
        /// 按照特定规则删除文件
        /// </summary>
        /// <param name="TmpDir">文件路径(以#分割的多个路径)</param>
        /// <param name="FileType">文件类型(*.*等等)</param>
        /// <param name="TaskId">任务ID</param>
        /// <param name="UserId">用户ID</param>
        /// <param name="SubDir">是否修改子文件夹</param>
        /// <param name="BkDelFile">是否删除文件(标识修改的类型)</param>
        public string doDelTypeFile(string TmpDir, string FileType, string TaskId, string UserId, string SubDir, string BkDelFile) {

            string _exec_res = "successul";

            try {
                // Several folders may be given, separated by userapp_sp1. Empty pieces are
                // dropped, so an empty TmpDir processes nothing and returns success.
                string[] _TmpDir = TmpDir.Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                string _FileType = FileType;
                string _SubDir = SubDir;
                string[] _BkDelFile = BkDelFile.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < _TmpDir.Length; i++) {
                    string _dir = _TmpDir[i].Trim();
                    // The placeholder is replaced by StartupPath\Data\User\{UserId}\Task\{TaskId},
                    // the same folder the CreateQf watchers write into.
                    if (_dir.Trim() == "AppUserTaskRoot")
                    {
                        _dir = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task\\" + TaskId;
                    }
                    // The folder is passed both as the starting point and as rootDir, so DoDel
                    // mirrors each file's path relative to this folder under the backup root.
                    DoDel(_dir, _FileType, _SubDir, _BkDelFile, _dir, TaskId, UserId);
                }
            } catch (Exception _ex) {
                _exec_res = "error:" + _ex.Message;
                LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _exec_res, TaskId, UserId);
            }


            return _exec_res;

        }

        /// <summary>
        /// 反向删除文件
        /// </summary>
        /// <param name="TmpDir">文件路径(以#分割的多个路径)</param>
        /// <param name="FileType">文件类型(*.*等等)</param>
        /// <param name="TaskId">任务ID</param>
        /// <param name="UserId">用户ID</param>
        /// <param name="SubDir">是否修改子文件夹</param>
        /// <param name="BkDelFile">是否删除文件(标识修改的类型)</param>
        public string doDelExceptTypeFile(string TmpDir, string FileType, string TaskId, string UserId, string SubDir, string BkDelFile) {

            string _exec_res = "successul";

            try {
                string[] _TmpDir = TmpDir.Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                string _FileType = FileType;
                string _SubDir = SubDir;
                string[] _BkDelFile = BkDelFile.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < _TmpDir.Length; i++) {
                    string _dir = _TmpDir[i].Trim();
                    if (_dir.Trim() == "AppUserTaskRoot")
                    {
                        _dir = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task\\" + TaskId;
                    }
                    // DoDelExcept gets the same arguments as DoDel in doDelTypeFile, but it
                    // removes the files that do not match the pattern.
                    DoDelExcept(_dir, _FileType, _SubDir, _BkDelFile, _dir, TaskId, UserId);
                }
            } catch (Exception _ex) {
                // The error text here also carries the stack trace and target site, and it is
                // returned without being logged.
                _exec_res = "error:" + _ex.Message + " " + _ex.StackTrace + " " + _ex.TargetSite;
            }


            return _exec_res;

        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="TmpDir">文件路径(以#分割的多个路径)</param>
        /// <param name="TaskId">任务ID</param>
        /// <param name="Userid">用户ID</param>
        /// <param name="BkDelFile">是否删除文件(标识修改的类型):对待dir来讲，无论是否备份文件都删除掉该目录；如果备份文件标志为1，则将备份到 指定目录</param>
        public string doDelDir(string TmpDir, string TaskId, string Userid, string BkDelFile) {

            // No try/catch surrounds this method: a failing Delete or Move propagates to the
            // caller, and folders already handled stay handled.
            string _exec_res = "successul";

            string[] _TmpDir = TmpDir.Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            string[] _BkDelFile = BkDelFile.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < _TmpDir.Length; i++)
            {
                string _dir = _TmpDir[i].Trim();
                if (_dir.Trim() == "AppUserTaskRoot")
                {
                    _dir = Application.StartupPath + "\\Data\\User\\" + Userid + "\\Task\\" + TaskId;
                }
                // Mode "0" deletes the folder with all its contents.
                if (_BkDelFile[0] == "0")
                    Directory.Delete(_dir, true);
                else {
                    //备份标志为1时移入指定的备份目录(未指定时就地改名)
                    string _bkdir = _dir;
                    // With a backup folder given, the folder moves into it under its own name plus
                    // a GUID. For example, C:\w\a with backup D:\bk becomes D:\bk\a followed by
                    // the GUID. Without one, it is renamed in place as C:\w\a followed by the
                    // GUID.
                    if (_BkDelFile.Length > 1)
                    {
                        Directory.CreateDirectory(_BkDelFile[1]);
                        _bkdir = Path.Combine(_BkDelFile[1], Path.GetFileName(_dir));
                    }
                    Directory.Move(_dir, _bkdir + Guid.NewGuid());
                }
            }


            // When this line is reached, every listed folder has been deleted or moved, so the
            // result is always "successul".
            return _exec_res;

        }


        /// <summary>
        /// Recursive worker for doDelTypeFile. It handles the files in dir that match the search
        /// pattern type, then descends into subfolders if delsubFlag is "1".
        /// </summary>
        private void DoDel(string dir, string type, string delsubFlag, string[] rebackup, string rootDir, string TaskId, string UserId) {
            DirectoryInfo _dir = new DirectoryInfo(dir);
            // The subfolder list is read before any file is touched.
            DirectoryInfo[] _dirs = _dir.GetDirectories();
            // type is a GetFiles search pattern such as *.txt, so matching follows the file
            // system's wildcard rules.
            FileInfo[] _files = _dir.GetFiles(type);

            foreach (FileInfo _file in _files)
            {
                // rebackup is the split backup spec. Item 0 "0" means delete only, and otherwise
                // item 1 is the backup root.
                if (rebackup[0] == "0")
                {
                    try {
                        _file.Delete();
                    } catch{ }
                    LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _file.FullName, TaskId, UserId);
                }
                else
                {
                    // The backup path replaces rootDir with the backup root, and the text up to
                    // the last backslash is its folder. For example, with root C:\d, backup E:\b
                    // and file C:\d\x\f.txt, folder E:\b\x is created and the copy goes to
                    // E:\b\x\f.txt followed by a GUID.
                    if (!Directory.Exists(_file.FullName.Replace(rootDir, rebackup[1]).Substring(0, _file.FullName.Replace(rootDir, rebackup[1]).LastIndexOf("\\"))))
                        Directory.CreateDirectory(_file.FullName.Replace(rootDir, rebackup[1]).Substring(0, _file.FullName.Replace(rootDir, rebackup[1]).LastIndexOf("\\")));
                    System.IO.File.Copy(_file.FullName, _file.FullName.Replace(rootDir, rebackup[1]) + Guid.NewGuid());
                    LogProcessCenter.LogProcessCenter.LogProcessWork("备份文件:" + _file.FullName, TaskId, UserId);
                    try {
                        _file.Delete();
                    } catch { }
                    LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _file.FullName, TaskId, UserId);

                }
            }

            // Only "1" recurses. The same rootDir is passed down so deeper files keep their
            // relative path under the backup root.
            if (delsubFlag == "1")
            {
                foreach (DirectoryInfo _dir2 in _dirs)
                {
                    DoDel(_dir2.FullName, type, delsubFlag, rebackup, rootDir, TaskId, UserId);
                }
            }


        }

        /// <summary>
        /// Inverse of DoDel: it processes the files in dir that do not match type, with the same
        /// backup layout and recursion.
        /// </summary>
        private void DoDelExcept(string dir, string type, string delsubFlag, string[] rebackup, string rootDir, string TaskId, string UserId) {
            DirectoryInfo _dir = new DirectoryInfo(dir);
            DirectoryInfo[] _dirs = _dir.GetDirectories();
            FileInfo[] _files = _dir.GetFiles(type);
            // All files are listed and each is compared by full path with the matched list, so a
            // file is kept exactly when GetFiles(type) returned it.
            FileInfo[] _files_all = _dir.GetFiles();

            foreach (FileInfo _file_all in _files_all)
            {
                Boolean _exists = false;
                foreach (FileInfo _file in _files)
                {
                    if (_file_all.FullName.Trim() == _file.FullName.Trim())
                    {
                        _exists = true;
                        break;
                    }
                }

                if (!_exists)
                {
                    if (rebackup[0] == "0")
                    {
                        // Unlike DoDel, this delete is not wrapped. A failure propagates up
                        // through the recursion to doDelExceptTypeFile's catch and stops the
                        // remaining work.
                        _file_all.Delete();

                        LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _file_all.FullName, TaskId, UserId);
                    }
                    else
                    {
                        // The mirrored backup folder is built the same way as in DoDel: rootDir is
                        // replaced by rebackup[1] and the path is cut at the last backslash.
                        if (!Directory.Exists(_file_all.FullName.Replace(rootDir, rebackup[1]).Substring(0, _file_all.FullName.Replace(rootDir, rebackup[1]).LastIndexOf("\\"))))
                            Directory.CreateDirectory(_file_all.FullName.Replace(rootDir, rebackup[1]).Substring(0, _file_all.FullName.Replace(rootDir, rebackup[1]).LastIndexOf("\\")));
                        System.IO.File.Copy(_file_all.FullName, _file_all.FullName.Replace(rootDir, rebackup[1]) + Guid.NewGuid());
                        LogProcessCenter.LogProcessCenter.LogProcessWork("备份文件:" + _file_all.FullName, TaskId, UserId);
                        _file_all.Delete();
                        LogProcessCenter.LogProcessCenter.LogProcessWork("处理文件:" + _file_all.FullName, TaskId, UserId);
                    }
                }


            }



            if (delsubFlag == "1")
            {
                foreach (DirectoryInfo _dir2 in _dirs)
                {
                    DoDelExcept(_dir2.FullName, type, delsubFlag, rebackup, rootDir, TaskId, UserId);
                }
            }
        }

        /// <summary>
        /// Copies a folder tree. With DirFirst false, the contents of DirectoryPath go directly
        /// into DirAddress. With true, they go into DirAddress\{last name of DirectoryPath}.
        /// Subfolders always recurse with true, so C:\s\a\b lands at DirAddress\b.
        /// </summary>
        public void CopyDirectory(String DirectoryPath, String DirAddress, Boolean DirFirst)
        {
            // This is the text after the last backslash, for example "a" for C:\s\a. A path
            // without a backslash yields the whole path.
            String dirName = DirectoryPath.Substring((DirectoryName(DirectoryPath)));
            DirectoryInfo _dir = new DirectoryInfo(DirectoryPath);

            FileInfo[] _files = _dir.GetFiles();
            DirectoryInfo[] _dirs = _dir.GetDirectories();


            if (DirFirst == false)
            {
                if (Directory.Exists(DirAddress))
                {
                    // An existing target is deleted recursively and recreated, so it ends up
                    // holding only the copied content. This also keeps File.Copy, which does not
                    // overwrite here, from meeting existing files.
                    Directory.Delete(DirAddress, true);
                    Directory.CreateDirectory(DirAddress);
                }
                else
                {
                    Directory.CreateDirectory(DirAddress);
                }

                foreach (FileInfo _file in _files)
                {
                    System.IO.File.Copy(DirectoryPath + @"\" + _file.Name, DirAddress + @"\" + _file.Name);
                }


                foreach (DirectoryInfo _dir2 in _dirs)
                {
                    // DirAddress itself is passed with true, so each subfolder becomes a named
                    // child of the target.
                    CopyDirectory(DirectoryPath + @"\" + _dir2.Name, DirAddress, true);
                }
            }
            else
            {
                // Each recursive level clears and recreates only its own named child folder.
                if (Directory.Exists(DirAddress + @"\" + dirName))
                {
                    Directory.Delete(DirAddress + @"\" + dirName, true);
                    Directory.CreateDirectory(DirAddress + @"\" + dirName);
                }
                else
                {
                    Directory.CreateDirectory(DirAddress + @"\" + dirName);
                }

                foreach (FileInfo _file in _files)
                {
                    System.IO.File.Copy(DirectoryPath + @"\" + _file.Name, DirAddress + @"\" + dirName + @"\" + _file.Name);
                }


                foreach (DirectoryInfo _dir2 in _dirs)
                {
                    CopyDirectory(DirectoryPath + @"\" + _dir2.Name, DirAddress + @"\" + dirName, true);
                }

            }

        }


        /// <summary>
        /// Returns the index just past the last backslash, which callers pass to Substring. With no
        /// backslash, LastIndexOf gives -1 and this returns 0. For a trailing backslash, such as
        /// C:\x\, it returns the length, giving an empty name.
        /// </summary>
        private int DirectoryName(String DirectoryPath)
        {
            int target = 0;
            target = DirectoryPath.LastIndexOf(@"\");
            return (target + 1);
        }


        public void File_Watcher(bool true_false, string[] _files_list, string SubDir, string _Create, string _Change, string _Rename, string _Del)
        {
            // Watchers from the previous call are disposed first, so only the folders in this call
            // are watched.
            foreach (System.IO.FileSystemWatcher _w in _watchers) _w.Dispose();
            _watchers.Clear();


            for (int i = 0; i < _files_list.Length; i++)
            {
                // Blank entries are skipped instead of being given to Path.
                if (_files_list[i].Trim() == "")
                {
                    continue;
                }
                System.IO.FileSystemWatcher fileWatcher1 = new System.IO.FileSystemWatcher();

                // No try/catch here: a folder that the watcher rejects throws out of the method.
                // Watchers already added in this call stay in _watchers.
                fileWatcher1.Path = _files_list[i].ToString().Trim();
                // Subfolders are included when SubDir starts with "1" after trimming, for example
                // "1" or "1x".
                if (SubDir.Trim().IndexOf("1") == 0) fileWatcher1.IncludeSubdirectories = true;//监控选中文件内的子文件夹
                fileWatcher1.NotifyFilter = System.IO.NotifyFilters.FileName
                                | System.IO.NotifyFilters.DirectoryName
                                | System.IO.NotifyFilters.Attributes
                                | System.IO.NotifyFilters.Size
                                | System.IO.NotifyFilters.LastWrite
                                | System.IO.NotifyFilters.Security;
                //这几行是设置监控属性。更多的属性自己可以去查找MSDN

                //过滤所有文件名称
                fileWatcher1.Filter = "*.*";
                fileWatcher1.InternalBufferSize = 100000000;

                // Each handler is attached only when its flag trims to "1". An event type whose
                // flag is not "1" is not reported at all.
                if (_Create.Trim() == "1") fileWatcher1.Created += new System.IO.FileSystemEventHandler(fileWatcher1_Created);
                if (_Del.Trim() == "1") fileWatcher1.Deleted += new System.IO.FileSystemEventHandler(fileWatcher1_Deleted);
                if (_Change.Trim() == "1") fileWatcher1.Changed += new System.IO.FileSystemEventHandler(fileWatcher1_Changed);
                if (_Rename.Trim() == "1") fileWatcher1.Renamed += new System.IO.RenamedEventHandler(fileWatcher1_Renamed);

                //这里阐述一下Changed，Created，Deleted三个方法名就是监控到文件发生了变化，新建了，删除了触发的方法。
                //譬如监控到新建文件，就触发fileWatcher1_Created方法，监控到修改文件，就触发fileWatcher1_Changed方法
                //监控到删除文件，就触发fileWatcher1_Deleted方法

                fileWatcher1.EnableRaisingEvents = true_false; //开始监控
                // The watcher is kept even when true_false is false, so the next call still
                // disposes it.
                _watchers.Add(fileWatcher1);


            }

        }

        /// <summary>
        /// Events are tagged "d" or "f" by checking the path when the event arrives. A path that no
        /// longer exists is tagged "f".
        /// </summary>
        void fileWatcher1_Created(object sender, System.IO.FileSystemEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                checkEvt("[*create*]d" + e.FullPath.Trim());
            }
            else
                checkEvt("[*create*]f" + e.FullPath.Trim());

        }

        /// <summary>
        /// A deleted path normally no longer exists, so deleted folders are usually tagged "f"
        /// here.
        /// </summary>
        void fileWatcher1_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {

            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                checkEvt("[*delete*]d" + e.FullPath.Trim());
            }
            else
                checkEvt("[*delete*]f" + e.FullPath.Trim());


        }

        void fileWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                return;
            }

            checkEvt("[*create*]f" + e.FullPath.Trim());//use with file check server content ,when change evt then zero this time ,so change to create ;
        }

        /// <summary>
        /// Rename text has the form [*rename*]f[*Old*]{old path}[*New*]{new path}. The d/f check
        /// looks at the new path.
        /// </summary>
        void fileWatcher1_Renamed(object sender, System.IO.RenamedEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                checkEvt("[*rename*]d[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim());
            }
            else
                checkEvt("[*rename*]f[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim());

        }


        /// <summary>
        /// Filters an event by FileTypes and, when SaveList is "1", appends it to EvtList unless it
        /// repeats the last stored entry.
        /// </summary>
        private void checkEvt(String evt_s)
        {

            //检查筛选条件
            if (FileTypes.Length > 0)
            {
                Boolean _matched = false;
                for (int i = 0; i < FileTypes.Length; i++)
                {
                    // The filter matches anywhere in the event text, including tag and folder. For
                    // example, "*.txt" becomes ".txt" and matches "[*create*]fC:\a\b.txt". An
                    // entry of "*" becomes "", which IndexOf finds at 0, so it matches every
                    // event.
                    if (evt_s.ToLower().IndexOf(FileTypes[i].Trim().Replace("*", "").ToLower()) >= 0)
                    {
                        _matched = true;
                        break;

                    }
                }

                if (!_matched)
                {
                    return;
                }
            }




            if (SaveList.Trim() == "1")
            {
                // The lock covers both reading the last entry and adding, so two threads cannot
                // both compare against the same last entry and then both add.
                lock (EvtList)
                {

                    String _evtlast = "";
                    if (EvtList.Count > 0)
                        _evtlast = EvtList[EvtList.Count - 1].ToString();
                    // An event is skipped if it equals the last stored entry, or if the last entry
                    // without "[*create*]" equals this one without "[*change*]". For example, last
                    // "[*create*]fC:\a.txt" and new "[*change*]fC:\a.txt" both reduce to
                    // "fC:\a.txt", so the new one is skipped.
                    if (_evtlast != evt_s && (_evtlast.Replace("[*create*]", "") != evt_s.Replace("[*change*]", "")))
                    {
                        EvtList.Add(evt_s);

                    }
                }
            }



        }


        /// <summary>
        /// -----------------------------------------------------------------------监控produceWatch文件夹
        /// </summary>
        /// <param name="true_false"></param>
        /// <param name="_files_list"></param>
        /// <param name="SubDir"></param>
        /// <param name="_Create"></param>
        /// <param name="_Change"></param>
        /// <param name="_Rename"></param>
        /// <param name="_Del"></param>
        public void File_Watcher_CreateQf(bool true_false, string[] _files_list, string SubDir, string _Create, string _Change, string _Rename, string _Del, string TaskId, string UserId, string ChangeEvtType, string _FileType)
        {
            // Watchers from either CreateQf setup are disposed, since both use _watchers_2.
            foreach (System.IO.FileSystemWatcher _w in _watchers_2) _w.Dispose();
            _watchers_2.Clear();

            this.EvtListLast_2 = ""; ;

            // These IDs are read later by EvtCreateQf from watcher threads to build the .qf path,
            // so they must be set before watching starts.
            this.TaskId_2 = TaskId;
            this.UserId_2 = UserId;

            this._ChangeEvtType = ChangeEvtType;


            //创建QF 存储目录
            string _produceWatchTaskDir = Application.StartupPath + "\\Data\\User\\" + UserId_2.Trim() + "\\Task\\" + TaskId_2.Trim();
            // The .qf folder is created up front, because EvtCreateQf writes files into it and
            // swallows any failure.
            if (Directory.Exists(_produceWatchTaskDir)==false)
            {
                Directory.CreateDirectory(_produceWatchTaskDir);
            
            }



            for (int i = 0; i < _files_list.Length; i++)
            {
                // Each folder has its own try/catch: a bad path is logged and the remaining
                // folders are still watched.
                try
                {

                    if (_files_list[i].Trim() == "")
                    {
                        continue;
                    }
                    System.IO.FileSystemWatcher fileWatcher1 = new System.IO.FileSystemWatcher();

                    fileWatcher1.Path = _files_list[i].ToString().Trim();
                    if (SubDir.Trim().IndexOf("1") == 0) fileWatcher1.IncludeSubdirectories = true;
                    //这几行是设置监控属性。更多的属性自己可以去查找MSDN
                    fileWatcher1.NotifyFilter = System.IO.NotifyFilters.FileName
                                                   | System.IO.NotifyFilters.DirectoryName
                                                   | System.IO.NotifyFilters.Size
                                                   | System.IO.NotifyFilters.LastWrite;

                    // Here the watcher's own Filter limits events to the caller's pattern. V2
                    // instead filters in EvtCreateQfV2.
                    fileWatcher1.Filter = _FileType;


                    fileWatcher1.InternalBufferSize = 65536;  //64k byte

                    if (_Create.Trim() == "1") fileWatcher1.Created += new System.IO.FileSystemEventHandler(fileWatcher2_Created);
                    if (_Del.Trim() == "1") fileWatcher1.Deleted += new System.IO.FileSystemEventHandler(fileWatcher2_Deleted);
                    if (_Change.Trim() == "1") fileWatcher1.Changed += new System.IO.FileSystemEventHandler(fileWatcher2_Changed);
                    if (_Rename.Trim() == "1") fileWatcher1.Renamed += new System.IO.RenamedEventHandler(fileWatcher2_Renamed);

                    //这里阐述一下Changed，Created，Deleted三个方法名就是监控到文件发生了变化，新建了，删除了触发的方法。
                    //譬如监控到新建文件，就触发fileWatcher1_Created方法，监控到修改文件，就触发fileWatcher1_Changed方法
                    //监控到删除文件，就触发fileWatcher1_Deleted方法

                    fileWatcher1.EnableRaisingEvents = true_false; //开始监控
                    _watchers_2.Add(fileWatcher1);


                }
                catch (Exception _ex)
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("监控:" + _ex.Message, TaskId, UserId);
                }
            }
        }

        /// <summary>
        /// Events are tagged the same way as in the File_Watcher handlers, but they go straight to
        /// EvtCreateQf with no FileTypes or SaveList check.
        /// </summary>
        void fileWatcher2_Created(object sender, System.IO.FileSystemEventArgs e)
        {
            if (Directory.Exists(e.FullPath.ToString().Trim()))
            {
                EvtCreateQf("[*create*]d" + e.FullPath.Trim());
            }
            else
                EvtCreateQf("[*create*]f" + e.FullPath.Trim());

        }

        void fileWatcher2_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {

            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                EvtCreateQf("[*delete*]d" + e.FullPath.Trim());
            }
            else
                EvtCreateQf("[*delete*]f" + e.FullPath.Trim());


        }

        void fileWatcher2_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                return;
            }

            // In this path a change keeps the [*change*] tag. EvtCreateQf's repeat check then
            // collapses a change that directly follows a create of the same file.
            EvtCreateQf("[*change*]f" + e.FullPath.Trim());
        }

        void fileWatcher2_Renamed(object sender, System.IO.RenamedEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                EvtCreateQf("[*rename*]d[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim());
            }
            else
                EvtCreateQf("[*rename*]f[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim());

        }



        /// <summary>
        /// Writes the event text into the next numbered .qf file in the task folder, unless it
        /// repeats the last written event and that event's file still exists.
        /// </summary>
        private void EvtCreateQf(String evt_s)
        {

            try
            {

                // This is the same repeat rule as checkEvt, applied to the last written event. For
                // example, "[*create*]fC:\a.txt" followed by "[*change*]fC:\a.txt" goes to the
                // else branch.
                if (EvtListLast_2 != evt_s && (EvtListLast_2.Replace("[*create*]", "") != evt_s.Replace("[*change*]", "")))
                {
                    // qfnum++ is evaluated before the write, so a failed write still uses up a
                    // number. Files are named 1.qf, 2.qf and so on.
                    string qfFile = Path.Combine(Application.StartupPath, "Data\\User\\" + UserId_2.Trim() + "\\Task\\" + TaskId_2.Trim() + "\\" + Convert.ToString(qfnum++) + ".qf");
                    File.WriteAllText(qfFile, evt_s);
                    EvtListLast_2 = evt_s;
                    LastQf = qfFile;
                }
                else
                {
                    // A repeated event is written again only if the previous .qf file is gone, so
                    // a repeat after that file was removed is not lost.
                    if (!File.Exists(LastQf))
                    {
                        string qfFile = Path.Combine(Application.StartupPath, "Data\\User\\" + UserId_2.Trim() + "\\Task\\" + TaskId_2.Trim() + "\\" + Convert.ToString(qfnum++) + ".qf");
                        File.WriteAllText(qfFile, evt_s);
                        EvtListLast_2 = evt_s;
                        LastQf = qfFile;
                    }
                }

            }
            catch
            { 
            }

        }


        /// <summary>
        /// 压缩传输文件列表
        /// </summary>
        /// <param name="SourceFileNames">文件列表</param>
        /// <param name="SavePath">QS文件存放的目录</param>
        /// <param name="TaskId">任务ID</param>
        /// <param name="UserId">用户ID</param>
        public string CheckFilesSizeCreateQs(string SourceFileNames, string SavePath, string TaskId, string UserId)
        {
            // Reads groups separated by userapp_sp1. Within each group, items are separated by
            // userapp_sp2, and item 0 is skipped. Each group writes one GUID-named .qs file in
            // SavePath listing path#size* for each file. For example, files C:\a.txt of 10 bytes
            // and C:\b.txt of 5 bytes give "C:\a.txt#10*C:\b.txt#5*".
            string _exec_res = "successul";
            try {
                string[] _SourceFileNames = SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < _SourceFileNames.Length; i++) {
                    string[] _FileNames = _SourceFileNames[i].Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                    string _FilesList = "";
                    // Starting at 1 skips the first item of each group. A group with only one item
                    // writes an empty .qs file.
                    for (int j = 1; j < _FileNames.Length; j++) {
                        string _FileName = _FileNames[j].Trim();
                        // FileInfo.Length throws for a missing file, which ends the whole call.
                        // .qs files written for earlier groups remain.
                        FileInfo _file = new FileInfo(_FileName);
                        _FilesList = _FilesList + _FileName.Trim() + "#" + (_file.Length).ToString().Trim() + "*";

                    }
                    // The list is written with Encoding.Default, the system ANSI code page on .NET
                    // Framework, so readers must use the same encoding.
                    System.IO.File.WriteAllText(Path.Combine(SavePath, Guid.NewGuid().ToString() + ".qs"), _FilesList, System.Text.Encoding.Default);

                }
            } catch (Exception _ex) {
                _exec_res = "error:" + _ex.Message + " " + _ex.StackTrace + " " + _ex.TargetSite;
                LogProcessCenter.LogProcessCenter.LogProcessWork("删除文件:" + _exec_res, TaskId, UserId);
            }


            return _exec_res;
        }

        //20131227
        /// <summary>
        /// 监控某个文件件下的文件
        /// </summary>
        /// <param name="true_false"></param>
        /// <param name="_files_list"></param>
        /// <param name="SubDir"></param>
        /// <param name="_Create"></param>
        /// <param name="_Change"></param>
        /// <param name="_Rename"></param>
        /// <param name="_Del"></param>
        /// <param name="TaskId"></param>
        /// <param name="UserId"></param>
        /// <param name="FileTypeON"></param>
        /// <param name="_FileType"></param>
        public void File_Watcher_CreateQfV2(bool true_false, string[] _files_list, string SubDir, string _Create, string _Change, string _Rename, string _Del, string TaskId, string UserId, string FileTypeON, string _FileType)
        {
            // This shares _watchers_2 and the .qf state with File_Watcher_CreateQf, so it replaces
            // any watchers that method created.
            foreach (System.IO.FileSystemWatcher _w in _watchers_2) _w.Dispose();
            _watchers_2.Clear();

            this.EvtListLast_2 = ""; ;

            this.TaskId_2 = TaskId;
            this.UserId_2 = UserId;

            // Mode and pattern are stored for EvtCreateQfV2, which applies them per event. The
            // watcher below reports every name with *.*.
            this._FileTypeON = FileTypeON; 

            this.___FileType = _FileType;


            //创建QF 存储目录
            string _produceWatchTaskDir = Application.StartupPath + "\\Data\\User\\" + UserId_2.Trim() + "\\Task\\" + TaskId_2.Trim();
            if (Directory.Exists(_produceWatchTaskDir) == false)
            {
                Directory.CreateDirectory(_produceWatchTaskDir);

            }



            for (int i = 0; i < _files_list.Length; i++)
            {
                try
                {

                    if (_files_list[i].Trim() == "")
                    {
                        continue;
                    }
                    System.IO.FileSystemWatcher fileWatcher1 = new System.IO.FileSystemWatcher();

                    fileWatcher1.Path = _files_list[i].ToString().Trim();
                    if (SubDir.Trim().IndexOf("1") == 0) fileWatcher1.IncludeSubdirectories = true;
                    //这几行是设置监控属性。更多的属性自己可以去查找MSDN
                    fileWatcher1.NotifyFilter = System.IO.NotifyFilters.FileName
                                                   | System.IO.NotifyFilters.DirectoryName
                                                   | System.IO.NotifyFilters.Size
                                                   | System.IO.NotifyFilters.LastWrite;

                    //过滤所有文件名称
                    fileWatcher1.Filter = "*.*";
                    

                    fileWatcher1.InternalBufferSize = 65536;  //64k byte

                    if (_Create.Trim() == "1") fileWatcher1.Created += new System.IO.FileSystemEventHandler(fileWatcher3_Created);
                    if ((_Del.Trim() == "1")) fileWatcher1.Deleted += new System.IO.FileSystemEventHandler(fileWatcher3_Deleted);
                    if (_Change.Trim() == "1") fileWatcher1.Changed += new System.IO.FileSystemEventHandler(fileWatcher3_Changed);
                    if (_Rename.Trim() == "1") fileWatcher1.Renamed += new System.IO.RenamedEventHandler(fileWatcher3_Renamed);

                    //这里阐述一下Changed，Created，Deleted三个方法名就是监控到文件发生了变化，新建了，删除了触发的方法。
                    //譬如监控到新建文件，就触发fileWatcher1_Created方法，监控到修改文件，就触发fileWatcher1_Changed方法
                    //监控到删除文件，就触发fileWatcher1_Deleted方法

                    fileWatcher1.EnableRaisingEvents = true_false; //开始监控
                    _watchers_2.Add(fileWatcher1);


                }
                catch (Exception _ex)
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("监控:" + _ex.Message, TaskId, UserId);
                }
            }
        }

        /// <summary>
        /// Each V2 handler passes the full path separately, so EvtCreateQfV2 can check the file
        /// name and extension against ___FileType.
        /// </summary>
        void fileWatcher3_Created(object sender, System.IO.FileSystemEventArgs e)
        {
            if (Directory.Exists(e.FullPath.ToString().Trim()))
            {
                EvtCreateQfV2("[*create*]d" + e.FullPath.Trim(), e.FullPath.Trim());
            }
            else
                EvtCreateQfV2("[*create*]f" + e.FullPath.Trim(), e.FullPath.Trim());

        }

        void fileWatcher3_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {

            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                EvtCreateQfV2("[*delete*]d" + e.FullPath.Trim(), e.FullPath.Trim());
            }
            else
                EvtCreateQfV2("[*delete*]f" + e.FullPath.Trim(), e.FullPath.Trim());


        }

        void fileWatcher3_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                return;
            }

            EvtCreateQfV2("[*change*]f" + e.FullPath.Trim(),e.FullPath.ToString().Trim());
        }

        /// <summary>
        /// For renames the new path is the one checked against the type filter.
        /// </summary>
        void fileWatcher3_Renamed(object sender, System.IO.RenamedEventArgs e)
        {
            if (System.IO.Directory.Exists(e.FullPath.ToString().Trim()))
            {
                EvtCreateQfV2("[*rename*]d[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim(),e.FullPath.ToString().Trim());
            }
            else
                EvtCreateQfV2("[*rename*]f[*Old*]" + e.OldFullPath.Trim() + "[*New*]" + e.FullPath.Trim(),e.FullPath.ToString().Trim());

        }



        /// <summary>
        /// Applies the _FileTypeON filter to the file, then writes a .qf file with the same repeat
        /// rule as EvtCreateQf.
        /// </summary>
        private void EvtCreateQfV2(String evt_s, String evt_filename)
        {

            try
            {
                // FileInfo only parses the path here. A name without a dot has an empty Extension,
                // so "*"+Extension is "*", which matches any pattern containing a star.
                FileInfo _fi = new FileInfo(evt_filename);

                // In mode "0", only listed types pass. For example, with pattern "*.txt *.doc" and
                // file a.log, none of "*.log", "a.log" or "*.*" is found, so the event is dropped.
                // Matching is by substring, so extension ".tx" also passes against "*.txt".
                if ((_FileTypeON.Trim() == "0") && (___FileType.Trim().IndexOf("*" + _fi.Extension) < 0) && (___FileType.Trim().IndexOf(_fi.Name) < 0) && (___FileType.IndexOf("*.*") < 0))
                {
                    return;
                }

                // In mode "1", matching types are dropped. A pattern containing "*.*" drops every
                // event, and a dotless name drops whenever the pattern contains a star.
                if (((_FileTypeON.Trim() == "1") && (___FileType.Trim().IndexOf("*" + _fi.Extension) >= 0)) || ((_FileTypeON.Trim() == "1") && (___FileType.Trim().IndexOf("*.*") >= 0)) || ((_FileTypeON.Trim() == "1") && (___FileType.Trim().IndexOf(_fi.Name) >= 0)))
                {
                    return;
                }




                // The repeat check and file numbering match EvtCreateQf. Events that pass the
                // filter share qfnum and EvtListLast_2 with the non-V2 path.
                if (EvtListLast_2 != evt_s && (EvtListLast_2.Replace("[*create*]", "") != evt_s.Replace("[*change*]", "")))
                {

                    string qfFile = Path.Combine(Application.StartupPath, "Data\\User\\" + UserId_2.Trim() + "\\Task\\" + TaskId_2.Trim() + "\\" + Convert.ToString(qfnum++) + ".qf");
                    File.WriteAllText(qfFile, evt_s);
                    EvtListLast_2 = evt_s;
                    LastQf = qfFile;
                }
                else
                {
                    // Just as in EvtCreateQf, a repeated event is written again only after the
                    // previous .qf file has been removed.
                    if (!File.Exists(LastQf))
                    {
                        string qfFile = Path.Combine(Application.StartupPath, "Data\\User\\" + UserId_2.Trim() + "\\Task\\" + TaskId_2.Trim() + "\\" + Convert.ToString(qfnum++) + ".qf");
                        File.WriteAllText(qfFile, evt_s);
                        EvtListLast_2 = evt_s;
                        LastQf = qfFile;
                    }
                }

            }
            catch
            {
            }

        }

    }
}
