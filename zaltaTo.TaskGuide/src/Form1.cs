/*
 * Runs a wizard that creates or edits a task: the user picks an engine and a task name, then each
 * configured step runs in turn as an external program. Form1_Load fills the engine list from the
 * remote service, leaving out names in the removal list, and fills in fields for edit or start
 * mode. btn_Next_Click checks for a duplicate task name, then starts RunSteps on a worker thread.
 * RunSteps copies in templates, collects the engine's steps and builds each step's argument string
 * through GetUiParaValueOutXml. It launches each step and moves forward, back or stops by the
 * reply the step prints, then runs TaskFinish.exe. All methods share the settings in
 * Program.propara, which the constructor sets.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using brasaRia;
using zaltaToimg;
using zaltaToseparate;
using zaltaToProPara;
using LogProcessCenter;
using System.Xml;

namespace zaltaTo.TaskGuide
{
    public partial class Form1 : Form
    {
        XmlOpClass xmlop = new XmlOpClass();
        CommClass comm = new CommClass();
        /// <summary>
        /// Used to list the user's existing tasks and to launch steps whose ExeDisplay is false.
        /// </summary>
        Comm RunNullExe = new Comm();

        /// <summary>
        /// Supplies the skin images, fonts and icon that Form1_Load and the hover handlers copy
        /// onto this form's controls.
        /// </summary>
        ImgForm img = new ImgForm();
        /// <summary>
        /// Every other method reads Program.propara, so it is assigned here before
        /// InitializeComponent and before Load can fire.
        /// </summary>
        public Form1(ProParaClass _TaskPara,bool _Load)
        {
            Program.propara = _TaskPara;
            InitializeComponent();
            // RunSteps runs on a worker thread and reads controls on this form. With this check
            // off, WinForms does not throw for those reads; it changes and closes the form through
            // Invoke, on the UI thread.
            CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// Closes the wizard without running any step.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Copies the skin onto the form, loads the engine names and, in edit or start mode, fills
        /// in the name and engine.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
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
            pic_next.Image = img.pic_next_1.Image;
            pic_cancel.Image = img.pic_cancel_1.Image;
            this.Icon = img.logoico.Icon;
            this.ControlBox = false;
            com_standard.Items.Clear(); string error = "";
            // If no service is returned, the engine list below becomes empty instead of being
            // queried.
            RemoteService _remoteobj =
                Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP,
                Program.propara.CenterRemoteServicePort, ref error);
            // Each returned item is an XML string whose root carries a Name attribute; the folder
            // searched is the current user's sPackage\sPackage under the center root path.
            ArrayList engines = _remoteobj == null ? new ArrayList() : _remoteobj.ErgodicToString(Program.propara.CenterAppRootPath
                                                            + "\\Data\\User\\" + Program.propara.UserId+"\\sPackage\\sPackage", "config","sp", ref error);

            // Any error text from the remote calls closes the form before the list is used.
            if (error.Trim() != "")
            {
                MessageBox.Show("加载引擎数据错误!"+error, "信息提示");
                Close();
            }
            else
            {
                string fileParaTxt = "";
                // The removal list is read from the Admin user's folder for every user; "a,,b"
                // splits to ["a","b"], since empty entries are dropped.
                fileParaTxt = _remoteobj.ReadFileTxt(Path.Combine(Program.propara.CenterAppRootPath,"Data\\User\\Admin\\sPackage\\sPackageRemove"), ref error);
                string[] remove = fileParaTxt.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < engines.Count; i++)
                {
                    XmlDocument xd = new XmlDocument();
                    xd.LoadXml(engines[i].ToString());
                    XmlElement xe = xd.DocumentElement;
                    // Engines named in the removal list are left out of the combo box.
                    if (checkremove(remove, xe.GetAttribute("Name")))
                    {
                        continue;
                    }
                    com_standard.Items.Add(xe.GetAttribute("Name"));
                }
               
                // In edit mode TaskName is the task's name, and the engine is read back from the
                // Engine attribute of /config in that task's file.
                if (Program.propara.RunFlag.Trim() == "edit")
                {
                    txt_name.Text = Program.propara.TaskName.Trim();
                    string tasklabel = Program.propara.CenterAppRootPath
                                                            + "\\Data\\User\\"+ Program.propara.UserId+"\\Task\\"
                        + txt_name.Text.Trim()+".zaltaTo.Task";
                    com_standard.Text = _remoteobj.GetattributeValue(tasklabel, "/config", new string[] { },
                        "Engine", ref error);
                }
                // In start mode TaskName holds an engine name, so it preselects the engine instead
                // of filling the name box.
                if (Program.propara.RunFlag.Trim() == "start")
                {
                    com_standard.Text = Program.propara.TaskName;
                }

                txt_name.Focus();
            }
           

        }

        /// <summary>
        /// Linear scan with both sides trimmed and compared case-sensitively; an empty list returns
        /// false.
        /// </summary>
        bool checkremove(string[] removelist,string sp)
        {
            bool found = false;
            for (int i = 0; i < removelist.Length; i++)
            {
                if (removelist[i].Trim() == sp.Trim())
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        private void btn_add_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void btn_del_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Outside edit mode, refuses a name already in the user's task list, then runs the steps
        /// off the UI thread.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            string error = "";
            if (Program.propara.RunFlag.Trim() != "edit")
            {
                    string[] taskList = RunNullExe.GetTaskList(Program.propara.UserId, ref error);
                    for (int i = 0; i < taskList.Length; i++)
                    {
                        // The first field of each entry is the task name; the match ignores case
                        // and surrounding spaces, so "Task1" collides with "task1 ".
                        string[] taskinfo = taskList[i].Trim().Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                        if (taskinfo[0].Trim().ToLower() == txt_name.Text.Trim().ToLower())
                        {
                            MessageBox.Show("对不起，有相同任务名称,请更换任务名称!", "提示");
                            return;
                        }
                       
                    }
            }
            // RunSteps blocks while each step process runs, so it is given its own thread.
            Thread runtask = new Thread(new ThreadStart(RunSteps));
            runtask.Start();
        }

        /// <summary>
        /// Drives the step sequence for one task, then closes the form in every path that returns
        /// or ends the loop.
        /// </summary>
        private void RunSteps()
        {
            string error = "";
            // The button text is set to the finish text only after all steps complete; in that
            // case this pass just rewrites the marker file and closes.
            if (btn_Next.Text == "完成(&F)")
            {
                if(File.Exists(Path.Combine(Path.Combine(Application.StartupPath,"log"),"create.task")))
                    File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "log"), "create.task"));
                // log\create.task under the startup folder is recreated with the text "create" as
                // a completion marker.
                File.WriteAllText(Path.Combine(Path.Combine(Application.StartupPath, "log"), "create.task"), "create");
                
                this.Invoke((MethodInvoker)delegate { Close(); }); return;
            }

            // Both checks show a message and return before the form is hidden, so the user can
            // correct the input.
            if (com_standard.Text.Trim() == "")
            {
                MessageBox.Show("请选择引擎!", "信息提示");
                return;
            }
            if (txt_name.Text.Trim() == "")
            {
                MessageBox.Show("请添加任务名称!", "信息提示"); return;
            }
            // The form is hidden through Invoke while the step programs run.
            this.Invoke((MethodInvoker)delegate { this.Visible = false; });
            error = "";
             RemoteService _remoteobj =
                Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP ,
                Program.propara.CenterRemoteServicePort, ref error);
            string paraFile = Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Task\\" +
                    txt_name.Text.Trim() + ".zaltaTo.Task.Para";
            string taskFile = Program.propara.CenterAppRootPath + "\\Data\\User\\" + Program.propara.UserId + "\\Task\\" +
                txt_name.Text.Trim() + ".zaltaTo.Task";
            // Only a new task copies in the templates, overwriting any existing files:
            // telroRo.Para becomes the para file and the chosen engine becomes the task file.
            if (Program.propara.RunFlag.Trim() == "start")
            {
                _remoteobj.CopyFile(
                    Program.propara.CenterAppRootPath + "\\Config\\telroRo.Para",
                    paraFile,
                    true, ref error);
                _remoteobj.CopyFile(
                    Program.propara.CenterAppRootPath + "\\Config\\" + com_standard.Text.Trim(),
                    taskFile,
                    true, ref error);
            }

            error = "";
            // Each element under config in the task file comes back as an XML string.
            ArrayList _config = _remoteobj.GetAllXmlElement(taskFile, "config", ref error);
            if (error.Trim() != "")
            {
                MessageBox.Show(error, "信息提示-2");
                this.Invoke((MethodInvoker)delegate { Close(); });
                return;
            }
            // Only elements with a non-empty Mod attribute become steps; their file order is kept.
            ArrayList listtask = new ArrayList();
            for (int i = 0; i < _config.Count; i++)
            {
                XmlDocument xd = new XmlDocument();
                xd.LoadXml(_config[i].ToString());
                XmlElement xe = xd.DocumentElement;
                string funId = xe.GetAttribute("Mod");
                if (funId.Trim()=="")
                    continue;
                listtask.Add(xe);
            }
            int ii = 0;
            string runtype = Program.propara.RunFlag.Trim();
            string reply = "";
            
            while (ii < listtask.Count)
            {
                XmlElement step = (XmlElement)listtask[ii];
                
                
                string ExecFile = "";
                string ExeDisplay = "";
                string FunId = "";
                string ModPara = "";
                // Fills ExecFile, ExeDisplay, FunId and ModPara through the ref arguments; any
                // error ends the loop.
                string uiPara = GetUiParaValueOutXml(_remoteobj, step, paraFile, ref ExecFile, ref  ExeDisplay, ref  FunId, ref  ModPara, ref error);
                if (error.Trim() != "")
                {
                    MessageBox.Show(error, "信息提示");
                    break;
                }
                // Format is IP[2*sp*2]remote port[2*sp*2]root path[2*sp*2]service port.
                string connection = Program.propara.CenterServiceIP + "[2*sp*2]" + Program.propara.CenterRemoteServicePort +
                    "[2*sp*2]" + Program.propara.CenterAppRootPath
                                                            + "[2*sp*2]" + Program.propara.CenterServicePort;
                // Each step runs as edit if the para file already has a fun with its Id, otherwise
                // as start, whatever RunFlag is.
                string find = GetFindRelevAttributeValues(_remoteobj, paraFile, FunId, "Id");
                if (find.Trim() == FunId.Trim())
                {
                    runtype = "edit";
                }
                else runtype = "start";
                // A hidden step is not launched while the last reply holds [1*sp*1], such as an
                // upstep reply; that reply is then handled again below.
                if (ExeDisplay.Trim().ToLower() == "false" && reply.IndexOf("[1*sp*1]") < 0)
                {
                    reply = RunNullExe.ExecProcess(runtype + "[1*sp*1]" + com_standard.Text.Trim() + "[1*sp*1]"
                        + this.Text + "[1*sp*1]" 
                        + txt_name.Text.Trim() + "[1*sp*1]" + Program.propara.UserId + "[1*sp*1]" + FunId
                        + "[1*sp*1]" + connection+ "[1*sp*1]" + uiPara + "[1*sp*1]" + ExeDisplay, ModPara);
                }

                // A shown step is launched directly. Spaces in connection become " " so the path
                // stays one argument: a b becomes a" "b and is read back as "a b". uiPara already
                // has its spaces replaced with [empty].
                if (ExeDisplay.Trim().ToLower() == "true")
                {
                    connection = connection.Replace(" ", "\" \"");
                    reply = ExecProcess(ExecFile, runtype + "[1*sp*1]" + com_standard.Text.Trim() + "[1*sp*1]" + this.Text
                        + "[1*sp*1]" + txt_name.Text.Trim()
                        + "[1*sp*1]" + Program.propara.UserId + "[1*sp*1]" + FunId + "[1*sp*1]" + connection + "[1*sp*1]" + uiPara + "[1*sp*1]" + ExeDisplay);
                }

                // A step's standard output is its reply. "complete" or "edit" moves to the next
                // step. "cancel" stops the run, and for a new task it deletes the two files copied
                // in at the start. "upstep[1*sp*1]x[1*sp*1]edit" steps back one. No reply at all (a
                // failed launch or save, or a first step whose ExeDisplay is neither true nor
                // false) stops the run; any other reply leaves ii unchanged, so the same step runs
                // again.
                if (reply.Trim() == "complete" || reply.Trim() == "edit")
                {
                    ii++;
                }
                else
                    if (reply.Trim()== "cancel")
                    {
                        if (Program.propara.RunFlag.Trim() == "start")
                        {
                            _remoteobj.DelFile(taskFile, ref error);
                            _remoteobj.DelFile(paraFile, ref error);
                        }
                        break;
                    }
                    else if (reply.Trim() == "")
                        break;
                    else
                    {
                        string[] replyFields = reply.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
                        if (replyFields.Length == 3)
                        {
                            if (replyFields[0].Trim() == "upstep" && replyFields[2].Trim() == "edit")
                            {
                                // An upstep at the first step clears the reply, so the first step
                                // runs again with nothing carried over.
                                if (ii > 0) ii--; else reply = "";
                            }
                        }
                    }
            }
            string arg_format = "";
            // Only a run that passed every step, with at least one step, reaches the finish
            // program; an empty step list just closes.
            if (ii == listtask.Count && ii!=0)
            {
                this.Invoke((MethodInvoker)delegate { btn_Next.Text = "完成(&F)"; });
                // Unlike the per-step connection string, this one has no service port.
                arg_format = Program.propara.CenterServiceIP + "[2*sp*2]" + Program.propara.CenterRemoteServicePort +
                    "[2*sp*2]" + Program.propara.CenterAppRootPath;
                arg_format = arg_format.Replace(" ", "\" \"");
                string finishExe = Application.StartupPath + "\\bin\\" + "TaskFinish.exe";
                // TaskFinish.exe receives the task's RunFlag rather than a per-step run type, and
                // the literal ttt sits in the step-id slot.
                string finishReply = ExecProcess(finishExe, Program.propara.RunFlag.Trim() + "[1*sp*1]" + com_standard.Text.Trim() + "[1*sp*1]"
                    + this.Text + "[1*sp*1]" + txt_name.Text.Trim() + "[1*sp*1]" + Program.propara.UserId + "[1*sp*1]ttt[1*sp*1]" 
                    + arg_format);
                // The marker is written only when the finish program prints complete.
                if (finishReply.Trim() == "complete")
                {
                    if (File.Exists(Path.Combine(Path.Combine(Application.StartupPath, "log"), "create.task")))
                        File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "log"), "create.task"));
                    File.WriteAllText(Path.Combine(Path.Combine(Application.StartupPath, "log"), "create.task"), "create");
                }
                this.Invoke((MethodInvoker)delegate { Close(); });
                return;
            }
            // A cancel, an empty reply or a step error ends here, with no marker written.
            this.Invoke((MethodInvoker)delegate { Close(); });
        }
        /// <summary>
        /// Looks up the step's Mod in Config\funLibrary for ExecFile and Para. It then builds an
        /// attribute string: Para "a*b", ParaMemo "A[1*sp*1]B" and ModTitle "T" give
        /// &lt;uipara[empty]a.memo=[mark]A[mark][empty]b.memo=[mark]B[mark][empty]ModTitle=[mark]T[mark][empty][empty]/&gt;.
        /// </summary>
        private string GetUiParaValueOutXml(RemoteService _remoteobj, XmlElement xe, string TaskParaFile, 
            ref string _ExecFile, ref string _ExeDisplay, ref string _FunId, ref string _ModPara,ref string error)
        {
            string _backpara = "";
            string _mod = xe.GetAttribute("Mod"),
                   _initvalue = xe.GetAttribute("ParaInitValue"),
                   _relevvalue = xe.GetAttribute("RelevPara"),
                   _label = xe.GetAttribute("ParaMemo");
            string _id = xe.GetAttribute("Id");
            string _exedisplay = xe.GetAttribute("ExeDisplay");
            string _execfile = _remoteobj.GetattributeValue(
                Program.propara.CenterAppRootPath
                                                            + "\\Config\\funLibrary", "/module/mod[@Id=\"{0}\"]", new string[] { _mod },
                "ExecFile", ref error);
            // On a lookup error the tag text is appended and an empty string returned; the ref
            // outputs keep their incoming values.
            if (error.Trim() != "")
            {
                error = error + "信息提示-3";
                return _backpara;
            }
            string _parastr = _remoteobj.GetattributeValue(
                Program.propara.CenterAppRootPath
                                                            + "\\Config\\funLibrary"
                , "/module/mod[@Id=\"{0}\"]", new string[] { _mod },
                "Para", ref error);

            if (error.Trim() != "")
            {
                error = error + "信息提示-4";
                return _backpara;
            }
            _backpara = "<uipara[empty]";
            // RelevPara entries are separated by [1*sp*1] and each is
            // name[2*sp*2]funId[2*sp*2]attribute. "x[2*sp*2]f2[2*sp*2]Val" adds x.relev holding
            // attribute Val of fun f2 from the para file. Entries with fewer than three fields are
            // skipped.
            if (_relevvalue.Trim() != "")
            {
                string[] _relevarr = _relevvalue.Trim().Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < _relevarr.Length; i++)
                {
                    string[] _relevarrValue = _relevarr[i].Trim().Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                    if (_relevarrValue.Length >= 3)
                    {
                        string _findrelev = GetFindRelevAttributeValues(_remoteobj, TaskParaFile, _relevarrValue[1].Trim(), _relevarrValue[2]);
                        _backpara = _backpara + _relevarrValue[0].Trim() + ".relev=[mark]" + _findrelev + "[mark][empty]";
                    }
                }
            }
            if (_label.Trim() != "" && _parastr.Trim()!="")
            {
                string[] _paraarr = _parastr.Trim()
                    .Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                // This split keeps empty entries so the i-th label still pairs with the i-th
                // parameter name; a name with no label gets an empty one.
                string[] _labelarr = _label.Trim().Split(new string[] { "[1*sp*1]" }, StringSplitOptions.None);
                for (int i = 0; i < _paraarr.Length; i++)
                {
                    _backpara = _backpara + _paraarr[i].Trim() + ".memo=[mark]" + (i < _labelarr.Length ? _labelarr[i].Trim() : "") + "[mark][empty]";
                }
            }
            if (_initvalue.Trim() != "" && _parastr.Trim() != "")
            {
                string[] _paraarr = _parastr.Trim()
                    .Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                string[] _initarr = _initvalue.Trim()
                    .Split(new string[] { "[1*sp*1]" }, StringSplitOptions.None);
                // Too few initial values only brings up a warning; the loop below still runs.
                if (_initarr.Length < _paraarr.Length)
                {
                    MessageBox.Show("模块:" + _mod + " 在任务引擎ParaListValues配置错误.","提示");
                }
                // A name with no initial value gets an empty one.
                for (int i = 0; i < _paraarr.Length; i++)
                {
                    _backpara = _backpara + _paraarr[i].Trim() + ".init=[mark]" + (i < _initarr.Length ? _initarr[i].Trim() : "") + "[mark][empty]";
                }
            }
            string _title = xe.GetAttribute("ModTitle");
            if (_title.Trim() != "")
            {
                _backpara = _backpara + "ModTitle=[mark]" + _title.Trim() + "[mark][empty]";
            }
            // Turning spaces into [empty] keeps the whole string one command-line argument.
            _backpara = _backpara.Replace(" ", "[empty]") + "[empty]/>";

            // Step programs are resolved under the bin folder beside the application.
            _execfile = Application.StartupPath + "\\bin\\" + _execfile;
            _ExeDisplay = _exedisplay.Trim();
            _ExecFile = _execfile;
            _FunId = _id.Trim();
            _ModPara = _parastr.Trim();
            return _backpara;
        }
        /// <summary>
        /// Returns the named attribute of /para/fun with the given Id, or "" on any error. RunSteps
        /// calls it with "Id" to test whether a fun exists.
        /// </summary>
        private string GetFindRelevAttributeValues(RemoteService _remoteobj, string TaskParaFile, string id, string FindFileds)
        {
            string _find = "";
            string error = "";
            _find = _remoteobj.GetattributeValue(TaskParaFile,
                "/para/fun[@Id=\"{0}\"]", new string[] { id }, FindFileds, ref error);
            if (error.Trim() != "")
            {
                return "";
            }
            return _find;
        }

        /// <summary>
        /// Runs a program and returns everything it wrote to standard output. After any exception,
        /// shown in a message box, it returns "", which RunSteps treats as a stop.
        /// </summary>
        private string ExecProcess(string ExecFile,string Arguments)
        {
            string result = "";
            try
            {
                Process p = new System.Diagnostics.Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.FileName = Path.GetFullPath(ExecFile);
                p.StartInfo.CreateNoWindow = false;
                // Mono reads the arguments with shell rules, which drop an unquoted "\".
                p.StartInfo.Arguments = Type.GetType("Mono.Runtime") != null ? Arguments.Replace("\\", "\\\\") : Arguments;
                p.Start();
                // Read to the end before waiting, so a step that writes more than the pipe holds
                // does not block.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                result = output;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "信息提示-7");
            }
            return result;
        }
        private void btn_help_Click(object sender, EventArgs e)
        {
        }

        private void btn_Cancel_Click_1(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The four hover handlers switch between the normal and highlighted images from img.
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
        /// <summary>
        /// Drag state: the form and mouse positions are captured at the left-button press, and
        /// panel1's move handler offsets from them.
        /// </summary>
        bool isMouseDown = false;
        Point FormLocation,     //form的location
                mouseOffset;    //鼠标的按下位置

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)  //如果左键按下
            {
                isMouseDown = true;
                FormLocation = this.Location;    //form的location
                mouseOffset = Control.MousePosition; //鼠标的按下位置
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// Pressed at (100,100) with the form at (50,50), and the mouse now at (130,90), gives
        /// _x=-30 and _y=10, so the form moves to (80,40).
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            int _x = 0;
            int _y = 0;
            if (isMouseDown)    //如果鼠标左键按下
            {
                Point pt = Control.MousePosition;
                //计算窗体移动的距离
                _x = mouseOffset.X - pt.X;
                _y = mouseOffset.Y - pt.Y;
                this.Location = new Point(FormLocation.X - _x, FormLocation.Y - _y);
            }
        }

        /// <summary>
        /// Lets through only ASCII digits, A-Z, a-z and backspace (8); every other key is marked
        /// handled and dropped, matching label3's rule.
        /// </summary>
        private void txt_name_KeyPress(object sender, KeyPressEventArgs e)
        {
            int keyKey = e.KeyChar;

            if ((keyKey >= 48 && keyKey <= 57) ||
                (keyKey >= 65 && keyKey <= 90) ||
                (keyKey >= 97 && keyKey <= 122) ||
                (keyKey == 8))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}
