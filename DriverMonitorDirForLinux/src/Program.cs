/*
 * Parses the whole command line into task parameters kept in static fields, which Form1 reads. It
 * then opens Form1 only for the run flags "start" and "edit"; other flags exit without a window.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using zaltaToseparate;
using LogProcessCenter;
using zaltaToCheckCenterNet;
using brasaRia;
using zaltaToProPara;
using System.Net.Sockets;
using TreeControl;

namespace DriverMonitorDir
{
    static class Program
    {
        public static zaltaToProPara.ProParaClass propara = new zaltaToProPara.ProParaClass();
        public static zaltaToCheckCenterNet.GetRemoteServiceConnecter remotenet = new zaltaToCheckCenterNet.GetRemoteServiceConnecter();
        public static string CurrentTitle = ""; 
        public static string ParentTitle = ""; 
        /// <summary>
        /// "false" makes Form1 hide itself and submit from its Load handler.
        /// </summary>
        public static string ExeDisplay="";          
        public static System.Xml.XmlElement UiParaOuterXml = null;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string OpInfo = "";
            // The arguments are joined without a separator, so splitting on system_sp1 works even
            // if the shell split the line at spaces.
            foreach (string currpm in args)
            {
                OpInfo += currpm;
            }           
            if(OpInfo.Trim() == "") return;

            string[] OpInfoAy = OpInfo.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            // Fields in order: run flag, current title, parent title, task name, user id, fun id,
            // then central service info (IP, port and root path, split by system_sp2), UI
            // parameter XML, display flag. With fewer than nine fields the program exits silently.
            if (OpInfoAy.Length < 9) return;
            string RunFlag = OpInfoAy[0];
            CurrentTitle = OpInfoAy[1];
            ParentTitle = OpInfoAy[2];
            propara.RunFlag = RunFlag.Trim();
            propara.TaskName = OpInfoAy[3];
            propara.UserId = OpInfoAy[4];
            propara.FunID = OpInfoAy[5];

            string[] RemoteInfoAy = OpInfoAy[6].Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp2 }, StringSplitOptions.RemoveEmptyEntries);
            propara.CenterServiceIP = RemoteInfoAy[0].Trim();
            propara.CenterRemoteServicePort = RemoteInfoAy[1].Trim();
            propara.CenterAppRootPath = RemoteInfoAy[2].Trim();
            // Restores characters encoded so the XML survives as an argument:
            // `<ui[empty]Port.init=[mark]80[mark]/>` becomes `<ui Port.init="80"/>`.
            string strxml = OpInfoAy[7].Trim().Replace("[empty]", " ").Replace("[mark]", "\"");
            ExeDisplay = OpInfoAy[8].Trim();
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(strxml);
                UiParaOuterXml = xmldoc.DocumentElement;
            }
            catch (Exception ex)
            {
                // On a parse error UiParaOuterXml stays null.
                MessageBox.Show(ex.Message); ;
            }   
          
            if (RunFlag.Trim() == "start" || RunFlag.Trim()=="edit")
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
        } 
    }
}
