/*
 * Collects four task settings (client IP, port, source file path and save path) and stores them as
 * attributes in a per-user task parameter XML file kept by a central service, reached through
 * _remoteobj. Form1_Load fills the controls from the .init/.relev attributes of
 * Program.UiParaOuterXml. In edit mode, it then overwrites them with the saved element that getxml
 * finds. btn_Next_Click validates the fields and either updates that element or creates a new one,
 * then writes a result token to the console for the host process and closes. When ExeDisplay is
 * "false", Load hides the form and calls btn_Next_Click itself, so the remote object must be
 * fetched earlier in Load.
 */
using System;
using System.Collections;
using System.Windows.Forms;  
using System.IO;
using brasaRia;
using System.Xml;
using LogProcessCenter;
using zaltaToimg;
using zaltaToseparate;

namespace SendFiles
{
    public partial class Form1 : System.Windows.Forms.Form
    {
       
        /// <summary>
        /// Null until Form1_Load assigns it; btn_Next_Click and btn_Cancel_Click check it before
        /// any remote call.
        /// </summary>
        private RemoteService _remoteobj = null;
        /// <summary>
        /// The client IP and port live in these controls created in code; Load fills them, and both
        /// browse handlers and btn_Next_Click refuse to go on while either is blank.
        /// </summary>
        private ComboBox combox_master = new ComboBox();
        private TextBox txt_port = new TextBox();

        public Form1()
        {
            InitializeComponent();

        }
  
        /// <summary>
        /// Checks run in a fixed order: client IP, source path, port, save path, then the remote
        /// object. The first failure shows a message and returns without saving or closing.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e) 
        {
            string errinfo = "";

            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;
            }

            if (txt_SourceFileNames.Text.Trim() == "")
            {
                MessageBox.Show("请选择SourceNames!", "信息提示");
                return;
            }

            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            if (txt_SavePath.Text.Trim() == "")
            {
                MessageBox.Show("请选择目标路径!", "信息提示");
                return;
            }


            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;


            }

            string savepath = txt_SavePath.Text.Trim();


