/*
 * Tests shared library classes that do not need the center: IniFile, PublicFileWatcher, the socket
 * message readers and file receivers, the HandSwitch title format and TolerantSystem's reconnect.
 * The readers and receivers copied into several assemblies are reached by reflection from
 * assembly-qualified type names. Pair gives each socket check a connected loopback pair on a free
 * port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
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
            // Both sections have a port key, so the reads show that lookups stay within one
            // section.
            File.WriteAllText(f, "[LOCAL]\nport=6000\n[CENTER]\nip=127.0.0.1\nport=7000\n");
            IniFile ini = new IniFile(f);
            // The lookup is expected to be case-insensitive: "center" finds [CENTER]. A missing
            // key reads as "".
            Assert.Equal("7000", ini.IniReadValue("center", "port"));
            Assert.Equal("", ini.IniReadValue("CENTER", "rmport"));

            // IniWriteValue returns "" on success and an error text otherwise, as for the file
            // that does not exist.
            Assert.Equal("", ini.IniWriteValue("CENTER", "port", "7100"));
            Assert.Equal("7100", ini.IniReadValue("CENTER", "port"));
            Assert.Equal("6000", ini.IniReadValue("LOCAL", "port"));
            Assert.NotEqual("", new IniFile(f + ".none").IniWriteValue("CENTER", "port", "1"));

            // A key or section that is not there yet is added.
            Assert.Equal("", ini.IniWriteValue("LOCAL", "ip", "127.0.0.2"));
            // The new key is added to an existing section and the new section is created, while
            // the earlier CENTER value stays.
            Assert.Equal("", ini.IniWriteValue("TASK", "state", "start"));
            Assert.Equal("127.0.0.2", ini.IniReadValue("LOCAL", "ip"));
            Assert.Equal("start", ini.IniReadValue("TASK", "state"));
            Assert.Equal("7100", ini.IniReadValue("CENTER", "port"));
        }

        [Fact]
        public void FileWatcherRecordsACreatedAndADeletedFileAndFolderOnce()
        {
            // Events in mon are recorded as .ql files in save.
            string mon = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string save = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            PublicFileWatcher.PublicFileWatcher w = new PublicFileWatcher.PublicFileWatcher();
            // A second update replaces the watchers of the first.
            w.FileWatcherAndDriverUpdate(new string[] { mon }, new string[] { save }, true);
            // After the second update, the Single check below must find the create recorded once,
            // not once per watcher.
            w.FileWatcherAndDriverUpdate(new string[] { mon }, new string[] { save }, true);

            string f = Path.Combine(mon, "a.txt"), d = Path.Combine(mon, "sub");
            File.WriteAllText(f, "x");
            Directory.CreateDirectory(d);
            Thread.Sleep(1500);
            File.Delete(f);
            Directory.Delete(d);
            string all = "";
            // Polls for up to 50 × 200 ms = 10 s until the folder's delete record, the last event
            // made, appears. All .ql files are reread each round.
            for (int i = 0; i < 50 && all.IndexOf("[*delete*]d" + d) < 0; i++)
            {
                Thread.Sleep(200);
                all = "";
                foreach (string ql in Directory.GetFiles(save, "*.ql"))
                    all += File.ReadAllText(ql) + "\n";
            }
            // Records are the event in [*...*], then f for a file or d for a folder, then the
            // path; exactly one line must equal the file's create record.
            Assert.Single(all.Split('\n'), "[*create*]f" + f);
            Assert.Contains("[*delete*]f" + f, all);
            Assert.Contains("[*create*]d" + d, all);
            Assert.Contains("[*delete*]d" + d, all);

            // Stopped, it records nothing more.
            w.FileWatcherAndDriverUpdate(new string[] { mon }, new string[] { save }, false);
            // With the watchers stopped by the false update, a new file must not appear in any
            // record.
            File.WriteAllText(Path.Combine(mon, "b.txt"), "x");
            Thread.Sleep(1500);
            foreach (string ql in Directory.GetFiles(save, "*.ql"))
                Assert.DoesNotContain("b.txt", File.ReadAllText(ql));

            // A record that cannot be moved out of the staging folder stays there.
            Directory.Delete(save, true);
            // The write needs the folder save + ".rxjt" to exist after save is deleted; the test
            // never creates that folder itself.
            File.WriteAllText(Path.Combine(save + ".rxjt", "1.ql"), "x");
            // The handler is called directly on its own thread, so a hang shows as a failed
            // 5-second Join rather than a stuck test.
            Thread handler = new Thread(() => w.Ql_fileWatcher_Created(null, new FileSystemEventArgs(WatcherChangeTypes.Created, save + ".rxjt", "1.ql")));
            handler.Start();
            Assert.True(handler.Join(5000));
            Assert.True(File.Exists(Path.Combine(save + ".rxjt", "1.ql")));
            Directory.Delete(mon, true);
            Directory.Delete(save + ".rxjt", true);
        }

        /// <summary>A connected pair of sockets on a free port: the client end and the accepted end.</summary>
        private static TcpClient[] Pair()
        {
            // Port 0 lets the system choose a free port; the listener stops after its one accept,
            // and the pair stays connected.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            TcpClient accepted = listener.AcceptTcpClient();
            listener.Stop();
            return new[] { client, accepted };
        }

        private static void Write(NetworkStream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        [Fact]
        public void EachMessageReaderReadsALongMessageWhole()
        {
            // 20000 characters of three UTF-8 bytes each make 60000 bytes to read.
            string message = new string('中', 20000);
            foreach (string type in new[] { "NetStreamFun, cloudPlatform", "NetStreamFun, zaltaTo.EventLogM", "NetStreamFun, zaltaTo.LicenseM", "NetStreamFun, LogProcessCenter", "Public_Function, TreeControl" })
            {
                TcpClient[] pair = Pair();
                Write(pair[1].GetStream(), message);
                Thread.Sleep(300);
                object reader = Activator.CreateInstance(Type.GetType(type, true));
                // Compared with == inside Assert.True, so a failure reports the type name rather
                // than two 20000-character strings.
                Assert.True(message == (string)reader.GetType().GetMethod("get_NS_str").Invoke(reader, new object[] { pair[0].GetStream(), 10000 }), type);
                pair[0].Close();
                pair[1].Close();
            }
        }

        [Fact]
        public void EachFileReceiverRefusesAPathOutsideItsFolder()
        {
            foreach (string type in new[] { "Tran_Client, cloudPlatform", "Tran_Client, zaltaTo.EventLogM", "Tran_Client, zaltaTo.LicenseM", "NetTran, TreeControl" })
            {
                string outside = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                TcpClient[] pair = Pair();
                // The sender's side: name, size and one byte, each after the receiver's reply.
                Thread sender = new Thread(delegate ()
                {
                    // The receiver's replies are single bytes. IOException is caught because the
                    // receiver may close the socket early after refusing the path.
                    try
                    {
                        NetworkStream s = pair[1].GetStream();
                        Write(s, outside);
                        s.ReadByte();
                        Write(s, "1");
                        s.ReadByte();
                        s.WriteByte(120);
                        s.ReadByte();
                    }
                    catch (IOException) { }
                });
                sender.Start();
                object receiver = Activator.CreateInstance(Type.GetType(type, true));
                // Reflection wraps the receiver's exceptions in TargetInvocationException, so a
                // refusal that throws still reaches the checks.
                try { receiver.GetType().GetMethod("ReceiveFile").Invoke(receiver, new object[] { pair[0], pair[0].GetStream() }); }
                catch (TargetInvocationException) { }
                // Closing the receiver's end gives a sender blocked in ReadByte end of stream
                // (-1), so it can finish within the Join.
                pair[0].Close();
                Assert.True(sender.Join(5000));
                pair[1].Close();
                Assert.False(File.Exists(outside), type);

                // A sender that stops before the whole file has come ends the receive.
                string inside = Path.Combine(Center.Bin, Guid.NewGuid().ToString("N"));
                // The path is under this test folder, and the sender declares 10 bytes, sends one
                // and closes.
                pair = Pair();
                sender = new Thread(delegate ()
                {
                    NetworkStream s = pair[1].GetStream();
                    Write(s, inside);
                    s.ReadByte();
                    Write(s, "10");
                    s.ReadByte();
                    s.WriteByte(120);
                    pair[1].Close();
                });
                sender.Start();
                Thread receive = new Thread(delegate ()
                {
                    try { receiver.GetType().GetMethod("ReceiveFile").Invoke(receiver, new object[] { pair[0], pair[0].GetStream() }); }
                    catch (TargetInvocationException) { }
                });
                receive.Start();
                // The receive must end within 5 s once the stream closes with nine bytes still
                // due.
                Assert.True(receive.Join(5000), type);
                pair[0].Close();
                // File.Delete does not throw when the receiver left no file.
                File.Delete(inside);
            }
        }

        [Fact]
        public void TitleIsPaddedToFortyCharactersAndALongerOneIsRefused()
        {
            // Each title is padded with spaces to 40 characters: "[SWCMD]" is 7 characters plus 33
            // spaces. The value follows the title directly, and the two halves are joined by
            // [c*sp*c].
            string s = zaltaTo.HandSwitch.TranProtocol.tranProContentProcess("[SWCMD]", "f", "1.2.3.4[1*sp*1]6000", "[ExecFun]", "f", "GetHostSystemRes");
            Assert.Equal("[SWCMD]".PadRight(40) + "f1.2.3.4[1*sp*1]6000[c*sp*c]" + "[ExecFun]".PadRight(40) + "fGetHostSystemRes", s);
            // A 41-character title gives "-1".
            Assert.Equal("-1", zaltaTo.HandSwitch.TranProtocol.FormatTitleInfo(new string('t', 41), "x"));
        }
    
        [Fact]
        public void ReconnectUsesTheDefaultPortAndStopsForAStoppedTask()
        {
            // No [LOCAL] port in this folder's config\system.ini, so 6000 is dialled.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 6000);
            // If port 6000 is taken, the listener is dropped and the test dials whatever listens
            // there.
            try { listener.Start(); } catch (SocketException) { listener = null; }
            try
            {
                // The state is kept per task and user, here t1 and u1.
                TolerantSystem.TolerantSystem.ModifyTaskState("t1", "u1", "start");
                TcpClient tcp = new TcpClient();
                // With the state "start", ReConnect is expected to return 1 and to leave the state
                // as "start".
                Assert.Equal(1, new TolerantSystem.TolerantCall().ReConnect(ref tcp, 1, "127.0.0.1", "t1", "u1"));
                Assert.Equal("start", TolerantSystem.TolerantSystem.GetTaskState("t1", "u1"));

                TolerantSystem.TolerantSystem.ModifyTaskState("t1", "u1", "stop");
                tcp = new TcpClient();
                // Once the state is "stop", the same call is expected to return 2.
                Assert.Equal(2, new TolerantSystem.TolerantCall().ReConnect(ref tcp, 1, "127.0.0.1", "t1", "u1"));
            }
            finally
            {
                // Stopped only if this test started it.
                if (listener != null) listener.Stop();
            }
        }
    }
}
