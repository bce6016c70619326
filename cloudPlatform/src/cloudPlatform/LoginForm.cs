/*
 * Signs a user in and prepares local data before showing the desktop. The OK handler runs its
 * steps in order and stops at the first failure: check the user, load the parameters, download
 * data, then download task, client and user data over one TCP connection. Only when every step
 * succeeds is the desktop shown and this form hidden, and closing the desktop closes this form
 * too.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace cloudPlatform
{
    /// <summary>
    /// 登录：验证用户，加载参数，下载用户数据到本地，然后进入控制桌面
    /// </summary>
    public class LoginForm : Form
    {
        CommClass comm = new CommClass();

        public LoginForm()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            string userid = txt_user.Text.Trim();
            // UserCheck and LoadPara return only a bool, so no message is shown here when they
            // fail.
            if (!comm.UserCheck(userid, txt_pwd.Text.Trim()))
                return;
            if (!Program.LoadPara("start", "控制桌面", "", userid))
                return;
            string error = "";
            if (!comm.DownloadData(ref error))
            {
                MessageBox.Show(error, "信息提示");
                return;
            }
            TcpClient tcpc = new Tran_Client().ConnectNet(Program.propara.CenterServiceIP, Program.propara.CenterServicePort);
            // The && chain stops at the first failed download, and the connection is closed before
            // the result is checked.
            bool down = comm.DownTaskData(tcpc, ref error) && comm.DownloadClientData(tcpc, ref error) && comm.DownUserData(tcpc, ref error);
            tcpc.Close();
            if (!down)
            {
                MessageBox.Show("下载数据错误!" + error, "信息提示");
                return;
            }
            DesktopForm desktop = new DesktopForm();
            // This form is only hidden, so closing it when the desktop closes ends the login
            // window as well.
            desktop.FormClosed += delegate { Close(); };
            desktop.Show();
            Hide();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows 窗体设计器生成的代码

        private Label label1;
        private Label label2;
        private TextBox txt_user;
        private TextBox txt_pwd;
        private Button btn_ok;
        private Button btn_cancel;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txt_user = new TextBox();
            this.txt_pwd = new TextBox();
            this.btn_ok = new Button();
            this.btn_cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(30, 30);
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "用户名:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(30, 65);
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Text = "密码:";
            // 
            // txt_user
            // 
            this.txt_user.Location = new System.Drawing.Point(95, 27);
            this.txt_user.Name = "txt_user";
            this.txt_user.Size = new System.Drawing.Size(160, 21);
            // 
            // txt_pwd
            // 
            this.txt_pwd.Location = new System.Drawing.Point(95, 62);
            this.txt_pwd.Name = "txt_pwd";
            this.txt_pwd.PasswordChar = '*';
            this.txt_pwd.Size = new System.Drawing.Size(160, 21);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(95, 105);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 25);
            this.btn_ok.Text = "登录(&L)";
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(180, 105);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 25);
            this.btn_cancel.Text = "取消(&C)";
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(290, 150);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_user);
            this.Controls.Add(this.txt_pwd);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "控制桌面登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
