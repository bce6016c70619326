using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void IniFileReadsAKeyOfASectionAndWritesOneBack()
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, "[LOCAL]\nport=6000\n[CENTER]\nip=127.0.0.1\nport=7000\n");
            IniFile ini = new IniFile(f);
            Assert.Equal("7000", ini.IniReadValue("center", "port"));
            Assert.Equal("", ini.IniReadValue("CENTER", "rmport"));

            Assert.Equal("", ini.IniWriteValue("CENTER", "port", "7100"));
            Assert.Equal("7100", ini.IniReadValue("CENTER", "port"));
            Assert.Equal("6000", ini.IniReadValue("LOCAL", "port"));
            Assert.NotEqual("", new IniFile(f + ".none").IniWriteValue("CENTER", "port", "1"));
        }

        [Fact]
        public void FileWatcherRecordsACreatedAndADeletedFile()
        {
            string mon = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string save = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            PublicFileWatcher.PublicFileWatcher w = new PublicFileWatcher.PublicFileWatcher();
            w.FileWatcherAndDriverUpdate(new string[] { mon }, new string[] { save }, true);

            string f = Path.Combine(mon, "a.txt");
            File.WriteAllText(f, "x");
            Thread.Sleep(1500);
            File.Delete(f);
            string all = "";
            for (int i = 0; i < 50 && all.IndexOf("[*delete*]f" + f) < 0; i++)
            {
                Thread.Sleep(200);
                all = "";
                foreach (string ql in Directory.GetFiles(save, "*.ql"))
                    all += File.ReadAllText(ql) + "\n";
            }
            Directory.Delete(mon, true);
            Directory.Delete(save, true);
            Directory.Delete(save + ".rxjt", true);
            Assert.Contains("[*create*]f" + f, all);
            Assert.Contains("[*delete*]f" + f, all);
        }

        [Fact]
        public void TitleIsPaddedToFortyCharactersAndALongerOneIsRefused()
        {
            string s = zaltaTo.HandSwitch.TranProtocol.tranProContentProcess("[SWCMD]", "f", "1.2.3.4[1*sp*1]6000", "[ExecFun]", "f", "GetHostSystemRes");
            Assert.Equal("[SWCMD]".PadRight(40) + "f1.2.3.4[1*sp*1]6000[c*sp*c]" + "[ExecFun]".PadRight(40) + "fGetHostSystemRes", s);
            Assert.Equal("-1", zaltaTo.HandSwitch.TranProtocol.FormatTitleInfo(new string('t', 41), "x"));
        }
    
        [Fact]
        public void ReconnectUsesTheDefaultPortAndStopsForAStoppedTask()
        {
            // No [LOCAL] port in this folder's config\system.ini, so 6000 is dialled.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 6000);
            try { listener.Start(); } catch (SocketException) { listener = null; }
            try
            {
                TolerantSystem.TolerantSystem.ModifyTaskState("t1", "u1", "start");
                TcpClient tcp = new TcpClient();
                Assert.Equal(1, new TolerantSystem.TolerantCall().ReConnect(ref tcp, 1, "127.0.0.1", "t1", "u1"));
                Assert.Equal("start", TolerantSystem.TolerantSystem.GetTaskState("t1", "u1"));

                TolerantSystem.TolerantSystem.ModifyTaskState("t1", "u1", "stop");
                tcp = new TcpClient();
                Assert.Equal(2, new TolerantSystem.TolerantCall().ReConnect(ref tcp, 1, "127.0.0.1", "t1", "u1"));
            }
            finally
            {
                if (listener != null) listener.Stop();
            }
        }
    }
}
