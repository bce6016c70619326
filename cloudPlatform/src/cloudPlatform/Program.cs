/*
 * Starts the app only when no other process shares its name, reading the center address and ports
 * from config\system.ini into the shared static propara before opening LoginForm. LoadPara reads
 * the same settings again, stores the run flag, window titles and user id, and then asks the
 * remote service for the center app root path. CommClass builds its remote and local paths from
 * these static fields, so LoadPara must succeed before those methods run.
 */
using System;
using System.Windows.Forms;
using zaltaToProPara;
using zaltaToCheckCenterNet;
using brasaRia;
using System.Diagnostics;

namespace cloudPlatform
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The current process matches its own name too, so a count of 1 means no other
            // instance is running.
            int runCount = 0;
            Process[] AllProcess = Process.GetProcesses();
            for (int i = 0; i < AllProcess.Length; i++)
            {
                Process pi = AllProcess[i];

                if (pi.ProcessName.ToLower().Equals(Process.GetCurrentProcess().ProcessName.ToLower()))
                    runCount++;
            }
            if (runCount <= 1)
            {
                //读取system配置文件内容
                IniFile f_inif = new IniFile(Application.StartupPath + "\\config\\system.ini");
                propara.CenterServiceIP = f_inif.IniReadValue("CENTER", "ip").Trim();
                propara.CenterServicePort = f_inif.IniReadValue("CENTER", "port").Trim();
                propara.CenterRemoteServicePort = f_inif.IniReadValue("CENTER", "rmport").Trim();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new LoginForm());
            }
            else
            {
                MessageBox.Show("对不起,控制桌面已经运行中...", "信息提示");
            }
        }
        /// 加载所需参数
        public static bool LoadPara(string RunFlag, string CurrentTitle, string ParentTitle, string UserId)
        {
            bool RtnM = false;
            //读取system配置文件内容
            IniFile f_inif = new IniFile(Application.StartupPath + "\\config\\system.ini");
            propara.CenterServiceIP = f_inif.IniReadValue("CENTER", "ip").Trim();
            propara.CenterServicePort = f_inif.IniReadValue("CENTER", "port").Trim();
            propara.CenterRemoteServicePort = f_inif.IniReadValue("CENTER", "rmport").Trim();

            propara.RunFlag = RunFlag;
            propara.CurrentProTitle = CurrentTitle;
            propara.ParentProTitle = ParentTitle;
            propara.UserId = UserId;

            string error = "";
            // If no service object comes back, the GetAppPath call below throws inside the try, so
            // the user sees a message and the method returns false.
            RemoteService remoteserver = remotenet.GetRemoteService(propara.CenterServiceIP, propara.CenterRemoteServicePort, ref error);
            try
            {
                propara.CenterAppRootPath = remoteserver.GetAppPath(ref error);
                RtnM = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.StackTrace, "信息提示");
                RtnM = false;
            }
            return RtnM;
        }
        /// <summary>
        /// Shared by every form and by CommClass, which read the center address, user id and root
        /// path from it.
        /// </summary>
        public static ProParaClass propara = new ProParaClass();
        public static GetRemoteServiceConnecter remotenet = new GetRemoteServiceConnecter();
    }


}
