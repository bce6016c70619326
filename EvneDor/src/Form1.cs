/*
 * Collects the settings of one file-sending task in a borderless dialog and saves them as a "fun"
 * element in the task's .zaltaTo.Task.Para file through the remote service. Form1_Load applies the
 * skin from ImgForm, fills each control from the "X.init" / "X.relev" attribute pairs of
 * Program.UiParaOuterXml, and in edit mode overwrites them with the stored element found by
 * getxml. btn_Next_Click validates the controls, then either updates that element or creates a new
 * one, and closes. Each way out writes a short token to standard output ("complete", the run flag,
 * "cancel" or the step-back string). When Program.ExeDisplay is "false" the form hides and submits
 * itself at the end of Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using zaltaToseparate;
using LogProcessCenter;
using System.IO;
using System.Xml;
using System.Collections;


namespace SendFiles
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();

        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
          
          
            // Filled by reference by the service call; an empty result after the call is treated
            // as success.
            string reVal = "";
            // Checks run in this order and stop at the first failure, leaving the form open. For
            // example, an empty client IP and an empty file list report only the IP.
            if (combox_master.Text.Trim() == "")
            {
                MessageBox.Show("请选择客户端IP!", "信息提示");
                return;
            }

            if (list_file.Items.Count <= 0)
            {
                MessageBox.Show("请添加源目录路径!", "信息提示");
                return;
            }

           
            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }



            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("请选择源文件路径!", "信息提示");
                return;
            }

            if (combox_remote.Text.Trim() == "")
            {
                MessageBox.Show("请选择服务端IP!", "信息提示");
                return;
            }

            if (txt_remotepath.Text.Trim() == "")
            {
                MessageBox.Show("请选择目标路径!", "信息提示");
                return;
            }
            // Null when Form1_Load could not get the service, so nothing can be saved.
            if (_remoteobj == null)
            {
                MessageBox.Show("无法连接中心服务器!", "信息提示");
                return;
            }
        

           
            // Every item is followed by the separator, including the last. Items "a.txt" and
            // "b.txt" give "a.txt"+sp+"b.txt"+sp. Form1_Load splits with RemoveEmptyEntries, so
            // the trailing separator yields no empty item when read back.
            string strfile = "";
            for (int i = 0; i < list_file.Items.Count; i++)
            {
                strfile += list_file.Items[i].ToString() + zaltaToseparate.zaltaToseparate.userapp_sp1;
            }

            //1. 获取目标路径
            string remotepath = txt_remotepath.Text.Trim();
            // Drops one trailing backslash, so "D:\out\" becomes "D:\out". Only one is removed, so
            // "D:\out\\" keeps one. The check above guarantees a non-empty string, so Length - 1
            // is never negative.
            if (remotepath.Substring(remotepath.Trim().Length - 1) == "\\")
                remotepath = remotepath.Substring(0, remotepath.Trim().Length - 1);

            //2。保存在根目录
            string saveRoot = "0";
            // The three check boxes are stored as "1" or "0". Loading treats only exactly "1" as
            // checked.
            if (checkbox_saveroot.Checked == true)
                saveRoot = "1";
            
           

            //4.支持独占文件
            string dzFile = "0";
            if (checkbox_dzfile.Checked == true)
                dzFile = "1";


            //3.    发送文件后删除源文件
            string delsorceFile = "0";
            if (checkbox_senddel.Checked == true)
                delsorceFile = "1";

            //8. 获取源目录路径
            string sourcepath = textBox1.Text.Trim();
            // Same single trailing-backslash strip as the target path. The check above guarantees
            // textBox1 is not empty.
            if (sourcepath.Substring(sourcepath.Trim().Length - 1) == "\\")
                sourcepath = sourcepath.Substring(0, sourcepath.Trim().Length - 1);





            // Updates in place only when editing and the stored element exists. Editing with no
            // matching element falls through to creating a new one. getxml makes its own service
            // round trip here.
            if (Program.propara.RunFlag == "edit" && getxml() != null)
            {

                // Name and value arrays are matched by index (16 entries each), so a new attribute
                // must be added at the same position in both. The target is the "para" element
                // whose Id equals FunID.
                _remoteobj.EditAttrFromAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para", "Id", Program.propara.FunID, new string[] { "MasterIp"
                                                                                ,"RemoteIp"
                                                                                ,"Port"
                                                                                ,"SourceFile"
                                                                                ,"RemoteDir"
 
                                                                                ,"SaveRoot"
                                                                                ,"OpenFile"
                                                                                   
                                                                     
                                                                                ,"DelSorceFile"

                                                                                ,"RemoteMethod"

                                                                                ,"LocalBuffer"

                                                                                ,"TaskErrorStop"

                                                                                ,"CheckType"

                                                                                ,"RemoteCheckMethod"

                                                                                ,"CheckON"

                                                                                ,"ReConnectTime"


                                                                                ,"SourceDir"}, new string[] {combox_master.Text.Trim(),combox_remote.Text.Trim(),txt_port.Text.Trim(), strfile,remotepath,saveRoot,dzFile,delsorceFile,
                                                                                    txt_RemoteMethod.Text.Trim(),txt_LocalBuffer.Text.Trim(),txt_TaskErrorStop.Text.Trim(),txt_CheckType.Text.Trim(),txt_RemoteCheckMethod.Text.Trim(),txt_CheckON.Text.Trim(),txt_ReConnectTime.Text.Trim(),
sourcepath.Trim() }, ref reVal);


                    

                // On success the run flag itself (e.g. "edit") is written to standard output
                // instead of "complete".
                if (reVal.Trim() == "") Console.Write(Program.propara.RunFlag.Trim());
                else MessageBox.Show("保存参数错误!" + reVal, "信息提示");

            }
            else
            {
                // Appends a new "fun" node under "/para". The arrays carry Id first, then the same
                // 16 attributes as the edit branch, 17 entries each, still matched by index.
                _remoteobj.CreateNodeValue(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "/para", new string[] { }, "fun", "", new string[] { "Id"
                                                          ,"MasterIp"
                                                          ,"RemoteIp"
                                                          ,"Port"
                                                          ,"SourceFile"
                                                          ,"RemoteDir"

                                                          ,"SaveRoot"
                                                          ,"OpenFile"


                                                          ,"DelSorceFile"

                                                          ,"RemoteMethod"

                                                          ,"LocalBuffer"

                                                          ,"TaskErrorStop"

                                                          ,"CheckType"

                                                          ,"RemoteCheckMethod"

                                                          ,"CheckON"

                                                          ,"ReConnectTime"


                                                          ,"SourceDir"}, new string[] { 


                                                                Program.propara.FunID.Trim(),
                                                                combox_master.Text.Trim(),
                                                                combox_remote.Text.Trim(),
                                                                txt_port.Text.Trim(),
                                                                strfile,
                                                                 remotepath,
                                                                 saveRoot,
                                                                 dzFile,
                                                                 delsorceFile,
                                                                     
                                                                 txt_RemoteMethod.Text.Trim(),
                                                                 txt_LocalBuffer.Text.Trim(),
                                                                txt_TaskErrorStop.Text.Trim(),
                                                                txt_CheckType.Text.Trim(),
                                                                txt_RemoteCheckMethod.Text.Trim(),
                                                                txt_CheckON.Text.Trim(),
                                                                txt_ReConnectTime.Text.Trim(),
                                                                sourcepath.Trim()
                }, ref reVal);

                if (reVal.Trim() == "") Console.Write("complete");
                else MessageBox.Show("保存参数错误!" + reVal, "信息提示");

            }

            // Reached whether the save succeeded or not; after a failure the error box is shown
            // first and the form still closes.
            Close();

        }

        /// <summary>
        /// 读取配置项,用默认值或任务参数更新控件的值
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Order matters: skin and title first, then the service, then defaults from the UI
            // parameters, then stored values in edit mode, and the hidden-mode submit last,
            // because that submit reads the controls filled by the earlier steps.
            pic_logo.Image = img.pic_logo.Image;
            panel1.BackgroundImage= img.pic_top.Image;
            panel2.BackgroundImage = img.pic_center.Image;
            panel5.BackgroundImage = img.pic_button.Image;

            


            Lab_ModTitle.Font = img.lab_title.Font;
            Lab_ModTitle.ForeColor = img.lab_title.ForeColor;

            lab_exit.Text = img.lab_exit.Text.Trim();

            lab_exit.Font = img.lab_exit.Font;
            lab_exit.ForeColor = img.lab_exit.ForeColor;

            pic_exit.Image = img.pic_exit.Image;
            // Normal (_1) images of the three footer buttons; the hover handlers below swap to the
            // _2 images and back.
            pic_up.Image = img.pic_up_1.Image;
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;


            this.Icon = img.logoico.Icon;

            // Hidden mode: the form is hidden and kept off the taskbar, and the end of this method
            // submits it without user input.
            if (Program.ExeDisplay == "false")
            {
                this.Hide();
                this.ShowInTaskbar =false;
            }

            string modtitle = Program.UiParaOuterXml.GetAttribute("ModTitle");
            this.Text = modtitle.Trim();
            this.Lab_ModTitle.Text = modtitle.Trim();

            string networkmessage = "";
            // The message returned by reference is not used. A null result leaves _remoteobj null,
            // which blocks saving in btn_Next_Click and skips the deletions in btn_Cancel_Click.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref networkmessage);



            // Each setting has an ".init" default and a ".relev" value; SetCtlValue gives a
            // non-empty ".relev" priority and locks the control.
            string MasterIp_init = Program.UiParaOuterXml.GetAttribute("MasterIp.init");
            string MasterIp_Relev = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            SetCtlValue(combox_master, MasterIp_init, MasterIp_Relev);
            string RemoteIp_init = Program.UiParaOuterXml.GetAttribute("RemoteIp.init");
            string RemoteIp_Relev = Program.UiParaOuterXml.GetAttribute("RemoteIp.relev");
            SetCtlValue(combox_remote, RemoteIp_init, RemoteIp_Relev);
            string Port_init = Program.UiParaOuterXml.GetAttribute("Port.init");
            string Port_Relev = Program.UiParaOuterXml.GetAttribute("Port.relev");
            SetCtlValue(txt_port, Port_init, Port_Relev);

            string SourceFile_init = Program.UiParaOuterXml.GetAttribute("SourceFile.init");
            string SourceFile_Relev = Program.UiParaOuterXml.GetAttribute("SourceFile.relev");
            // SetListCtlValue appends to list_file without clearing it first.
            SetListCtlValue(list_file, SourceFile_init, SourceFile_Relev);
            string RemoteDir_init = Program.UiParaOuterXml.GetAttribute("RemoteDir.init");
            string RemoteDir_Relev = Program.UiParaOuterXml.GetAttribute("RemoteDir.relev");
            SetCtlValue(txt_remotepath, RemoteDir_init, RemoteDir_Relev);
            string SaveRoot_init = Program.UiParaOuterXml.GetAttribute("SaveRoot.init");
            string SaveRoot_Relev = Program.UiParaOuterXml.GetAttribute("SaveRoot.relev");
            SetCheckBoxCtlValue(checkbox_saveroot, SaveRoot_init, SaveRoot_Relev);
            string OpenFile_init = Program.UiParaOuterXml.GetAttribute("OpenFile.init");
            string OpenFile_Relev = Program.UiParaOuterXml.GetAttribute("OpenFile.relev");
            SetCheckBoxCtlValue(checkbox_dzfile, OpenFile_init, OpenFile_Relev);
            string DelSorceFile_init = Program.UiParaOuterXml.GetAttribute("DelSorceFile.init");
            string DelSorceFile_Relev = Program.UiParaOuterXml.GetAttribute("DelSorceFile.relev");
            SetCheckBoxCtlValue(checkbox_senddel, DelSorceFile_init, DelSorceFile_Relev);


            string RemoteMethod_init = Program.UiParaOuterXml.GetAttribute("RemoteMethod.init");
            string RemoteMethod_Relev = Program.UiParaOuterXml.GetAttribute("RemoteMethod.relev");
            SetCtlValue(txt_RemoteMethod, RemoteMethod_init, RemoteMethod_Relev);
            string LocalBuffer_init = Program.UiParaOuterXml.GetAttribute("LocalBuffer.init");
            string LocalBuffer_Relev = Program.UiParaOuterXml.GetAttribute("LocalBuffer.relev");
            SetCtlValue(txt_LocalBuffer, LocalBuffer_init, LocalBuffer_Relev);

            string TaskErrorStop_init = Program.UiParaOuterXml.GetAttribute("TaskErrorStop.init");
            string TaskErrorStop_Relev = Program.UiParaOuterXml.GetAttribute("TaskErrorStop.relev");
            SetCtlValue(txt_TaskErrorStop, TaskErrorStop_init, TaskErrorStop_Relev);

            string CheckType_init = Program.UiParaOuterXml.GetAttribute("CheckType.init");
            string CheckType_Relev = Program.UiParaOuterXml.GetAttribute("CheckType.relev");
            SetCtlValue(txt_CheckType, CheckType_init, CheckType_Relev);

            string RemoteCheckMethod_init = Program.UiParaOuterXml.GetAttribute("RemoteCheckMethod.init");
            string RemoteCheckMethod_Relev = Program.UiParaOuterXml.GetAttribute("RemoteCheckMethod.relev");
            SetCtlValue(txt_RemoteCheckMethod, RemoteCheckMethod_init, RemoteCheckMethod_Relev);

            string CheckON_init = Program.UiParaOuterXml.GetAttribute("CheckON.init");
            string CheckON_Relev = Program.UiParaOuterXml.GetAttribute("CheckON.relev");
            SetCtlValue(txt_CheckON, CheckON_init, CheckON_Relev);

            string ReConnectTime_init = Program.UiParaOuterXml.GetAttribute("ReConnectTime.init");
            string ReConnectTime_Relev = Program.UiParaOuterXml.GetAttribute("ReConnectTime.relev");
            SetCtlValue(txt_ReConnectTime, ReConnectTime_init, ReConnectTime_Relev);

            
            string SourceDir_init = Program.UiParaOuterXml.GetAttribute("SourceDir.init");
            string SourceDir_Relev = Program.UiParaOuterXml.GetAttribute("SourceDir.relev");
            SetCtlValue(textBox1, SourceDir_init, SourceDir_Relev);






            // Stored task values replace the defaults set above, but a control locked by a
            // ".relev" value stays disabled. An attribute missing from the element reads as an
            // empty string, so its text box becomes empty and its check box unchecked.
            if (Program.propara.RunFlag == "edit")
            {          
                XmlElement xe = getxml();
                if (xe != null)
                {
                    combox_master.Text = xe.GetAttribute("MasterIp").Trim();
                    combox_remote.Text = xe.GetAttribute("RemoteIp").Trim();
                    txt_port.Text = xe.GetAttribute("Port").Trim();



                    string[] val = xe.GetAttribute("SourceFile").Trim().Split(new string[]{zaltaToseparate.zaltaToseparate.userapp_sp1}, StringSplitOptions.RemoveEmptyEntries);
                    // Cleared first because SetListCtlValue has already appended the default
                    // entries.
                    list_file.Items.Clear();
                    for (int i = 0; i < val.Length; i++)
                    {
                        list_file.Items.Add(val[i].Trim());
                    }

                    txt_remotepath.Text = xe.GetAttribute("RemoteDir").Trim();
                    
                    // Only the exact text "1" checks the box; "true" or "0" leave it unchecked.
                    if(xe.GetAttribute("SaveRoot").Trim()=="1")
                        checkbox_saveroot.Checked=true;
                    else
                        checkbox_saveroot.Checked = false;
                    
                   if(xe.GetAttribute("OpenFile").Trim()=="1")
                       checkbox_dzfile.Checked = true;
                    else
                        checkbox_dzfile.Checked =false;

                 

                   if (xe.GetAttribute("DelSorceFile").Trim() == "1")
                       checkbox_senddel.Checked = true;
                   else
                       checkbox_senddel.Checked = false;

                   txt_RemoteMethod.Text = xe.GetAttribute("RemoteMethod").Trim();
                    txt_LocalBuffer.Text = xe.GetAttribute("LocalBuffer").Trim();
                   txt_TaskErrorStop.Text = xe.GetAttribute("TaskErrorStop").Trim();
                    txt_CheckType.Text = xe.GetAttribute("CheckType").Trim();
                   txt_RemoteCheckMethod.Text = xe.GetAttribute("RemoteCheckMethod").Trim();
                    txt_CheckON.Text = xe.GetAttribute("CheckON").Trim();
                    txt_ReConnectTime.Text = xe.GetAttribute("ReConnectTime").Trim();

                    textBox1.Text = xe.GetAttribute("SourceDir").Trim();
                   

                }
            }


            // Runs btn_Next_Click with the loaded values; if a check fails, its message box still
            // appears and the form stays open.
            if (Program.ExeDisplay == "false")
            {

                btn_Next_Click(null, null);
            }
        }


        #region 根据funid获取xml段落
        /// <summary>
        /// 根据funid获取xml段落
        /// </summary>
        private XmlElement getxml()
        {
            // Returns the first element whose Id matches FunID, or null when none matches or
            // anything fails.
            string reVal="";
            XmlElement funElement = null;
            try
            {
            // Each list entry is one element's XML as text; it is parsed separately below.
            ArrayList funList = _remoteobj.GetAllXmlElement(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), "para",ref reVal);

            for (int i = 0; i < funList.Count; i++)
            {


                XmlDocument doc = new XmlDocument();

                // A fresh XmlDocument per entry, so the returned element belongs to its own
                // document.
                doc.LoadXml(funList[i].ToString());



                XmlElement xeback = doc.DocumentElement;


                string funid = xeback.GetAttribute("Id");
                // Both sides are trimmed, so " 3 " matches "3". The comparison is otherwise exact
                // and case-sensitive.
                if (funid.Trim() == Program.propara.FunID.Trim())
                {
                    funElement = xeback;
               
                    break;
                }
            } 
            }
            catch (System.Exception ex)
            {
                // Any failure is logged under the user id and null is returned. This includes a
                // null _remoteobj, a null list or malformed XML; callers then take the create path
                // or keep the defaults.
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.ToString(), Program.propara.UserId);

            }
        

            return funElement;
        }
        #endregion

        #region 设置控件状态
        /// <summary>
        /// 设置控件状态
        /// </summary>
        private void SetCtlValue(Control ctl, string InitValue, string RelevValue)
        {
            // A non-empty ".relev" wins and disables the control. For example, init "8080" and
            // relev "9000" give "9000", locked; init "8080" and relev "" give "8080", editable.
            if (RelevValue.Trim() != "")
            {
                ctl.Text = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                ctl.Text = InitValue.Trim();
        }

        /// <summary>
        /// Same priority rule as SetCtlValue, then only "1" checks the box. For example, relev ""
        /// and init "1" give checked and enabled; relev "0" gives unchecked and disabled.
        /// </summary>
        private void SetCheckBoxCtlValue(CheckBox ctl, string InitValue, string RelevValue)
        {
            string val = "0";
            if (RelevValue.Trim() != "")
            {
                val = RelevValue.Trim();
                ctl.Enabled = false;
            }
            else
                val = InitValue.Trim();

            if (val == "1")
                ctl.Checked = true;
            else
                ctl.Checked = false;
        }

        /// <summary>
        /// Same priority rule, then the chosen value is split on the separator and each trimmed
        /// part is appended. An empty value adds nothing.
        /// </summary>
        private void SetListCtlValue(ListBox listctl, string InitValue, string RelevValue)
        {
            string val = "";
            if (RelevValue.Trim() != "")
            {
                val = RelevValue.Trim();
                listctl.Enabled = false;
            }
            else
                val = InitValue.Trim();
            string[] vals = val.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < vals.Length; i++)
            {
                listctl.Items.Add(vals[i].Trim());
            }


        }
        #endregion

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Only a new task is rolled back, by deleting both the .zaltaTo.Task file and its
            // .zaltaTo.Task.Para file. In edit mode the existing task files are kept. Without a
            // service connection nothing is deleted, but "cancel" is still written.
            if (Program.propara.RunFlag != "edit" && _remoteobj != null)
            {

                string reVal="";
                _remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task"), ref reVal);
                _remoteobj.DelFile(Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para"), ref reVal);
            }
            // Written in every case, whether or not anything was deleted.
            Console.Write("cancel");
            this.Close();
        }

        /// <summary>
        /// Adds the source path typed in textBox1 to the list unless it is empty or already listed.
        /// </summary>
        private void btn_adddir_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "")
                return;
            // Contains compares the trimmed text exactly, so "D:\a" and "d:\a" count as different
            // entries.
            if (list_file.Items.Contains(textBox1.Text.Trim()))
                return;


            list_file.Items.Add(textBox1.Text.Trim());


        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, so nothing is removed then.
        /// </summary>
        private void btn_deldir_Click(object sender, EventArgs e)
        {
            if (list_file.SelectedIndex < 0)
                return;

            list_file.Items.RemoveAt(list_file.SelectedIndex);

        }

        /// <summary>
        /// Opens RemoteDirForm on the client IP to pick the source directory. Both the IP and the
        /// port box must be non-empty first.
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
            // The directory browser is given the central service port, not the value in txt_port.
            remoteform.port = Program.propara.CenterRemoteServicePort.Trim();
            remoteform.ShowDialog();
            // Only the first chosen path is used; if the dialog returns none, textBox1 keeps its
            // text.
            if (remoteform.pathlist.Count > 0)
            {
                textBox1.Text = remoteform.pathlist[0].ToString().Trim();
            }
        }

        /// <summary>
        /// Same as btn_looksource_Click but browses on the server IP and fills the target path.
        /// </summary>
        private void btn_lookremote_Click(object sender, EventArgs e)
        {

            if (combox_remote.Text.Trim() == "")
            {
                MessageBox.Show("请选择服务端IP!", "信息提示");
                return;
            }



            if (txt_port.Text.Trim() == "")
            {
                MessageBox.Show("请填写端口号!", "信息提示");
                return;
            }

            // Shows the server IP in a message box before the browser opens.
            MessageBox.Show(combox_remote.Text.Trim());
            RemoteDirForm remoteform = new RemoteDirForm();
            remoteform.ip = combox_remote.Text.Trim();
            remoteform.port = Program.propara.CenterRemoteServicePort.Trim();
            remoteform.ShowDialog();
            if (remoteform.pathlist.Count > 0)
            {
                txt_remotepath.Text = remoteform.pathlist[0].ToString().Trim();
          
            }
        }

        /// <summary>
        /// Also raised by pic_up. Writes a fixed step-back token and closes without saving
        /// anything.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            Console.Write("upstep[1*sp*1]EvneDor.exe[1*sp*1]edit");
            this.Close();
        }

        private void txt_remotepath_TextChanged(object sender, EventArgs e)
        {

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Opens SelectFilesForm on the client IP and source directory. When it reports ok == 1,
        /// the list is replaced by the checked items; any other result leaves the list unchanged.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("请选择源目录!","提示");
                return;
            }
            SelectFilesForm sff = new SelectFilesForm();
            sff.masterip = combox_master.Text.Trim();
            sff.sourcepath = textBox1.Text.Trim();
            sff.ShowDialog();
            if (sff.ok == 1)
            {
                list_file.Items.Clear();
                for (int i = 0; i < sff.checkedListBox1.CheckedItems.Count; i++)
                {
                    list_file.Items.Add(sff.checkedListBox1.CheckedItems[i].ToString());
                }
            }


            

        }


        /// <summary>
        /// Drag state for moving the borderless form by its header panel, set in panel1_MouseDown
        /// and cleared in panel1_MouseUp.
        /// </summary>
        private bool isMouseDown = false;
        private Point FormLocation;     //Form的location
        private Point mouseOffset;      //鼠标的按下位置


        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Lab_ModTitle_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The three footer images swap to their _2 image while the cursor moves over them and back
        /// to _1 when it leaves.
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
        /// Only the left button starts a drag. Both positions are in screen coordinates, so moving
        /// the form does not shift the reference point.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)//鼠标在标题栏上点下时移动窗口代码
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = this.Location; //记住窗口位置
                mouseOffset = Control.MousePosition;//记住鼠标按下的位置
            } 
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// New location = start location plus cursor movement since the press. For example, a form
        /// at (100,100) pressed at (300,150) with the cursor now at (320,140) gives an offset of
        /// (-20,10) and a location of (120,90).
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int xOffset = 0;    //记住窗口偏移位置的坐标
            int yOffset = 0;

            if (isMouseDown)
            {
                Point pt = Control.MousePosition;
                xOffset = mouseOffset.X-pt.X;
                yOffset = mouseOffset.Y-pt.Y;
                this.Location = new Point(FormLocation.X - xOffset, FormLocation.Y - yOffset);
            }
        }

    }
}
