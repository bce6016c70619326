using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using brasaRia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the center stand-in (out\center) from a copy in a temporary folder, on test ports,
    /// and points this folder's config\system.ini at it, as the parts read it.
    /// </summary>
    public class Center : IDisposable
    {
        public const string Port = "16000", RmPort = "16001";
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Root = Path.Combine(Path.GetTempPath(), "center-" + Guid.NewGuid().ToString("N"));
        private Process process;

        public Center()
        {
            if (Listens(RmPort))
                throw new InvalidOperationException("port " + RmPort + " is taken: stop the center left running there");
            Copy(Path.GetFullPath(Path.Combine(Bin, "..", "..", "..", "out", "center")), Root);
            string ini = "[CENTER]\r\nip=127.0.0.1\r\nport=" + Port + "\r\nrmport=" + RmPort + "\r\n";
            File.WriteAllText(Path.Combine(Root, "config", "system.ini"), ini);
            Directory.CreateDirectory(Path.Combine(Bin, "config"));
            File.WriteAllText(Path.Combine(Bin, "config", "system.ini"), ini);
            ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "CenterService.exe") + "\"");
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardError = true;
            si.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(si);
            for (int i = 0; i < 100 && !Listens(RmPort); i++)
                Thread.Sleep(100);
        }

        private static bool Listens(string port)
        {
            try { new TcpClient("127.0.0.1", Convert.ToInt32(port)).Close(); return true; }
            catch { return false; }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string d in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(to + d.Substring(from.Length));
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(f, to + f.Substring(from.Length), true);
        }

        public RemoteService Remote
        {
            get { string e = ""; return new zaltaToCheckCenterNet.GetRemoteServiceConnecter().GetRemoteService("127.0.0.1", RmPort, ref e); }
        }

        /// <summary>The center's path of a file under its data root, written the way the parts write it.</summary>
        public string At(string relative)
        {
            return Root + "\\" + relative;
        }

        /// <summary>What the desktop hands a module or the wizard: this center and the user Admin.</summary>
        public zaltaToProPara.ProParaClass Para()
        {
            zaltaToProPara.ProParaClass para = new zaltaToProPara.ProParaClass();
            para.CenterServiceIP = "127.0.0.1";
            para.CenterServicePort = Port;
            para.CenterRemoteServicePort = RmPort;
            para.CenterAppRootPath = Root;
            para.UserId = "Admin";
            return para;
        }

        /// <summary>A new task's para file, as TaskGuide copies it in; its path.</summary>
        public string NewTask(string task)
        {
            string e = "", para = At("Data\\User\\Admin\\Task\\" + task + ".zaltaTo.Task.Para");
            Remote.CopyFile(At("Config\\telroRo.Para"), para, true, ref e);
            return para;
        }

        /// <summary>An attribute of the fun node with this Id in a para file.</summary>
        public string Saved(string para, string id, string attribute)
        {
            string e = "";
            return Remote.GetattributeValue(para, "/para/fun[@Id=\"{0}\"]", new string[] { id }, attribute, ref e);
        }

        public void Dispose()
        {
            try { process.Kill(); } catch { }
            try { Directory.Delete(Root, true); } catch { }
        }
    }

    [CollectionDefinition("center")]
    public class CenterCollection : ICollectionFixture<Center>
    {
    }
}
