// Stand-in for the center server program and the host agent, which are not in this code base.
// It hosts the project's own brasaRia.RemoteService over .NET Remoting at
// tcp://<ip>:<rmport>/RemoteService, and answers on <port> the raw TCP commands that the parts
// send (a 40-character title, then a flag character and the content). config\system.ini
// [CENTER] is read beside it; its folder is the center's data root (and the host agent's
// application folder). It runs until stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using brasaRia;

namespace CenterService
{
    static class Program
    {
        const string sp1 = "[1*sp*1]";
        static RemoteServiceBase rsb = new RemoteServiceBase();

        static void Main()
        {
            IniFile ini = new IniFile(Application.StartupPath + "\\config\\system.ini");
            string port = ini.IniReadValue("CENTER", "port").Trim();
            string rmport = ini.IniReadValue("CENTER", "rmport").Trim();
            ChannelServices.RegisterChannel(new TcpChannel(Convert.ToInt32(rmport)), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteService), "RemoteService", WellKnownObjectMode.SingleCall);
            TcpListener listener = new TcpListener(IPAddress.Any, Convert.ToInt32(port));
            listener.Start();
            Console.WriteLine("center: RemoteService at port " + rmport + ", commands at port " + port + ", data root " + Application.StartupPath);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(delegate () { Serve(client); }).Start();
            }
        }

        /// <summary>
        /// Answers the commands of one connection until the client closes it. Anything that is not
        /// a titled command (the "ver" and "apppath" that zaltaTo.ClientM sends after a reply) gets no answer;
        /// such a word may arrive joined to the next command.
        /// </summary>
        static void Serve(TcpClient client)
        {
            Tran_Client trc = new Tran_Client();
            string error = "";
            try
            {
                while (true)
                {
                    string msg = trc.Get_Info(client, ref error);
                    if (msg == "" || error != "")
                        break;
                    int start = msg.IndexOf('[');
                    if (start < 0 || msg.Length - start <= 41)
                        continue;
                    msg = msg.Substring(start);
                    string title = msg.Substring(0, 40).Trim();
                    string content = msg.Substring(41);
                    string[] args = content.Split(new string[] { sp1 }, StringSplitOptions.None);
                    if (title == "[ExecFun]")
                        ExecFun(trc, client, args);
                    else if (title == "[CENTERCMD]")
                        Send(trc, client, CenterCmd(args));
                    else if (title == "[EXEFUN]" && args[0] == "QcommSendFile")
                    {
                        if (trc.SendFile(client, client.GetStream(), args[1], args[2]) != "true")
                            break;
                    }
                    else if (title == "[SWCMD]")
                        Send(trc, client, Switch(content));
                    else
                        break;
                }
            }
            catch
            {
            }
            client.Close();
        }

        /// <summary>
        /// A host function: "true" first, then its result on its own. For an empty result the
        /// sending side is shut instead, so that the client's reads return nothing at once.
        /// </summary>
        static void ExecFun(Tran_Client trc, TcpClient client, string[] args)
        {
            string error = "";
            string arg = args[args.Length - 1];
            string result;
            switch (args[0])
            {
                case "reqOstype": result = Environment.OSVersion.Platform == PlatformID.Unix ? "linux" : "windows"; break;
                case "GetHostSystemRes": result = rsb.GetHostSystemRes(ref error); break;
                case "reqGetAppPath": result = Application.StartupPath + "/"; break;
                case "reqCreateDir": result = rsb.CreateDir(arg, ref error).ToString().ToLower(); break;
                case "reqRootDir": result = rsb.GetDriverList(ref error); break;
                case "reqDir": result = rsb.GetDirList(arg, ref error); break;
                case "ReadAllText": result = rsb.ReadFileTxt(arg, ref error); break;
                case "FindstctlStepOrTimePoint": result = rsb.FindstctlStepOrTimePoint(arg, ref error); break;
                case "FindstctlDataBlock":
                    string[] find = arg.Split('*');
                    result = rsb.FindstctlDataBlock(find[0], find[1], find[2], ref error);
                    break;
                case "GetLog": result = GetLog(args[2], arg); break;
                default: return;
            }
            Send(trc, client, "true");
            Thread.Sleep(100);
            if (result == "")
                client.Client.Shutdown(SocketShutdown.Send);
            else
                Send(trc, client, result);
        }

        static void Send(Tran_Client trc, TcpClient client, string info)
        {
            string error = "";
            trc.Send_Info(client, info, ref error);
        }

        /// <summary>
        /// The rows "task[1*sp*1]log[1*sp*1]time" of the user's task logs (log\user-task-date-zaltaTo.log,
        /// as LogProcessCenter writes them) from Time1 to Time2, then "*end*".
        /// </summary>
        static string GetLog(string user, string para)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(para);
            DateTime from = Convert.ToDateTime(doc.DocumentElement.GetAttribute("Time1")).Date;
            DateTime to = Convert.ToDateTime(doc.DocumentElement.GetAttribute("Time2")).Date;
            string rows = "";
            string dir = Path.Combine(Application.StartupPath, "log");
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, user + "-*-*-zaltaTo.log"))
                {
                    string name = Path.GetFileName(f);
                    DateTime day;
                    if (!DateTime.TryParse(name.Substring(name.Length - 22, 10), out day) || day < from || day > to)
                        continue;
                    foreach (string line in File.ReadAllLines(f))
                    {
                        int log = line.IndexOf(" log:"), time = line.LastIndexOf(" datetime:");
                        if (line.StartsWith("Task:") && log > 0 && time > log)
                            rows += line.Substring(5, log - 5) + sp1 + line.Substring(log + 5, time - log - 5) + sp1 + line.Substring(time + 10) + "\n";
                    }
                }
            }
            return rows + "*end*";
        }

        /// <summary>
        /// The center's lists for the desktop's download: the user's task files, or the users under
        /// the user; "[em:]" when there are none.
        /// </summary>
        static string CenterCmd(string[] args)
        {
            string error = "";
            string list = "";
            if (args[0] == "[GetTaskData]")
            {
                string dir = Application.StartupPath + "\\Data\\User\\" + args[1] + "\\Task";
                if (Directory.Exists(dir))
                    foreach (string f in Directory.GetFiles(dir, "*.zaltaTo.Task*"))
                        list += Path.GetFileName(f) + sp1;
            }
            if (args[0] == "[GetUserList]")
                list = string.Join(sp1, rsb.GetUserList(args[1], ref error));
            return list == "" ? "[em:]" : list;
        }

        /// <summary>
        /// Hands the inner command on to the host named before "[c*sp*c]" and returns its result.
        /// </summary>
        static string Switch(string content)
        {
            int c = content.IndexOf("[c*sp*c]");
            string[] host = content.Substring(0, c).Split(new string[] { sp1 }, StringSplitOptions.None);
            Tran_Client trc = new Tran_Client();
            string error = "";
            TcpClient agent = trc.ConnectNet(host[0], host[1]);
            if (!agent.Connected)
                return "[er:]";
            trc.Get_Info(agent, content.Substring(c + 8), ref error);
            string result = trc.Get_Info(agent, ref error);
            agent.Close();
            return result;
        }
    }
}
