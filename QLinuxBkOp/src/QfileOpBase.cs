/*
 * Writes file-size lists and runs a backup script on a daily cycle. CheckFilesSizeCreateQs splits
 * its input into groups and writes one .qs size file for each group. LinuxDataBackUp runs the
 * script once through ExeBat, then polls once a second. Each time 24 hours pass, it moves the bk
 * number in the shell script to the next slot and runs the script again. Both methods log through
 * LogProcessCenter using the task and user ids.
 */
using System;
using System.IO;
using zaltaToseparate;
using LogProcessCenter;
using System.Windows.Forms;
using TolerantSystem;
using zaltaToCommTool;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace QLinuxBkOp
{
    public class QfileOpBase
    {
        CommTool buff_process = new CommTool();
        #region 生成文件大小清单
        /// <summary>
        /// 生成文件大小清单(.qs)
        /// </summary>
        /// <returns></returns>
        public string CheckFilesSizeCreateQs(string SourceFileNames,string SavePath, string TaskId, string UserId)
        {
            // Stays at this value when nothing throws. On any exception it becomes "error:" plus
            // the message, stack trace and target site, and that text is logged.
            string StrR = "successul";
            try
            {
                
                    // The outer split gives one group per entry. Empty entries are dropped, so a
                    // trailing separator does not add a group.
                    string[] Files = SourceFileNames.Split
                    (new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < Files.Length; i++)
                    {
                        string QfilesAndSize = Files[i];
                        string[] Qfiles = QfilesAndSize.Split
                            (new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                        string sizeList = "";
                        // The loop starts at index 1, so the first userapp_sp2 part of each group
                        // is never sized. A group with a single part writes an empty .qs file.
                        for (int j = 1; j < Qfiles.Length; j++)
                        {
                            string file = Qfiles[j].Trim();
                            // FileInfo.Length throws FileNotFoundException for a missing file.
                            // That ends the whole loop through the catch, and any .qs files
                            // already written stay on disk.
                            FileInfo fi = new FileInfo(file);
                            // Example: for a.txt of 10 bytes and b.txt of 3 bytes, sizeList
                            // becomes a.txt#10*b.txt#3*, which keeps the trailing *.
                            sizeList = sizeList + file.Trim() + "#" + fi.Length.ToString().Trim() + "*";//文件1#文件1大小*文件2#文件2大小*文件3#文件3大小*
                        }
                        // A fresh GUID name for each group stops groups from overwriting each
                        // other. SavePath must already exist, or the write throws and is caught
                        // below.
                        File.WriteAllText(Path.Combine(SavePath, Guid.NewGuid().ToString() + ".qs"), sizeList);
                    }
            }
            catch (Exception Except)
            {
                StrR = "error:" + Except.Message + " " + Except.StackTrace + " " + Except.TargetSite;
                LogProcessCenter.LogProcessCenter.LogProcessWork("删除文件:" + StrR, TaskId, UserId);
            }
            return StrR;
        }
        #endregion

        #region 备份
        /// <summary>
        /// Runs the script once right away, then loops until InterrupProcess returns false, so the
        /// call blocks for the life of the task. Failures only set error; they never stop the loop.
        /// </summary>
        public void LinuxDataBackUp(string exepath, string fksh, string TaskId, string UserId, ref string error)
        {
            try
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("数据主目录备份中...", TaskId, UserId);
                ExeBat(exepath);
                LogProcessCenter.LogProcessCenter.LogProcessWork("数据主目录备份成功!等待下次备份中...", TaskId, UserId);
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            DateTime date = DateTime.Now;
            int i = 1;
            while (true)
            {
                // Checked once per second; a false result is the only way out of the method.
                bool flag = TolerantSystem.TolerantSystem.InterrupProcess(TaskId, UserId);//供系统用停止程序功能的接口
                if (!flag)
                    return;
                DateTime dt = DateTime.Now;
                TimeSpan tspan = dt.Subtract(date);
                double duraHours = tspan.TotalHours;
                if (duraHours >= 24)
                {
                    // i cycles 1 to 6, so six backup names rotate. The first daily pass swaps bk1
                    // for bk2, and the pass after bk6 swaps bk6 for bk1.
                    int bknum = i;
                    i++;
                    if (i > 6)
                        i = 1;
                    // The script is edited in place and depends on it still holding the name
                    // written by the previous pass. The caller writes bk1 into it, which matches
                    // the starting value i = 1.
                    string shText = File.ReadAllText(fksh);
                    shText = shText.Replace("bk" + bknum.ToString(), "bk" + i.ToString());
                    File.WriteAllText(fksh, shText);
                    Thread.Sleep(1000);
                    try
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("数据主目录备份中...", TaskId, UserId);
                        ExeBat(exepath);
                        LogProcessCenter.LogProcessCenter.LogProcessWork("数据主目录备份成功!等待下次备份中...", TaskId, UserId);
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                    }
                    //下一个24小时从这次备份算起
                    date = DateTime.Now;
                }
                // This one-second sleep sets both how often the interrupt is checked and how
                // closely the 24-hour mark is hit.
                Thread.Sleep(1000);
            }
        }
        #region 执行指定的批处理文件
        /// <summary>
        /// 执行批处理文件
        /// </summary>
        /// <param name="path_file_bat">批处理文件名称</param>
        private void ExeBat(string path_file_bat)
        {
            // Runs the file directly rather than through a shell, with no window and with its
            // streams redirected. Any exception from starting or waiting is swallowed, so a failed
            // run looks the same to callers as a successful one.
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = path_file_bat;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.CreateNoWindow = true;
            try
            {
                proc.Start();
                //输出不读完会塞满管道,脚本就停住等不到退出
                proc.BeginErrorReadLine();
                // ReadToEnd blocks until the script closes its output. Stderr is drained
                // asynchronously, and because no ErrorDataReceived handler is attached, those
                // lines are discarded.
                proc.StandardOutput.ReadToEnd();
                // Called after output has closed, so Close only releases the process once it has
                // exited.
                proc.WaitForExit();
                proc.Close();
            }
            catch (System.Exception )
            {
            }
        }
        #endregion
        #endregion
    }
}
