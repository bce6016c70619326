/*
 * Drives one configuration step in which the user picks a host IP, a port, an operation type, an
 * execute flag and a list of services, then saves them as attributes of a "fun" element in the
 * task's .zaltaTo.Task.Para file through the remote service object. Form1_Load skins the form from
 * ImgForm, connects to the center service and fills the inputs from the UI parameter XML. In edit
 * mode it then overrides them with the saved element that getxml finds by FunID. The remote object
 * obtained in Form1_Load is the shared state that the save, the lookup and the cancel-time deletes
 * all go through. Results go to standard output as short tokens ("complete", the run flag,
 * "cancel" or an "upstep" string) before the form closes. When ExeDisplay is "false" the form
 * stays hidden and Load saves straight away by calling btn_Next_Click.
 */
using System;
using LogProcessCenter;
using System.IO;
using zaltaToseparate;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace WinOsServiceOp
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
           

        }

       

       

        /// <summary>
        /// Validates the inputs and writes them to the task parameter file. An empty service list
        /// needs the user's OK first, and Cancel returns with nothing saved. The checks then run in
        /// order (IP, port, operation type, execute flag, remote connection). Only the first
        /// failing one is reported, and the form stays open.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            DialogResult dr;
            string error = "";
            if (listBox3.Items.Count >0){
               

            }
            else {
                dr = MessageBox.Show("确定不选择相关的服务吗?", "信息提示", System.Windows.Forms.MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {

                }
                else { return; }
            }
           
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择IP!", "信息提示");
            }
            else if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
            }
            else if (txt_Optype.Text.Trim() == "")
            {
                MessageBox.Show("请选择服务操作类型!", "信息提示");
            }
            else if (txt_Do.Text.Trim() == "")
            {
                MessageBox.Show("请选择是否执行相关操作!", "信息提示");
            }
            else if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
            }

            else
            {
                string service = "";
                for (int i = 0; i < listBox3.Items.Count; i++)
                {
                    // Each service name is followed by the separator, so items A and B give A,
                    // sep, B, sep. The trailing separator does no harm because loading splits with
                    // RemoveEmptyEntries.
                    service = service + listBox3.Items[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
                }

                //传输UI输入的数据到服务器端
                string taskparapath = System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                // In edit mode with a saved element for this FunID, that element's five attributes
                // are overwritten. Otherwise a new "fun" node carrying Id and the five values is
                // created under /para, so editing a task whose element is missing falls back to
                // creating one.
                if (Program.propara.RunFlag == "edit" && getxml() != null)
                {
                    //判断填写的参数提交类型 若为编辑则修改参数文件 否则写入数据到参数文件

                    _remoteobj.EditAttrFromAllXmlElement(taskparapath, "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "ServiceList", "Optype", "Do" }, new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), service, txt_Optype.Text.Trim(), txt_Do.Text.Trim() }, ref error);
                    // On success the run flag is written to standard output. On failure the
                    // message shows the error text returned through the ref parameter.
                    if (error.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                    else MessageBox.Show("保存参数错误!" + error, "信息提示");
                }
                else { _remoteobj.CreateNodeValue(System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp", "Port", "ServiceList", "Optype", "Do" }, new string[] { Program.propara.FunID, combox_master.Text.Trim(), txt_port.Text.Trim(), service, txt_Optype.Text.Trim(), txt_Do.Text.Trim() }, ref error);
                    if (error.Trim() == "") Console.Write("complete");
                    else MessageBox.Show("保存参数错误!" + error, "信息提示"); }
                // The form closes after either save attempt, including one that reported an error.
                Close();
            }

        }

        /// <summary>
        /// Skins the form, connects to the center service and fills every input. Order matters: the
        /// init/relev defaults are applied first, edit mode then replaces them with saved values,
        /// and only after both does a hidden run trigger the save.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //以下为界面初始化


            pic_logo.Image = img.pic_logo.Image;
            panel1.BackgroundImage = img.pic_top.Image;
            panel2.BackgroundImage = img.pic_center.Image;
            panel5.BackgroundImage = img.pic_button.Image;
            Lab_ModTitle.Font = img.lab_title.Font;
            Lab_ModTitle.ForeColor = img.lab_title.ForeColor;
            lab_exit.Text = img.lab_exit.Text.Trim();
            lab_exit.Font = img.lab_exit.Font;
            lab_exit.ForeColor = img.lab_exit.ForeColor;
            pic_exit.Image = img.pic_exit.Image;
            pic_up.Image = img.pic_up_1.Image;
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;
            this.Icon = img.logoico.Icon;
          
            // With display off, the form is hidden and kept off the taskbar, and the save at the
            // end of this method runs without any click.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }
            //设置窗体标题
            string ModTitle = Program.UiParaOuterXml.GetAttribute("ModTitle");
            this.Text = ModTitle.Trim();
            Lab_ModTitle.Text = ModTitle.Trim();
            combox_master.Items.Clear();
            string  Out = "";
            // _remoteobj stays null if the connection fails. The server-list read is then skipped,
            // and btn_Next_Click later reports the missing connection.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref Out);
            ArrayList myAList = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Server\\Server.zaltaTo.Data", "serverlist", "id", ref Out);
            // Out is shared by the connect call and the server-list read, so error text from
            // either one aborts the load and closes the form.
            if (Out.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!"+Out, "信息提示");
                Close();
                return;
            }
            //初始化界面
            string MasterIp_Init = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string MasterIp_Relevance = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            // Each input gets its relevance value if one is set, which also locks it; otherwise it
            // gets its init value (see SetCtlValue).
            SetCtlValue(combox_master, MasterIp_Init, MasterIp_Relevance);

            string Port_Init = Program.UiParaOuterXml.GetAttribute("Port.init");
            string Port_Relevance = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, Port_Init, Port_Relevance);

            string ServiceList_Init = Program.UiParaOuterXml.GetAttribute("ServiceList.init");
            string ServiceList_Relevance = Program.UiParaOuterXml.GetAttribute("ServiceList.relev");
            SetListCtlValue(listBox3, ServiceList_Init, ServiceList_Relevance);

            string Do_Init = Program.UiParaOuterXml.GetAttribute("Do.init");
            string Do_Relevance = Program.UiParaOuterXml.GetAttribute("Do.relev");
            SetCtlValue(txt_Do, Do_Init, Do_Relevance);


            string Optype_Init = Program.UiParaOuterXml.GetAttribute("Optype.init");
            string Optype_Relevance = Program.UiParaOuterXml.GetAttribute("Optype.relev");
            SetCtlValue(txt_Optype, Optype_Init, Optype_Relevance);

            if (Program.propara.RunFlag == "edit")
            {
                // Values saved for this FunID take precedence over the defaults set above. When no
                // element matches, the defaults remain.
                System.Xml.XmlElement myxml = getxml();

                if (myxml != null)
                {
                    combox_master.Text = myxml.GetAttribute("MasterIp").Trim();
                    txt_port.Text = myxml.GetAttribute("Port").Trim();
                    string[] services = myxml.GetAttribute("ServiceList").Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    // SetListCtlValue already filled this list, so it is cleared before the saved
                    // services are added; otherwise entries would be duplicated.
                    listBox3.Items.Clear();
                    for (int i = 0; i < services.Length; i++)
                    {
                        listBox3.Items.Add(services[i].Trim());
                    }

                    txt_Optype.Text = myxml.GetAttribute("Optype").Trim();
                    txt_Do.Text = myxml.GetAttribute("Do").Trim();
                }
            }
            // Hidden runs save immediately, using whatever the defaults and saved values left in
            // the inputs.
            if (Program.ExeDisplay == "false")
            {
                btn_Next_Click(null, null);
            }
        }
        /// <summary>
        /// Returns the first element of the parameter file whose trimmed Id equals the trimmed
        /// FunID, or null when none matches. Each returned item is parsed as its own XML document.
        /// Any exception, including one from a null _remoteobj, is logged under the user id and
        /// also yields null.
        /// </summary>
        private System.Xml.XmlElement getxml()
        {
            string Out = "";
            System.Xml.XmlElement Ele = null;
            try
            {
                ArrayList myAList = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref Out);
                for (int i = 0; i < myAList.Count; i++)
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.LoadXml(myAList[i].ToString());
                    System.Xml.XmlElement root = doc.DocumentElement;
                    string RunId = root.GetAttribute("Id");
                    if (RunId.Trim() == Program.propara.FunID.Trim())
                    {
                        Ele = root;
                        break;
                    }
                }
            }
            catch (Exception myEx)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(myEx.ToString(), Program.propara.UserId);
            }
            return Ele;
        }
        /// <summary>
        /// 设置控件值
        /// </summary>
        /// <param name="ctl">控件名</param>
        /// <param name="InitValue">初始化值</param>
        /// <param name="RelevValue">关联变量值</param>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            // Example: relev "" with init " 8080 " gives text "8080" and leaves the control
            // enabled. Relev "5000" sets that text and disables the control, so the bound value
            // cannot be edited.
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctl.Text = InitValue.Trim();
        }
        /// <summary>
        /// 设置控件值
        /// </summary>
        /// <param name="ctl">控件名</param>
        /// <param name="InitValue">初始化值</param>
        /// <param name="RelevValue">关联变量值</param>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string valuestr = "0";
            if (RelevValue.Trim() != "")
            {
                valuestr = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                valuestr = InitValue.Trim();
            // Only the exact string "1" checks the box; any other value, including an empty one,
            // leaves it unchecked.
            if (valuestr == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;
        }
        /// <summary>
        /// 根据参数设置界面控件值
        /// </summary>
        /// <param name="listctl">设置控件</param>
        /// <param name="InitValue">设置初始化值</param>
        /// <param name="RelevValue">设置关联变量值</param>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string valuestr = "";

            if (RelevValue.Trim() != "")
            {
                valuestr = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                valuestr = InitValue.Trim();
            // Items are appended without clearing the list. Empty pieces between separators are
            // dropped and each piece is trimmed, so " A ", sep, sep, "B" yields A and B.
            string[] valuearray = valuestr.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < valuearray.Length; i++)
            {

                listctl.Items.Add(valuearray[i].Trim());
            }
        }
        /// <summary>
        /// 根据参数设置界面控件值
        /// </summary>
        /// <param name="listctl">设置控件</param>
        /// <param name="InitValue">设置初始化值</param>
        /// <param name="RelevValue">设置关联变量值</param>
        private void SetCheckedListBoxCtlValue(CheckedListBox listctl, string InitValue, string RelevValue)
        {
            string valuestr = "";

            if (RelevValue.Trim() != "")
            {
                valuestr = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                valuestr = InitValue.Trim();
            string[] valuearray = valuestr.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < valuearray.Length; i++)
            {

                // Splitting works as in SetListCtlValue, but every item is added already checked.
                listctl.Items.Add(valuearray[i].Trim(), true);
            }

        }
        //取消按钮
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            string Out = "";
            // Only a new task has its .zaltaTo.Task and .zaltaTo.Task.Para files deleted. In edit
            // mode the files are kept. The exit picture and label also route here, so exiting a
            // new task deletes it too.
            if (Program.propara.RunFlag != "edit")
            {
                _remoteobj.DelFile(System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task"), ref Out);
                _remoteobj.DelFile(System.IO.Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), ref Out);
            }
            // This token, like "complete" and the run flag written by btn_Next_Click, is how the
            // form reports its outcome on standard output.
            Console.Write("cancel");
            Close();
        }
        //上一步按钮
        private void button1_Click(object sender, EventArgs e)
        {
            // Reports a step back as "upstep", the executable name and "edit", joined by
            // system_sp1. The visible trigger is pic_up, since button1 is hidden.
            Console.Write("upstep" + zaltaToseparate.zaltaToseparate.system_sp1 + "WinOsServiceOp.exe" + zaltaToseparate.zaltaToseparate.system_sp1 + "edit");
            Close();
        }

        private void btn_addService_Click(object sender, EventArgs e)
        {
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择IP!", "信息提示");
            }
            else
            {
                string Out = "";
                // Connects to the host chosen in combox_master, using the center's remote service
                // port rather than the center's own IP.
                brasaRia.RemoteService hostService = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref Out);
                string[] servicelist = new string[] { };
                try
                {
                    // The call sits inside try, so a null hostService or a failed call is shown
                    // with the error text and port. The current service list is then left
                    // untouched.
                    servicelist = hostService.GetServiceList(ref Out).Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("错误:" + ex.ToString() + Out + "port:" + Program.propara.CenterRemoteServicePort);
                    return;
                }

                // The list is replaced rather than appended, so loading again shows only the
                // host's current services.
                checkedListBox1.Items.Clear();
                for (int i = 0; i < servicelist.Length; i++)
                {
                    checkedListBox1.Items.Add(servicelist[i].Trim());
                }
            }

        }

        private void but_add_server_list_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBox1.Items.Count; i++)
            {
                if (checkedListBox1.GetItemChecked(i) == true)
                {
                    // A checked service is copied only if no equal trimmed entry is already in
                    // listBox3, so pressing Add twice adds nothing new.
                    if (listBox3.Items.IndexOf(checkedListBox1.Items[i].ToString().Trim()) < 0)
                    {
                        listBox3.Items.Add(checkedListBox1.Items[i].ToString().Trim());
                    }

                }
            }
        }

        private void but_del_serverlist_Click(object sender, EventArgs e)
        {
            // Removes only the single selected entry. With no selection, SelectedIndex is -1 and
            // the user is prompted instead.
            if (listBox3.SelectedIndex >= 0)
            {
                listBox3.Items.RemoveAt(listBox3.SelectedIndex);
            }
            else
                MessageBox.Show("请选择您要删除的服务!", "提示");
        }

        #region 最高
        //************以下为界面设计代码********************************************/
        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
            // The _1 image is the resting look and the _2 image the hover look. Each picture
            // button swaps between them on leave and move.
            pic_next.Image = img.pic_next_1.Image;
        }

        private void pic_next_MouseMove(object sender, MouseEventArgs e)
        {
            pic_next.Image = img.pic_next_2.Image;

        }

        private void pic_cancel_MouseLeave(object sender, EventArgs e)
        {
            pic_cancel.Image = img.pic_cancel_1.Image;
        }

        private void pic_cancel_MouseMove(object sender, MouseEventArgs e)
        {
            pic_cancel.Image = img.pic_cancel_2.Image;
        }

        private void pic_up_MouseLeave(object sender, EventArgs e)
        {
            pic_up.Image = img.pic_up_1.Image;
        }

        private void pic_up_MouseMove(object sender, MouseEventArgs e)
        {
            pic_up.Image = img.pic_up_2.Image;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag. The form's and the cursor's screen positions at
            // this moment are the reference for every move until MouseUp.
            if (e.Button == MouseButtons.Left)
            {
                //更改移动窗口标记
                isMouseDown = true;
                //窗体原坐标 = 窗体在屏幕坐标
                FormLocation = this.Location;
                //鼠标在屏幕上的坐标
                mouseOffset = Control.MousePosition;

            }
        }

        /// <summary>
        /// Clearing the flag ends the drag, so later MouseMove events leave the form where it is.
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            //更改移动窗口标记
            isMouseDown = false;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _x = 0;
            int _y = 0;
            if (isMouseDown)
            {
               
                //获取当前鼠标在屏幕的坐标信息
                Point pt = Control.MousePosition;

                //移动鼠标坐标 = 移动之间的鼠标坐标 - 鼠标在屏幕坐标
                _x = mouseOffset.X - pt.X;
                // Example: a drag starts with the form at (100,50) and the cursor at (500,300). At
                // cursor (520,310), _x = -20 and _y = -10, so the form moves to (120,60) and the
                // cursor keeps its spot on the title panel.
                _y = mouseOffset.Y - pt.Y;

                //设置窗体的在屏幕的位置 = 窗体在屏幕位置 - 移动鼠标坐标
                this.Location = new Point(FormLocation.X - _x, FormLocation.Y - _y);

            }
        } 
        #endregion
    }
}
