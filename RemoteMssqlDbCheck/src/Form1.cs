/*
 * Runs one wizard page that compares a standby SQL Server with a production server and can build
 * matching databases on the standby. Form1_Load fills the connection fields once from
 * Program.UiParaOuterXml, and every handler later reads those fields. Ticking checkBox2 enables
 * the check button. A check that finds missing databases enables btn_create, which records
 * production file paths in db.log (MasterCopy) and then creates databases on the standby from that
 * file (RemoteCreate). All queries go through the static local.master_conn string, which each
 * helper overwrites before it builds a new local. The Next, Cancel and Previous handlers write a
 * token to standard output and close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using zaltaToseparate;
using brasaRia;
using zaltaToimg;


namespace MssqlPara
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Both points are captured on a left-button press on panel1; panel1_MouseMove moves the
        /// form by the cursor's travel since that press.
        /// </summary>
        private Point FormLocation;     //form的location
        private Point mouseOffset;      //鼠标的按下位置
        /// <summary>
        /// Stays null if GetRemoteService could not reach the central service; btn_Cancel_Click
        /// then skips its remote deletions.
        /// </summary>
        RemoteService _remoteobj = null;

        /// <summary>
        /// Filled once in Form1_Load from the "*.relev" attributes. The check, MasterCopy and
        /// RemoteCreate read these fields and never write them.
        /// </summary>
        string MasterIp = "";
        string RemoteIp = "";
        string Port = "";
        string Instance = "";
        string User = "";
        string Pwd = "";
        string Dblist = "";
        string SavePath = "";


        /// <summary>
        /// Source of the images, fonts and texts copied onto this form's controls; the hover
        /// handlers swap between its _1 and _2 images.
        /// </summary>
        ImgForm img = new ImgForm();         //包含panel的form
        /// <summary>
        /// True only between a left-button press and release on panel1, so moving the mouse without
        /// pressing does not drag the form.
        /// </summary>
        private bool isMouseDown = false;
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Also runs on a pic_next click, and Form1_Load calls it with null arguments in hidden
        /// mode.
        /// </summary>
        private void btn_Next_Click(object sender, EventArgs e)
        {
            // In edit mode the trimmed RunFlag ("edit") is written; every other mode writes
            // "complete".
            if (Program.propara.RunFlag == "edit")
            {
                Console.Write(Program.propara.RunFlag.Trim());
            }
            else { 
                Console.Write("complete");
            }
            this.Close();
                
        }
        private void Form1_Load(object sender, EventArgs e)
        {

            pic_logo.Image = img.pic_logo.Image;

            //panel样式

            panel1.BackgroundImage = img.pic_top.Image;
            panel2.BackgroundImage = img.pic_center.Image;
            panel5.BackgroundImage = img.pic_button.Image;


            //lab样式
            Lab_ModTitle.Font = img.lab_title.Font;
            Lab_ModTitle.ForeColor = img.lab_title.ForeColor;

            //信息提示
            lab_exit.Text = img.lab_exit.Text.Trim();
            lab_exit.Font = img.lab_exit.Font;
            lab_exit.ForeColor = img.lab_exit.ForeColor;
            pic_exit.Image = img.pic_exit.Image;
            //右下角图片
            pic_up.Image = img.pic_up_1.Image;//上一步
            pic_next.Image = img.pic_next_1.Image;//下一步
            pic_cancel.Image = img.pic_cancel_1.Image;//取消
            this.Icon = img.logoico.Icon;

            //显示图标
            if (Program.ExeDisplay.Trim() == "false")
            {
                // In hidden mode the form also leaves the taskbar, and the end of Form1_Load then
                // finishes the page without any check.
                this.Hide();
                this.ShowInTaskbar = false;
            }

            string error = "";
            // The message written to error is not inspected here; failure only shows as a null
            // _remoteobj.
            _remoteobj = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

            // Production and standby share Instance, User, Pwd and Port. Dblist holds database
            // names joined by userapp_sp1, and SavePath is the standby folder for data files.
            MasterIp = Program.UiParaOuterXml.GetAttribute("MasterIp.relev");
            RemoteIp = Program.UiParaOuterXml.GetAttribute("RemoteIp.relev");
            Port = Program.UiParaOuterXml.GetAttribute("Port.relev");
            Instance = Program.UiParaOuterXml.GetAttribute("Instance.relev");
            User = Program.UiParaOuterXml.GetAttribute("User.relev");
            Pwd = Program.UiParaOuterXml.GetAttribute("Pwd.relev");
            Dblist = Program.UiParaOuterXml.GetAttribute("Dblist.relev");
            SavePath = Program.UiParaOuterXml.GetAttribute("SavePath.relev");

            
            // Runs only after the fields are loaded and finishes the page at once, as if Next had
            // been clicked.
            if (Program.ExeDisplay.Trim() == "false")
            {
                btn_Next_Click(null, null);
            }
            
           

           
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Only outside edit mode, the task file and its .Para file are removed on the central
            // service through _remoteobj, when it was reached.
            if (Program.propara.RunFlag != "edit" && _remoteobj != null)
            {
                string error = "";
                // Example: CenterAppRootPath "C:\App", UserId "7" and TaskName "t1" give
                // "C:\App\Data\User\7\Task\t1.zaltaTo.Task"; the second path adds ".Para".
                string tarfilepath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task");
                string sDecfile = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + Program.propara.UserId + "\\Task\\" + Program.propara.TaskName + ".zaltaTo.Task.Para");
                // A failure only fills error, which is not read, so the second deletion is still
                // attempted.
                _remoteobj.DelFile(tarfilepath, ref error);
                _remoteobj.DelFile(sDecfile, ref error);
            }
             // Written in every mode, including edit mode. pic_cancel, pic_exit and lab_exit
             // clicks also end here.
             Console.Write("cancel");         
             this.Close();

        }

        private void btn_add_Click(object sender, EventArgs e)
        {
           
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 检测备机数据库环境
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_conntest_Click(object sender, EventArgs e)
        {

            string dbserver ="";
            

            // The fields are checked in the order remote IP, port, user, password; the first empty
            // one is reported in a message box and nothing is queried.
            if (RemoteIp.Trim() == "")
            {
                MessageBox.Show("请选择远程IP!","信息提示");
            }
            else
            {
                dbserver = RemoteIp.Trim() + (Instance.Trim() == "" ? "" : "\\" + Instance.Trim());
                if (Port.Trim() == "")
                {
                    MessageBox.Show("请填写端口号!", "信息提示");
                }
                else if (User.Trim() == "")
                {
                    MessageBox.Show("请填写数据库用户名!", "信息提示");
                }
                 else if (Pwd.Trim() == "")
                {
                    MessageBox.Show("请填写数据库密码!", "信息提示");
                }
                 else
                 {

                     // Names of every database on the standby. If the query fails, the error is
                     // shown and the list is empty, so every listed database then counts as
                     // missing.
                     System.Collections.ArrayList remote_list = GetSQLServerDBList(dbserver, User.Trim(), Pwd.Trim());
                     string[] rsav_dblist = Dblist.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                     bool flag = false;
                     // ArrayList.IndexOf compares strings exactly, with case. flag becomes true as
                     // soon as one listed name is not on the standby.
                     for (int i = 0; i < rsav_dblist.Length; i++)
                     {
                         if (remote_list.IndexOf(rsav_dblist[i].Trim()) < 0)
                         {
                             flag = true;
                             break;
                         }
                     }
                     if (flag)
                     {
                         string dbname;
                         System.Collections.ArrayList remotedbfilepathlist;
                         for (int i = 0; i < rsav_dblist.Length; i++)
                         {
                             dbname = rsav_dblist[i].Trim();
                             remotedbfilepathlist = GetSQLServerDBDataFilePath(dbserver.Replace(RemoteIp.Trim(), MasterIp.Trim()), User, Pwd, dbname);
                             // sysfiles lists data and log files together. GreateSQLServerDB only
                             // creates one primary file plus log files, so more than two files
                             // stops the check, and btn_create keeps its current state.
                             if (remotedbfilepathlist.Count > 2)
                             {
                                 this.richTextBox1.AppendText("当前检测到生产机数据库是多数据文件路径,因此必须采用备机手动附加方式搭建环境!\n");
                                 return;
                             }
                         }
                         this.richTextBox1.AppendText("当前检测备机数据库环境与生产机数据库环境不同,需一键搭建和生产机相同的数据库环境...\n");
                         this.btn_create.Enabled = true;
                     }
                     else
                     {
                         // Every listed database already exists on the standby; now each file path
                         // is compared instead.
                         flag = true;
                         string dbname;
                         System.Collections.ArrayList localdbfilepathlist;
                         System.Collections.ArrayList remotedbfilepathlist;
                         for (int i = 0; i < rsav_dblist.Length; i++)
                         {
                             dbname = rsav_dblist[i].Trim();
                             // localdbfilepathlist holds the standby's file paths and
                             // remotedbfilepathlist holds production's, both for the same database
                             // name.
                             localdbfilepathlist = GetSQLServerDBDataFilePath(dbserver, User, Pwd, dbname);
                             remotedbfilepathlist = GetSQLServerDBDataFilePath(dbserver.Replace(RemoteIp.Trim(), MasterIp.Trim()), User, Pwd, dbname);
                             if (remotedbfilepathlist.Count > 2)
                             {
                                 this.richTextBox1.AppendText("当前检测到生产机数据库是多数据文件路径,因此必须采用备机手动附加方式搭建环境!\n");
                                 return;
                             }
                             for (int k = 0; k < remotedbfilepathlist.Count; k++)
                             {
                                 string fp = Path.Combine(SavePath, Path.GetFileName(remotedbfilepathlist[k].ToString().Trim()));
                                 // Files are paired by index and compared case-insensitively, in
                                 // the same order; a standby list with fewer entries (or none, when
                                 // its query failed) is a mismatch. Example: SavePath "D:\Data" and
                                 // production file "E:\SQL\sales.mdf" expect the standby file
                                 // "D:\Data\sales.mdf".
                                 if (k >= localdbfilepathlist.Count || fp.Trim().ToLower() != localdbfilepathlist[k].ToString().Trim().ToLower())
                                 {
                                     this.richTextBox1.AppendText("备份机数据库名称已存在,但您指定的备份机存储路径下不存在数据文件，需要您手动分离备份机已存在的数据库!\n");
                                     return;
                                 }
                             }

                         }

                         this.richTextBox1.AppendText("当前检测到备机数据库环境与生产机数据库环境相同!\n");
                         // Both servers match, so building is disabled until a later check finds a
                         // difference.
                         this.btn_create.Enabled = false;
                     }
                 }
            }

            
            
            
        }

        public System.Collections.ArrayList GetSQLServerDBList(string dbserver, string dbuser, string dbpwd)
        {

            System.Collections.ArrayList arraylist = new System.Collections.ArrayList();
            // Targets the master database on the given server. The string is stored in the shared
            // static local.master_conn before a new local is created, so the last helper to set it
            // decides the next query's server.
            local.master_conn = "server=" + dbserver.Trim() + ";database=master;uid=" + dbuser.Trim() + ";pwd=" + dbpwd.Trim() + ";Max Pool Size=512;User Instance=False;pooling=false";
            try
            {
                local l_ls = new local();
                // Any exception in the query is caught below and shown. The list is returned even
                // then, holding whatever was added before the failure, possibly nothing.
                System.Collections.ArrayList tablelist = l_ls.GetMasterFieldValueList("SELECT name FROM sysdatabases ORDER BY name", "name");
                for (int i = 0; i < tablelist.Count; i++)
                {
                    arraylist.Add(tablelist[i].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return arraylist;

        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Pressing pic_up also ends here; the token string goes to standard output before the
            // form closes.
            Console.Write("upstep[1*sp*1]RemoteMssqlDbCheck.exe[1*sp*1]edit");
            this.Close();
        }

        private void checkBox2_Click(object sender, EventArgs e)
        {
            // Checking enables only btn_check, so btn_create stays disabled until a check finds a
            // difference. Unchecking disables both buttons.
            if (this.checkBox2.Checked)
            {
                btn_check.Enabled = true;
            }
            else
            {
                btn_check.Enabled = false;
                btn_create.Enabled = false;
            }
        }

        private void btn_create_Click(object sender, EventArgs e)
        {
            // RemoteCreate reads the db.log that MasterCopy writes, so the order matters. If
            // MasterCopy stops at a validation message, db.log is not rewritten and RemoteCreate
            // does not run; a database that cannot be created is reported instead of completion.
            if (MasterCopy() && RemoteCreate())
                this.richTextBox1.AppendText("搭建操作完成...\n");
            // The check runs again, even after a failure, so the text box and btn_create reflect
            // the standby's new state.
            btn_conntest_Click(null,null);
        }
        //记录生产机数据库文件路径
        public bool MasterCopy()
        {
            // Runs the same field validation as the check, but against the production address
            // built from MasterIp and Instance.
            string masterip="";
            if (MasterIp.Trim() == "")
            {
                MessageBox.Show("请选择生产机IP!", "信息提示");
            }
            else
            {
                masterip = MasterIp.Trim() + (Instance.Trim() == "" ? "" : "\\" + Instance.Trim());
                if (Port.Trim() == "")
                {
                    MessageBox.Show("请填写端口号!", "信息提示");
                }
                else if (User.Trim() == "")
                {
                    MessageBox.Show("请填写数据库用户名!", "信息提示");
                }
                else if (Pwd.Trim() == "")
                {
                    MessageBox.Show("请填写数据库密码!", "信息提示");
                }
                else
                {
                    string[] rsav_dblist = Dblist.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    string str = "";
                    for (int i = 0; i < rsav_dblist.Length; i++)
                    {
                        string dbname = rsav_dblist[i].Trim();
                        // Each database is written as its name, then each file path, each followed
                        // by "[2]", and closed with "[1]". Example: "sales" with files "E:\s.mdf"
                        // and "E:\s_log.ldf" gives "sales[2]E:\s.mdf[2]E:\s_log.ldf[2][1]".
                        str = str + dbname + "[2]";
                        System.Collections.ArrayList localdbfilepathlist = GetSQLServerDBDataFilePath(masterip, User, Pwd, dbname);
                        for (int k = 0; k < localdbfilepathlist.Count; k++)
                        {
                            str = str + localdbfilepathlist[k].ToString() + "[2]";
                        }
                        str = str + "[1]";
                    }
                    // Replaces any earlier db.log in the program folder. true is returned even
                    // when a file query failed; that database then contributes only "name[2][1]".
                    System.IO.File.WriteAllText(Application.StartupPath + "\\db.log", str);
                    return true;
                }
            }
            return false;
        }


        public bool RemoteCreate()
        {
            // Stays false when validation stops early, so btn_create_Click does not report
            // completion.
            bool created = false;
            string remoteip = "";
            if (RemoteIp.Trim() == "")
            {
                MessageBox.Show("请选择远程IP!", "信息提示");
            }
            else
            {
                remoteip = RemoteIp.Trim() + (Instance.Trim() == "" ? "" : "\\" + Instance.Trim());
                if (Port.Trim() == "")
                {
                    MessageBox.Show("请填写端口号!", "信息提示");
                }
                else if (User.Trim() == "")
                {
                    MessageBox.Show("请填写数据库用户名!", "信息提示");
                }
                else if (Pwd.Trim() == "")
                {
                    MessageBox.Show("请填写数据库密码!", "信息提示");
                }
                else
                {

                    // ReadAllText throws if db.log is absent; btn_create_Click only reaches this
                    // after MasterCopy has written it.
                    string dblogstr = System.IO.File.ReadAllText(Application.StartupPath + "\\db.log");
                    string[] rsav_dblist = dblogstr.Split(new string[] { "[1]" }, StringSplitOptions.RemoveEmptyEntries);
                    created = true;
                    for (int m = 0; m < rsav_dblist.Length; m++)
                    {
                        string[] dblist = rsav_dblist[m].Trim().Split(new string[] { "[2]" }, StringSplitOptions.RemoveEmptyEntries);
                        if (dblist.Length > 0)
                        {
                            string dbname = dblist[0].Trim();
                            // Removing the "name[2]" prefix leaves only the path entries. A
                            // database recorded without paths yields an empty array, and
                            // GreateSQLServerDB then returns an index error message.
                            string str = rsav_dblist[m].Trim().Replace(dbname + "[2]", "");
                            string[] dbfilepathlist = str.Split(new string[] { "[2]" }, StringSplitOptions.RemoveEmptyEntries);
                            string created_db = GreateSQLServerDB(remoteip, User, Pwd, dbname, dbfilepathlist, SavePath.Trim());
                            // A failure is reported with the database name and marks the whole run
                            // as failed, but the remaining databases are still attempted.
                            if (created_db != "successful")
                            {
                                this.richTextBox1.AppendText(dbname + ":" + created_db + "\n");
                                created = false;
                            }
                        }
                    }
                }
            }
            return created;
        }

        /// <summary>
        /// 根据数据库名称获取物理数据库路径
        /// </summary>
        /// <param name="dbserver"></param>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public  System.Collections.ArrayList GetSQLServerDBDataFilePath(string dbserver,string dbuser,string dbpwd, string dbname)
        {

            System.Collections.ArrayList arraylist = new System.Collections.ArrayList();
            // Connects to the named database itself, with square brackets stripped from the name,
            // and reads filename from its sysfiles. The list keeps the order in which the query
            // returns rows.
            local.master_conn = "server=" + dbserver.Trim() + ";database=" + dbname.Trim().Replace("[", "").Replace("]", "") + ";uid=" + dbuser.Trim() + ";pwd=" + dbpwd.Trim() + ";Max Pool Size=512;User Instance=False;pooling=false";
            try
            {
                local l_ls = new local();
                System.Collections.ArrayList tablelist = l_ls.GetMasterFieldValueList("select   filename   from   sysfiles", "filename");
                for (int i = 0; i < tablelist.Count; i++)
                {
                    arraylist.Add(tablelist[i].ToString());
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
            return arraylist;

        }
        public string GreateSQLServerDB(string dbserver, string dbuser, string dbpwd, string dbname, string[] dblist, string NewPath)
        {
            // Returns "successful", or the message of the first exception thrown while building or
            // running the statement.
            string str = "successful";
            try
            {
 
                local.master_conn = "server=" + dbserver.Trim() + ";database=master" + ";uid=" + dbuser.Trim() + ";pwd=" + dbpwd.Trim() + ";Max Pool Size=512;User Instance=False;pooling=false";
                string createSQL = "CREATE DATABASE " + QuoteName(dbname) + " ON PRIMARY ";
                // The first path becomes the primary data file, moved under NewPath with only its
                // file name kept. Single quotes are doubled for the SQL literal. In the logical
                // name "[" becomes "_" and "]" is removed.
                createSQL = createSQL + "(NAME = [" + dbname.Trim().Replace("[", "_").Replace("]", "") + "_Data],FILENAME='" + (NewPath + "\\" + System.IO.Path.GetFileName(dblist[0].Trim())).Replace("'", "''") + "') LOG ON ";


                try
                {
                    // Any file already at the target path is deleted first; failures, such as a
                    // locked file, are ignored.
                    System.IO.File.Delete(NewPath + "\\" + System.IO.Path.GetFileName(dblist[0].Trim()));
                }
                catch
                {
 
                }
                // Every later path becomes a log file named name + index + "_Log". Example:
                // "sales", NewPath "D:\Data" and "E:\s_log.ldf" add "(NAME =
                // [sales1_Log],FILENAME='D:\Data\s_log.ldf'),".
                for (int i = 1; i < dblist.Length; i++)
                {
                    if (dblist[i].Trim() != "")
                    {
                        try
                        {
                            System.IO.File.Delete(NewPath + "\\" + System.IO.Path.GetFileName(dblist[i].Trim()));
                        }
                        catch
                        {

                        }

                        createSQL = createSQL + "(NAME = [" + dbname.Trim().Replace("[", "_").Replace("]", "") + i + "_Log],FILENAME='" + (NewPath + "\\" + System.IO.Path.GetFileName(dblist[i].Trim())).Replace("'", "''") + "'),";
                    }
                }

                // Drops the comma left after the last log file entry.
                if (createSQL.Substring(createSQL.Length - 1) == ",") createSQL = createSQL.Substring(0, createSQL.Length - 1);
                    

                try
                {
                    // master_conn was pointed at the standby's master database above, so the
                    // CREATE DATABASE statement passed to ENQCC is sent there.
                    local l_ls = new local();
                    l_ls.ENQCC(createSQL);
                   
                }
                catch (Exception se)
                {
                    
                     str =se.Message;
                }
            }
            catch (Exception ex)
            {
                str = ex.Message;
            }

            return str;
        }

        private static string QuoteName(string name)
        {
            // One surrounding pair of brackets is removed, and each "]" inside is doubled, as
            // T-SQL delimited identifiers require. Example: "[sales]" gives "[sales]", and "a]b"
            // gives "[a]]b]".
            string n = name.Trim();
            if (n.Length >= 2 && n.StartsWith("[") && n.EndsWith("]"))
            {
                n = n.Substring(1, n.Length - 2);
            }
            return "[" + n.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Each picture button shows its _2 image while the cursor is over it and returns to its _1
        /// image when the cursor leaves.
        /// </summary>
        private void pic_next_MouseLeave(object sender, EventArgs e)
        {
            this.pic_next.Image = img.pic_next_1.Image;
        }

        private void pic_next_MouseMove(object sender, MouseEventArgs e)
        {
            this.pic_next.Image = img.pic_next_2.Image;
        }

        private void pic_cancel_MouseLeave(object sender, EventArgs e)
        {
            this.pic_cancel.Image = img.pic_cancel_1.Image;
        }

        private void pic_cancel_MouseMove(object sender, MouseEventArgs e)
        {
            this.pic_cancel.Image = img.pic_cancel_2.Image;
        }

        private void pic_up_MouseLeave(object sender, EventArgs e)
        {
            this.pic_up.Image = img.pic_up_1.Image;
        }

        private void pic_up_MouseMove(object sender, MouseEventArgs e)
        {
            this.pic_up.Image = img.pic_up_2.Image;
        }

        //form拖动
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = Location;
                // Screen coordinates are used so the offset stays valid while the form itself
                // moves under the cursor.
                mouseOffset = Control.MousePosition;
            }
        }

        //form拖动
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }
        //form拖动
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                int xOffset;
                int yOffset;

                Point pt = Control.MousePosition;
                xOffset = mouseOffset.X - pt.X;
                yOffset = mouseOffset.Y - pt.Y;
                // Example: press at cursor (500,300) with the form at (100,50); at cursor
                // (520,310) the offsets are -20 and -10, so the form moves to (120,60).
                this.Location = new Point(FormLocation.X - xOffset, FormLocation.Y - yOffset);
            }
        }
    }
}
