/*
 * Collects SQL Server connection settings for one function of a task and saves them to the task's
 * ".zaltaTo.Task.Para" file through a remote service object. The fields are master IP, port,
 * optional instance, user and password. On load the form connects to the center service and fills
 * the IP list from the user's server list. It then applies init and relev defaults from
 * Program.UiParaOuterXml, and in edit mode it overwrites them with the values already saved for
 * this function id (found by getxml). The Next, Cancel and Back handlers report their outcome by
 * writing a fixed word or RunFlag to standard output and then closing the form. A connection test
 * asks the remote service on the chosen IP to list databases.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using zaltaToseparate;
namespace MssqlPara
{
    public partial class Form1 : Form
    {
        ComboBox combox_master = new ComboBox();
        TextBox txt_port = new TextBox();
        /// <summary>
        /// Proxy to the center service, set in Form1_Load; it stays null when the connection fails,
        /// and btn_Next_Click refuses to save in that case.
        /// </summary>
        brasaRia.RemoteService _remoteobj = null;
        zaltaToimg.ImgForm img = new zaltaToimg.ImgForm();
        /// <summary>
        /// FormLocation and mouseOffset are captured when the left button goes down on panel1 and
        /// are used by panel1_MouseMove to drag the form.
        /// </summary>
        Point FormLocation;   //form的location 	
        Point mouseOffset; //鼠标的按下位置
        private bool isMouseDown = false;
        private Panel panel2;
        private Label Lab_ModTitle;
        private Panel panel1;
        private Panel panel5;
        private Panel panel6;
        private Button btn_Cancel;
        private Button btn_Next;
        private Label label2;
        private TextBox txt_instance;
        private CheckBox checkBox1;
        private Label label8;
        private TextBox txt_pwd;
        private Label label7;
        private TextBox txt_user;
        private Button btn_conntest;
        private Button button1;
        private PictureBox pic_next;
        private PictureBox pic_cancel;
        private PictureBox pic_up;
        private PictureBox pic_exit;
        private Label lab_exit;
        private PictureBox pic_logo;
        public Form1()
        {
            InitializeComponent();

        }
        //设置应用的服务及客户端
        private void btn_Next_Click(object sender, EventArgs e)
        {
            // Remote calls report failure by writing text into RunErr through ref; an empty string
            // after the call is treated as success.
            string RunErr = "";
            if(combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择远程IP!", "信息提示");
                return;
            }
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            // The instance name is required only while checkBox1 is ticked.
            if (checkBox1.Checked == true)
            {
                if (txt_instance.Text.Trim() == "")
                {
                    MessageBox.Show("请填写连接实例名!", "信息提示");
                    return;
                }
            }
            if (txt_user.Text.Trim() == "")
            {
                MessageBox.Show("请填写数据库用户名!", "信息提示");
                return;
            }
            if (txt_pwd.Text.Trim() == "")
            {
                MessageBox.Show("请填写数据库密码!", "信息提示");
                return;
            }
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }
            //最终数据存储路径
            string paraSavefilePath = System.IO.Path.Combine(Program.propara.CenterAppRootPath, @"Data\User\" + Program.propara.UserId + @"\Task\" + Program.propara.TaskName + ".zaltaTo.Task.Para");

            // In edit mode with a saved node, the attributes of the para element whose Id equals
            // FunID are updated. Otherwise, including edit mode with no matching node, a new fun
            // node is appended under /para.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {
                _remoteobj.EditAttrFromAllXmlElement(paraSavefilePath, "para", "Id", Program.propara.FunID, new string[] { "MasterIp", "Port", "Instance", "User", "Pwd" }, new string[] { combox_master.Text.Trim(), txt_port.Text.Trim(), txt_instance.Text.Trim(), txt_user.Text.Trim(), txt_pwd.Text.Trim() },ref RunErr);
                // On success the edit branch prints RunFlag ("edit") and the create branch prints
                // "complete".
                if (RunErr.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + RunErr, "信息提示");
            }
            else
            {
                _remoteobj.CreateNodeValue(paraSavefilePath, "/para", new string[] { }, "fun", "", new string[] { "Id", "MasterIp", "Port", "Instance", "User", "Pwd" }, new string[] { Program.propara.FunID, combox_master.Text.Trim(), txt_port.Text.Trim(), txt_instance.Text.Trim(), txt_user.Text.Trim(), txt_pwd.Text.Trim() }, ref RunErr);
                if (RunErr.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + RunErr, "信息提示");
            }
            // The form closes whether or not the save reported an error.
            Close();
          

        }
        private void Form1_Load(object sender, EventArgs e)
        {


            // Skin images, fonts and icon are copied from the shared ImgForm instance so every
            // wizard page looks alike.
            pic_logo.Image = img.pic_logo.Image;
            panel1.BackgroundImage = img.pic_top.Image;
            panel2.BackgroundImage = img.pic_center.Image;
            panel5.BackgroundImage = img.pic_button.Image;
            this.Lab_ModTitle.Font = img.lab_title.Font;
            this.Lab_ModTitle.ForeColor = img.lab_title.ForeColor;
            lab_exit.Text = img.lab_exit.Text.Trim();
            lab_exit.Font = img.lab_exit.Font;
            lab_exit.ForeColor = img.lab_exit.ForeColor;
            pic_exit.Image = img.pic_exit.Image;
            pic_up.Image = img.pic_up_1.Image;
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;
            this.Icon = img.logoico.Icon;

            //隐藏
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar = false;
            }

            //公共参数
            string ModuleTitle = Program.UiParaOuterXml.GetAttribute("ModTitle");
            this.Text = ModuleTitle.Trim();
            Lab_ModTitle.Text = ModuleTitle.Trim();
            //自定义参数
            //MasterIp
            this.combox_master.Items.Clear();
            string RunErr = "";
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref RunErr);
            //加载客户端数据
            ArrayList clientlist = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath + @"\Data\User\" + Program.propara.UserId + @"\Server\Server.zaltaTo.Data", "serverlist", "id", ref RunErr);
            if (RunErr.Trim() != "")
            {
                MessageBox.Show("加载客户端数据错误!" + RunErr, "信息提示");
                Close();
                return;
            }
            // Each entry is an XML fragment string, and its inner text becomes one IP choice.
            for (int i = 0; i < clientlist.Count; i++)
            {
                XmlDocument tXmlDoc = new XmlDocument();
                tXmlDoc.LoadXml(clientlist[i].ToString());
                XmlElement tXmlElement = tXmlDoc.DocumentElement;
                combox_master.Items.Add(tXmlElement.InnerText.Trim());
            }
            //MasterIp
            string MasterIpInitValue = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string MasterIpRelevValue = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, MasterIpInitValue, MasterIpRelevValue);
            string PortInitValue = Program.UiParaOuterXml.GetAttribute("Port.init");
            string PortRelevValue = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, PortInitValue, PortRelevValue);
            string InstanceInitValue = Program.UiParaOuterXml.GetAttribute("Instance.init");
            string InstanceRelevValue = Program.UiParaOuterXml.GetAttribute("Instance.relev");
            SetCtlValue(txt_instance, InstanceInitValue, InstanceRelevValue);
            // A non-empty default instance ticks the box so the instance value is kept and
            // validated.
            if (txt_instance.Text.Trim() != "")
                checkBox1.Checked = true;
            string UserInitValue = Program.UiParaOuterXml.GetAttribute("User.init");
            string UserRelevValue = Program.UiParaOuterXml.GetAttribute("User.relev");
            SetCtlValue(txt_user, UserInitValue, UserRelevValue);
            string PwdInitValue = Program.UiParaOuterXml.GetAttribute("Pwd.init");
            string PwdRelevValue = Program.UiParaOuterXml.GetAttribute("Pwd.relev");
            SetCtlValue(txt_pwd, PwdInitValue, PwdRelevValue);

            //编辑
            if (Program.propara.RunFlag == "edit")
            {
                XmlElement txmlelem = getxml();
                if (txmlelem != null)
                {
                    combox_master.Text = txmlelem.GetAttribute("MasterIp").Trim();
                    txt_port.Text = txmlelem.GetAttribute("Port").Trim();
                    txt_instance.Text = txmlelem.GetAttribute("Instance").Trim();
                    // The instance box is re-enabled here even if a ".relev" value disabled it.
                    if (txt_instance.Text.Trim() != "")
                    {
                        checkBox1.Checked = true;
                        txt_instance.Enabled = true;
                    }
                    txt_user.Text = txmlelem.GetAttribute("User").Trim();
                    txt_pwd.Text = txmlelem.GetAttribute("Pwd").Trim();
                }
            }

            //自动下一步
            if (Program.ExeDisplay == "false")
            {
                // Runs the save with null arguments; the handler does not use sender or e.
                btn_Next_Click(null, null);
            }
        }
        /// <summary>
        /// Loads every para element from the task's .Para file and returns the first whose trimmed
        /// Id equals FunID. It returns null when none matches or when any exception occurs,
        /// including a null _remoteobj; exceptions are written to the log.
        /// </summary>
        private XmlElement getxml()
        {
            string RunErr = "";
            XmlElement tmpfunXmlElement = null;
            try
            {
                ArrayList list = _remoteobj.GetAllXmlElement(System.IO.Path.Combine(Program.propara.CenterAppRootPath, @"Data\User\" + Program.propara.UserId + @"\Task\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", ref RunErr);
                for (int i = 0; i < list.Count; i++)
                {

                    XmlDocument txmldoc = new XmlDocument();
                    txmldoc.LoadXml(list[i].ToString());
                    XmlElement txmlelem = txmldoc.DocumentElement;
                    string funid = txmlelem.GetAttribute("Id");
                    if (funid.Trim() == Program.propara.FunID.Trim())
                    {
                        tmpfunXmlElement = txmlelem; break;
                    }

                }
            }
            catch (Exception exp)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(exp.ToString(), Program.propara.UserId);
            }
            return tmpfunXmlElement;
        }
        /// <summary>
        /// Example: relev "1433" sets Text to 1433 and disables the control, while relev "" and
        /// init "1433" sets 1433 and leaves it editable.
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
        /// The value "1" ticks the box and any other value, including empty, clears it; a non-empty
        /// relev also disables the box.
        /// </summary>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string CtlValue = "0";
            if (RelevValue.Trim() != "")
            {
                CtlValue = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                CtlValue = InitValue.Trim();
            if (CtlValue == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;
        }
        /// <summary>
        /// The chosen value is split on userapp_sp1 and each piece is added to the list; existing
        /// items are not cleared first.
        /// </summary>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string CtlValue = "";
            if (RelevValue.Trim() != "")
            {
                CtlValue = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                CtlValue = InitValue.Trim();
            string[] arrlist = CtlValue.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrlist.Length; i++)
            {
                listctl.Items.Add(arrlist[i].Trim());
            }
        }
        /// <summary>
        /// Outside edit mode the task file and its .Para file are deleted, so cancelling a new task
        /// leaves nothing behind; in edit mode the files are kept.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            if (Program.propara.RunFlag != "edit")
            {
                string RunErr = "";
                string filepath = System.IO.Path.Combine(Program.propara.CenterAppRootPath, @"Data\User\" + Program.propara.UserId + @"\Task\" + Program.propara.TaskName + ".zaltaTo.Task");
                string paraSavefilePath = System.IO.Path.Combine(Program.propara.CenterAppRootPath, @"Data\User\" + Program.propara.UserId + @"\Task\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                _remoteobj.DelFile(filepath, ref RunErr);
                _remoteobj.DelFile(paraSavefilePath, ref RunErr);
            }
            // "cancel" is printed in both modes.
            Console.Write("cancel");
            Close();
        }

        private void btn_add_Click(object sender, EventArgs e)
        {

        }

        private void btn_del_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unticking clears the instance so an empty instance is saved and the data source uses the
        /// IP alone.
        /// </summary>
        private void checkBox1_Click(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
                txt_instance.Enabled = true;
            else
            {
                txt_instance.Enabled = false;
                txt_instance.Text = "";
            }
        }

        private void btn_conntest_Click(object sender, EventArgs e)
        {
            string instancedb = "";
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择远程IP!", "信息提示");
                return;
            }
            instancedb = combox_master.Text.Trim();
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }
            if (checkBox1.Checked == true)
            {
                if (txt_instance.Text.Trim() == "")
                {
                    MessageBox.Show("请填写连接实例名!", "信息提示");
                    return;
                }
                instancedb += @"\" + txt_instance.Text.Trim();
            }
            if (txt_user.Text.Trim() == "")
            {
                MessageBox.Show("请填写数据库用户名!", "信息提示");
                return;
            }
            if (txt_pwd.Text.Trim() == "")
            {
                MessageBox.Show("请填写数据库密码!", "信息提示");
                return;
            }
            string RunErr = "";
            // Connects to the remote service on the chosen IP, reusing the center's remote service
            // port.
            brasaRia.RemoteService netremoteobj = Program.remotenet.GetRemoteService(combox_master.Text.Trim(), Program.propara.CenterRemoteServicePort, ref RunErr);
            ArrayList list = new ArrayList();
            try
            {
                // A query on master listing database names serves as the probe; the result counts
                // as success only with at least one row and an empty RunErr.
                list = netremoteobj.GetMssqlDbFieldValueList(instancedb, "master", txt_user.Text.Trim(), txt_pwd.Text.Trim(), "SELECT name FROM sysdatabases ORDER BY name", "name", ref RunErr);

            }
            catch (Exception exp)
            {
                MessageBox.Show("错误:" + exp.ToString() + RunErr + "port:" + Program.propara.CenterRemoteServicePort);
                return;
            }
            if (list.Count > 0 && RunErr.Trim() == "")
            {
                MessageBox.Show("连接成功!", "信息提示");
            }
            else
            {
                MessageBox.Show("连接失败!" + RunErr, "信息提示");
            }
        }
        /// <summary>
        /// 单击上一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Back step: prints a fixed "upstep" message naming MssqlPara.exe and edit, then
            // closes without saving.
            Console.Write("upstep[1*sp*1]MssqlPara.exe[1*sp*1]edit");
            Close();
        }

        /// <summary>
        /// The hover handlers below switch each picture button between its _1 (normal) and _2
        /// (hover) images.
        /// </summary>
        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Only the left button starts a drag; both points are in screen coordinates so later moves
        /// are measured from this press.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = this.Location; //窗体的位置坐标
                mouseOffset = Control.MousePosition; //得到鼠标的位置
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// Example: form at (100,100) and press at (500,300), then mouse at (520,310) gives offsets
        /// -20 and -10, so the form moves to (120,110).
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _xOffset = 0; //X坐标偏移量
            int _yOffset = 0; //Y坐标偏移量
            if (isMouseDown)
            {
                Point offSetPoint = Control.MousePosition;
                _xOffset = mouseOffset.X - offSetPoint.X;
                _yOffset = mouseOffset.Y - offSetPoint.Y;

                this.Location = new Point(FormLocation.X - _xOffset, FormLocation.Y - _yOffset); //使用Control的Location 
            }
        }
    }
}