            // The element is updated in place only when getxml finds one whose Id equals FunID.
            // Otherwise, including edit mode with nothing saved yet, a new fun node is created.
            // Note that getxml repeats the remote read it already did in Load.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                _remoteobj.EditAttrFromAllXmlElement(System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "SourceFileNames", "SavePath" },
                     new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), txt_SourceFileNames.Text.Trim(), savepath.Trim() }, ref errinfo);

                // The host application reads this console text, so the edit path reports the
                // RunFlag value and the create path reports "complete"; a failed save reports
                // nothing and shows the error.
                if (errinfo.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + errinfo, "信息提示");
            }
            else
            {
                _remoteobj.CreateNodeValue(System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "/para", new string[] { }, "fun", "",
                  new string[] { "Id", "MasterIp", "Port", "SourceFileNames", "SavePath" }, new string[] { Program.propara.FunID.Trim(), combox_master.Text.Trim(), txt_port.Text.Trim(), txt_SourceFileNames.Text.Trim(), savepath.Trim() }, ref errinfo);

                if (errinfo.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + errinfo, "信息提示");

            }

            // Reached after a save error too, so the form closes once the error message is
            // dismissed.
            Close();


        }

        private void Form1_Load(object sender, EventArgs e)
        {


            // The window icon comes from ImgForm's logoico control.
            zaltaToimg.ImgForm ObjOfImgForm = new ImgForm();
            this.Icon = ObjOfImgForm.logoico.Icon;

            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }

            //读取模块配置
            string ModTitle;
            ModTitle = Program.UiParaOuterXml.GetAttribute("ModTitle");
            this.Text = ModTitle.Trim();
            Lab_ModTitle.Text = ModTitle.Trim();


            string erroinfo = "";
            // Must run before getxml and before the automatic btn_Next_Click call below, since
            // both use _remoteobj.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref erroinfo);

            string uiparastr;

            uiparastr = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            // Each setting has a .init default and a .relev value; a non-blank .relev wins and
            // locks the control.
            SetCtlValue(combox_master, uiparastr, Program.UiParaOuterXml.GetAttribute("MasterIp.relev"));
            uiparastr = Program.UiParaOuterXml.GetAttribute("Port.init");
            SetCtlValue(txt_port, uiparastr, Program.UiParaOuterXml.GetAttribute("Port.relev"));


            uiparastr = Program.UiParaOuterXml.GetAttribute("SourceFileNames.init");
            SetCtlValue(txt_SourceFileNames, uiparastr, Program.UiParaOuterXml.GetAttribute("SourceFileNames.relev"));

            uiparastr = Program.UiParaOuterXml.GetAttribute("SavePath.init");
            SetCtlValue(txt_SavePath, uiparastr, Program.UiParaOuterXml.GetAttribute("SavePath.relev"));


            // Saved values replace whatever SetCtlValue set, even in controls it disabled.
            if (Program.propara.RunFlag == "edit")
            {
                XmlElement xmldocElement = getxml();

                if (xmldocElement != null)
                {
                    combox_master.Text=xmldocElement.GetAttribute("MasterIp").Trim();
                  txt_port.Text=xmldocElement.GetAttribute("Port").Trim();
                    txt_SourceFileNames.Text = xmldocElement.GetAttribute("SourceFileNames").Trim();
                    txt_SavePath.Text = xmldocElement.GetAttribute("SavePath").Trim();
                }

            }

            // Headless run: the form validates and saves straight away with the loaded values, and
            // any validation message still appears.
            if (Program.ExeDisplay == "false")
            {
                btn_Next_Click(null, null);
               
            }
        }




        /// <summary>
        /// Reads every para element of the task parameter file, parses each item's string as its
        /// own XmlDocument, and returns the first whose trimmed Id equals the trimmed FunID, or
        /// null if none matches. Any exception is logged under the user id and null is returned.
        /// This includes a null _remoteobj or an item that is not valid XML.
        /// </summary>
        private XmlElement getxml()
        {
            XmlElement xmldocElement = null;
            try
            {
                string errinfo = "";
                ArrayList upxmlDocarrylist = _remoteobj.GetAllXmlElement(System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref errinfo);
                for (int i = 0; i < upxmlDocarrylist.Count; i++)
                {
                    XmlDocument WorkTaskXmlDoc = new XmlDocument();
                    WorkTaskXmlDoc.LoadXml(upxmlDocarrylist[i].ToString());
                    XmlElement WorkTaskXmlelement = WorkTaskXmlDoc.DocumentElement;
                    string funstr = WorkTaskXmlelement.GetAttribute("Id");

                    if (funstr.Trim() == Program.propara.FunID.Trim())
                    {
                        return WorkTaskXmlelement;
                    }
                }
            }
            catch (Exception ee)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(ee.ToString(), Program.propara.UserId);
            }

            return xmldocElement;
        }


        /// <summary>
        /// Example: init "8080" with blank relev sets "8080" and leaves the control editable; relev
        /// "9000" sets "9000" and disables it. Nothing here re-enables a control.
        /// </summary>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctl.Text = InitValue.Trim();

        }

        /// <summary>
        /// Only the exact trimmed string "1" checks the box; blank or any other value unchecks it.
        /// A non-blank relev also disables the box.
        /// </summary>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string Str = "0";
            if (RelevValue.Trim() != "")
            {
                Str = RelevValue.Trim();
                ctl.Enabled = false;

            }
            else
                Str = InitValue.Trim();

            if (Str == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;

        }

        /// <summary>
        /// Splits on the userapp_sp1 separator and drops empty pieces, so
        /// "a&lt;sep&gt;&lt;sep&gt;b" yields items a and b. Items are appended to whatever the list
        /// already holds.
        /// </summary>
        private void SetListCtlValue(System.Windows.Forms.ListBox listctl, string InitValue, string RelevValue)
        {
            string strbuf = "";
            if (RelevValue.Trim() != "")
            {
                strbuf = RelevValue.Trim();
                listctl.Enabled = false;

            }
            else
                strbuf = InitValue.Trim();
            string[] bufarr;
            bufarr = strbuf.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < bufarr.Length; i++)
            {
                listctl.Items.Add(bufarr[i].Trim());
            }
        }

        /// <summary>
        /// In create mode, removes both the .zaltaTo.Task file and its .Para file so the half-made
        /// task is gone. Edit mode keeps them. The DelFile errors are not inspected, and the host
        /// is told "cancel" in every case.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            if (Program.propara.RunFlag != "edit" && _remoteobj != null)
            {
                string errinfo = "";
                string worktaskxmlpath = System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string worktaskpara = System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                _remoteobj.DelFile(worktaskxmlpath, ref errinfo);
                _remoteobj.DelFile(worktaskpara, ref errinfo);
            }
            //通知应用中心进行取消操作
            Console.Write("cancel");

            Close();
        }

        private void btn_adddir_Click(object sender, EventArgs e)
        {
        }

        private void btn_deldir_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Needs IP and port because RemoteDirForm browses that remote machine. It shows the dialog
        /// modally and takes only the first path returned; an empty pathlist clears the field.
        /// </summary>
        private void btn_looksource_Click(object sender, EventArgs e)
        {



            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;


            }

            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            RemoteDirForm remoteform = new RemoteDirForm();
            remoteform.ip = combox_master.Text.Trim();
            remoteform.port = txt_port.Text.Trim();
            remoteform.ShowDialog();
            if (remoteform.pathlist.Count > 0)
            {
                //将输出文件的值做赋值
                txt_SourceFileNames.Text = remoteform.pathlist[0].ToString().Trim();
            }
            else
            {
                txt_SourceFileNames.Text = "";

            }
        }

        /// <summary>
        /// Same flow as btn_looksource_Click, but fills txt_SavePath.
        /// </summary>
        private void btn_lookremote_Click(object sender, EventArgs e)
        {

            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择服务端IP!", "信息提示");
                return;


            }



            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            RemoteDirForm remoteform = new RemoteDirForm();
            remoteform.ip = combox_master.Text.Trim();
            remoteform.port = txt_port.Text.Trim();

            remoteform.ShowDialog();

            if (remoteform.pathlist.Count > 0)
            {
                txt_SavePath.Text = remoteform.pathlist[0].ToString().Trim();
            }
            else
            {
                txt_SavePath.Text = "";
            }
        }

        /// <summary>
        /// Tells the host to go back one step, using a literal separator between the token, the
        /// executable name and the edit flag.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //通知应用中心返回上一步
            Console.Write("upstep[1*sp*1]CheckFilesSizeCreateQs.exe[1*sp*1]edit");

            Close();



        }
    }
}
