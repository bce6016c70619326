/*
 * Drives user management against the central service. Each method asks Program.remotenet for a
 * RemoteService at the center's IP and remote-service port, calls it, and reports failure through
 * the ref error string and a message box. loadUserList rebuilds the users branch of the main
 * form's tree, and UserOp keeps that branch in step after a create, rename or delete that the
 * service confirms. getCoreServerSource instead opens a TCP connection to the center's service
 * port, sends a two-level request built by TranProtocol and returns the reply text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using zaltaToProPara;
using brasaRia;

namespace zaltaTo.LicenseM
{
    public class CommClass
    {
        Tran_Client trc = new Tran_Client();
        NetStreamFun buff_process = new NetStreamFun();
        XmlOpClass xmlop = new XmlOpClass();

        public void loadUserList()
        {
            String error = "";

            RemoteService remoteservice = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

            String[] userlist = remoteservice.GetUserList(Program.propara.UserId, ref error);
            if (error.Trim() != "")
            {
                MessageBox.Show(error.Trim(), "信息提示");
            }
            else
            {
                // Requires an open form named MainForm holding panel4 with treeView1; if any of
                // them is absent the lookup yields null and the next member access throws, which
                // nothing here catches.
                TreeView tvc = (TreeView)(Application.OpenForms["MainForm"]).Controls["panel4"].Controls["treeView1"];

                // The users branch is the first child of the first root node; it is emptied and
                // then refilled, so repeated loads do not duplicate entries.
                TreeNode usersNode = tvc.Nodes[0].Nodes[0];
                usersNode.Nodes.Clear();

                for (int i = 0; i < userlist.Length; i++)
                {
                    String userid = userlist[i].Trim();

                    // Node keys take the form "user*" plus the id, with image index 2 for both
                    // normal and selected states; UserOp uses the same key form.
                    usersNode.Nodes.Add("user*" + userid, userid, 2, 2);

                }
            }

        }

        public void UserParaOp(String UserId, String key, String keyvalue, String property, String type, String OpFlag, ref String error)
        {

            RemoteService remoteservice = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

            String result = remoteservice.UserParaOp(UserId, key, keyvalue, property, type, OpFlag, ref error);
            if (error.Trim() != "")
            {
                MessageBox.Show(error, "信息提示");
            }
        }
        public void UserOp(TreeNode tn, String UserId, String NewUserId, String OpFlag, ref String error)
        {

            RemoteService remoteservice = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);

            String result;

            if (OpFlag == "new")
            {
                result = remoteservice.CreateUser(UserId, ref error);
                // Any reply other than exactly "[su:]" counts as failure, and that reply is
                // appended to the error shown.
                if (error.Trim() != "" || result != "[su:]")
                {
                    MessageBox.Show(error + result, "信息提示");
                    return;
                }
                String newUserPath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User\\" + UserId);
                String defDataPath = Path.Combine(Program.propara.CenterAppRootPath, "Data\\User");
                // Errors from the directory and copy calls go into error but are not checked, and
                // the tree node is added either way.
                remoteservice.CreateDir(newUserPath, ref error);
                remoteservice.CreateDir(Path.Combine(newUserPath, "PropertyL"), ref error);
                remoteservice.CreateDir(Path.Combine(newUserPath, "sPackage"), ref error);
                remoteservice.CreateDir(Path.Combine(newUserPath, "Task"), ref error);
                remoteservice.CreateDir(Path.Combine(newUserPath, "Server"), ref error);

                remoteservice.CopyFile(Path.Combine(defDataPath, "Server.zaltaTo.Data"), Path.Combine(Path.Combine(newUserPath, "Server"), "Server.zaltaTo.Data"), true, ref error);
                remoteservice.CopyFile(Path.Combine(defDataPath, "sPackage"), Path.Combine(Path.Combine(newUserPath, "sPackage"), "sPackage"), true, ref error);

                tn.Nodes.Add("user*" + UserId, UserId, 2, 2);


            }

            if (OpFlag == "edit")
            {
                result = remoteservice.EditUser(UserId, NewUserId, ref error);
                if (error.Trim() != "" || result != "[su:]")
                {
                    MessageBox.Show(error + result, "信息提示");
                    return;
                }
                tn.Name = "user*" + NewUserId;
                tn.Text = NewUserId;

            }

            if (OpFlag == "del")
            {
                result = remoteservice.DelUser(UserId, ref error);
                if (error.Trim() != "" || result != "[su:]")
                {
                    MessageBox.Show(error + result, "信息提示");
                }
                else
                    tn.Remove();
            }

        }

        public string getCoreServerSource(string ip, string port, ref string error)
        {
            String result = "";

            TcpClient tc = trc.ConnectNet(Program.propara.CenterServiceIP, Program.propara.CenterServicePort);

            String request, getInfo;
            if (tc.Client.Connected)
            {


                // With ip "h" and port "p", the request is "[SWCMD]" padded to 40 characters, then
                // "fh[1*sp*1]p[c*sp*c]", then "[ExecFun]" padded to 40 characters and
                // "fGetHostSystemRes[1*sp*1]id".
                request = TranProtocol.tranProContentProcess("[SWCMD]", "f", ip.Trim() + "[1*sp*1]" + port.Trim(), "[ExecFun]", "f", "GetHostSystemRes[1*sp*1]id");

                getInfo = trc.Get_Info(tc, request, ref error);
                if (error.Trim() == "")
                {
                    result = getInfo;

                }


            }
            // The result stays "" when the socket is not connected or Get_Info set error, and the
            // client is closed in both cases.
            tc.Close();
            return result;

        }

    }
}
