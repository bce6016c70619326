/*
 * Runs cloudPlatform's entry point inside the test process and logs in through its login form. A
 * Windows Forms timer acts on the forms while the program pumps messages. The first test expects a
 * good login to download the task files into this test folder and show the engine and task in the
 * desktop tree. The second expects a wrong password to end at the login with messages and no
 * desktop.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>cloudPlatform: the login, the download into the local cache and the desktop tree.</summary>
    [Collection("center")]
    public class DesktopTests
    {
        private Center center;

        public DesktopTests(Center center)
        {
            this.center = center;
        }

        /// <summary>
        /// Starts cloudPlatform's Main in this process and logs in on its login form; the desktop,
        /// if it opens, is handed to look() and closed, which ends the program.
        /// </summary>
        private static void LogIn(string user, string pwd, Dialogs dialogs, Action<Form> look)
        {
            // This is a Windows Forms timer, so its Tick runs on this thread, inside the message
            // loop of the program's Main.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // Each tick checks for the desktop first. Otherwise, if a message box has already
                // been collected, it closes the login, which ends a failed login. Otherwise it
                // fills the login once: an empty user box means the login has not been tried yet.
                Form login = Application.OpenForms["LoginForm"], desktop = Application.OpenForms["DesktopForm"];
                if (desktop != null)
                {
                    timer.Stop();
                    look(desktop);
                    desktop.Close();
                }
                else if (login != null && dialogs.Texts.Count > 0)
                    login.Close();
                else if (login != null && Steps.Find(login, "txt_user").Text == "")
                {
                    Steps.Find(login, "txt_user").Text = user;
                    Steps.Find(login, "txt_pwd").Text = pwd;
                    ((Button)Steps.Find(login, "btn_ok")).PerformClick();
                }
            };
            timer.Start();
            // The empty argument array fits an entry point without parameters; the call returns
            // only when the program ends.
            typeof(cloudPlatform.LoginForm).Assembly.EntryPoint.Invoke(null, new object[0]);
            timer.Dispose();
        }

        [Fact]
        public void AdminLogsInDownloadsTheTasksAndSeesEnginesAndTasks()
        {
            string e = "";
            // The task file is a copy of a config file and the para file comes from NewTask, so
            // the task "cached" is expected under that engine in the tree.
            center.Remote.CopyFile(center.At("Config\\文件清理"), center.At("Data\\User\\Admin\\Task\\cached.zaltaTo.Task"), true, ref e);
            center.NewTask("cached");
            TreeNode engine = null;
            using (Dialogs dialogs = new Dialogs())
            {
                LogIn("Admin", "admin", dialogs, delegate (Form desktop)
                {
                    TreeNode apps = ((TreeView)Steps.Find(desktop, "treeView1")).Nodes["管理控制台"].Nodes["应用管理"];
                    engine = apps.Nodes["文件管理"].Nodes["standerd*文件清理"];
                });
                // A good login is expected to show no message box at all.
                Assert.Equal("", dialogs.All);
            }
            Assert.NotNull(engine.Nodes["task*cached"]);
            Assert.True(File.Exists(Path.Combine(Center.Bin, "Data", "User", "Admin", "Task", "cached.zaltaTo.Task")));
            Assert.True(File.Exists(Path.Combine(Center.Bin, "Data", "User", "Admin", "Server", "127001.Para.zaltaTo.Data")));
        }

        [Fact]
        public void AWrongPasswordStaysOnTheLogin()
        {
            bool desktop = false;
            using (Dialogs dialogs = new Dialogs())
            {
                LogIn("Admin", "wrong", dialogs, delegate { desktop = true; });
                // The center's own error text, as UserCheck returns it, is appended to the login
                // form's message.
                Assert.Equal("用户验证失败![er:]密码错误!", dialogs.All);
            }
            Assert.False(desktop);
        }
    }
}
