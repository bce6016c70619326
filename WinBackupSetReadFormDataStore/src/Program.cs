/*
 * Main joins the command-line arguments into one string, splits it into at least nine fields and
 * stores them in static fields and the shared propara object for the form to read. It also parses
 * an XML fragment of UI parameters into UiParaOuterXml. A window opens only when the run flag is
 * "start" or "edit".
 */
using System;
using System.Windows.Forms;

namespace WinBackupSetRead
{
    static class Program
    {
        public static zaltaToProPara.ProParaClass propara = new zaltaToProPara.ProParaClass();
        public static zaltaToCheckCenterNet.GetRemoteServiceConnecter remotenet = new zaltaToCheckCenterNet.GetRemoteServiceConnecter();
        public static string CurrentTitle = "";
        public static string ParentTitle = "";
        public static string ExeDisplay = "";
        public static System.Xml.XmlElement UiParaOuterXml = null;
        [STAThread]
        static void Main(string[] args)
        {
            string st_arg = "";
            // Arguments are joined with no separator, so "a" and "b" become "ab" before splitting.
            foreach(string a_arg in args)
            {
                st_arg += a_arg;
            }
            if (st_arg.Trim() == "")
                return;
            string[] arg_zoom = st_arg.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            // With fewer than nine fields the program exits silently; any extra fields are
            // ignored.
            if (arg_zoom.Length < 9)
                return;
            string edit_flag = arg_zoom[0];//start,edit
            CurrentTitle = arg_zoom[1];
            ParentTitle = arg_zoom[2];
            propara.RunFlag = edit_flag.Trim();
            propara.TaskName = arg_zoom[3];
            propara.UserId = arg_zoom[4];
            propara.FunID = arg_zoom[5];
            string st_sp = arg_zoom[6];
            string[] sp = st_sp.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp2 }, StringSplitOptions.RemoveEmptyEntries);
            propara.CenterServiceIP = sp[0].Trim();
            propara.CenterRemoteServicePort = sp[1].Trim();
            propara.CenterAppRootPath = sp[2].Trim();
            // The placeholders "[empty]" and "[mark]" become a space and a double quote before
            // parsing.
            string uiParaOUterXml = arg_zoom[7].Trim().Replace("[empty]", " ").Replace("[mark]", "\"");
            ExeDisplay = arg_zoom[8].Trim();
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(uiParaOUterXml);
                UiParaOuterXml = doc.DocumentElement;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Any other run flag ends the program without opening a window.
            if (edit_flag.Trim() == "start" || edit_flag.Trim() == "edit")
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
            
        }

       
    }
}
