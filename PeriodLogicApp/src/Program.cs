/*
 * Starts the application from its command line. The arguments are rejoined and cut on "[1*sp*1]"
 * into a start type, a task file path that replaces TaskFile, a third field, and an address field.
 * The address field is cut on "[2*sp*2]" into the center service IP and port stored on propara.
 * Form1 runs only with at least four fields and a trimmed start type of exactly "start"; otherwise
 * Main returns.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace PeriodLogicApp
{
    static class Program
    {
        public static zaltaToProPara.ProParaClass propara = new zaltaToProPara.ProParaClass();
        public static zaltaToCheckCenterNet.GetRemoteServiceConnecter remotenet = new zaltaToCheckCenterNet.GetRemoteServiceConnecter();
        public static string TaskFile = @"D:\tmp\zaltaTo.CenterService\zaltaTo.CenterService\bin\Debug\Data\User\Admin\Task\网络测试.zaltaTo.Task";
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string argLine = "";
            foreach (string arg in args)
            {
                // A field with spaces comes split into several arguments; they are joined again
                // with one space. Fields are told apart only by the "[1*sp*1]" marker.
                argLine += (argLine == "" ? "" : " ") + arg;
            }
            if (argLine.Trim() == "") return;
            // Example: "start[1*sp*1]t[1*sp*1]u[1*sp*1]h[2*sp*2]p" sets TaskFile "t", IP "h" and
            // port "p". Empty entries are dropped, so adjacent markers leave no blank field and
            // later fields shift forward.
            string[] argParaValStr = argLine.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            if (argParaValStr.Length >= 4)
            {
                string StartType = argParaValStr[0];
                TaskFile = argParaValStr[1];
                string _UpdateNetInfo = argParaValStr[2];
                string _argParaVal = argParaValStr[3].Trim();
                string[] argPara1Val = _argParaVal.Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                propara.CenterServiceIP = argPara1Val[0].Trim();
                propara.CenterRemoteServicePort = argPara1Val[1].Trim();

                if (StartType.Trim() == "start") //删除之前旧文件后重新启动
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Form1());
                }
            }
        }
    }
}
