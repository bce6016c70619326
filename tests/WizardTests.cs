/*
 * Tests TaskGuide's Form1, the SavePath and DelFileFromDir step programs, and TaskGuideEvent
 * against the shared center. Wizard tests first write an engine config into Config, add an sp
 * entry for it to the Admin user's sPackage file and, when needed, a mod entry for a shell-script
 * step to funLibrary. They then press Next through reflection and wait until the wizard disposes
 * itself. Private Form1 methods such as GetUiParaValueOutXml and ExecProcess are also called
 * directly by reflection. Results are read back from the task's para file through center.Saved or
 * from files the steps wrote.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>TaskGuide and the step programs SavePath and DelFileFromDir.</summary>
    [Collection("center")]
    public class WizardTests
    {
        /// <summary>
        /// Shared fixture of the "center" collection, set by the constructor.
        /// </summary>
        private Center center;

        public WizardTests(Center center)
        {
            this.center = center;
        }

        [Fact]
        public void SavePathSavesItsNodeWhenStartedAsTaskGuideStartsIt()
        {
            // Creates the para file first; without it the step's save would fail.
            string para = center.NewTask("saved");
            string ui = Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "RemoteDir", "/srv/backup", "SaveRoot", "1");
            Assert.Equal("complete", Steps.Run("SavePath.exe", Steps.Args(center, "start", "saved", "1", ui)));
            // Each value given in uipara is saved as an attribute of fun node 1.
            Assert.Equal("/srv/backup", center.Saved(para, "1", "RemoteDir"));
            Assert.Equal("1", center.Saved(para, "1", "SaveRoot"));
            Assert.Equal(Center.Port, center.Saved(para, "1", "Port"));
        }

        [Fact]
        public void DelFileFromDirAsksTheHostForItsTaskFolder()
        {
            string para = center.NewTask("cleanup");
            // TmpDir set to AppTaskTmp asks the step to use the task's own folder on the host
            // instead of a given path.
            string ui = Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port, "TmpDir", "AppTaskTmp", "Deltype", "1", "DetailFiles", "", "FileType", "*.tmp", "SubDir", "0", "BkDelFile", "0");
            Assert.Equal("complete", Steps.Run("DelFileFromDir.exe", Steps.Args(center, "start", "cleanup", "2", ui)));
            // The expected folder is built under the center root with forward slashes and named
            // after the task.
            string dir = center.Root + "/Data/User/Admin/Task/cleanup";
            Assert.Equal(dir, center.Saved(para, "2", "TmpDir"));
            Assert.True(Directory.Exists(dir));
        }

        [Fact]
        public void TheWizardRunsAHiddenStepAndGoesBackOneStepOnUpstep()
        {
            // A visible step that answers "upstep" the first time and "complete" the next, and
            // writes down the arguments it got.
            string script = Path.Combine(Center.Bin, "bin", "step.sh");
            // The wizard runs visible steps from the bin folder under the test bin path, so the
            // script is placed there.
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            // Removes the marker and argument files left by an earlier run, so this run starts
            // with the upstep reply and the count of two runs holds.
            File.Delete(script + ".up");
            File.Delete(script + ".args");
            // The script appends its arguments to step.sh.args on each run. On the first run it
            // creates the .up marker and replies upstep naming itself with edit; on later runs it
            // replies complete.
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" >> \"$0.args\"\nif [ -f \"$0.up\" ]; then printf complete; else touch \"$0.up\"; printf 'upstep[1*sp*1]step.sh[1*sp*1]edit'; fi\n");
            // The script is started directly as a program, so it must be executable.
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            // Registers module Script with ExecFile step.sh and one parameter, Dir, inside
            // funLibrary's module element.
            File.WriteAllText(Path.Combine(center.Root, "Config", "funLibrary"), File.ReadAllText(Path.Combine(center.Root, "Config", "funLibrary")).Replace("</module>", "<mod Id=\"Script\" ExecFile=\"step.sh\" Para=\"Dir\" /></module>"));
            // Engine "scripted" has a hidden SavePath step whose ParaInitValue fields, split by
            // [1*sp*1], fill its four parameters in order, then a visible Script step.
            File.WriteAllText(Path.Combine(center.Root, "Config", "scripted"), "<config Id=\"0\" Img=\"test\" Engine=\"scripted\">"
                + "<fun Id=\"1\" Mod=\"SavePath\" ExeDisplay=\"false\" ParaInitValue=\"127.0.0.1[1*sp*1]" + Center.Port + "[1*sp*1]/srv/hidden[1*sp*1]0\" />"
                + "<fun Id=\"2\" Mod=\"Script\" ExeDisplay=\"true\" ParaInitValue=\"D:\\data\" /></config>");
            string sp = Path.Combine(center.Root, "Data", "User", "Admin", "sPackage", "sPackage");
            // Adds the engine to Admin's sPackage so the wizard can find it by name.
            File.WriteAllText(sp, File.ReadAllText(sp).Replace("</config>", "<sp Name=\"scripted\" Img=\"test\">aaa</sp></config>"));

            zaltaToProPara.ProParaClass para = center.Para();
            para.RunFlag = "start";
            para.TaskName = "scripted";
            // RunFlag start and TaskName set to the engine name make the wizard build a new task
            // from the "scripted" engine.
            zaltaTo.TaskGuide.Form1 guide = new zaltaTo.TaskGuide.Form1(para, true);
            using (Dialogs dialogs = new Dialogs())
            {
                guide.Show();
                // The name typed here becomes the new task's name and therefore its para file
                // name.
                Steps.Find(guide, "txt_name").Text = "looped";
                typeof(zaltaTo.TaskGuide.Form1).GetMethod("btn_Next_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(guide, new object[] { null, null });
                // The wizard runs its steps on its own and closes itself at the end; the test
                // waits for that.
                Dialogs.Until(() => guide.IsDisposed);
                // The last message is the missing bin\TaskFinish.exe.
                Assert.Contains("TaskFinish.exe", dialogs.All);
            }
            string[] runs = File.ReadAllLines(script + ".args");
            // Two lines mean the script step ran twice: once answering upstep, then once answering
            // complete.
            Assert.Equal(2, runs.Length);
            // The second run still received Dir's initial value from the engine's ParaInitValue.
            Assert.Contains("Dir.init=[mark]D:\\data[mark]", runs[1]);
            // The hidden SavePath step saved the RemoteDir taken from ParaInitValue into the new
            // task's para file.
            Assert.Equal("/srv/hidden", center.Saved(center.At("Data\\User\\Admin\\Task\\looped.zaltaTo.Task.Para"), "1", "RemoteDir"));
        }

        [Fact]
        public void TheWizardCopesWithAnEngineThatDoesNotFitItsSteps()
        {
            MethodInfo uipara = typeof(zaltaTo.TaskGuide.Form1).GetMethod("GetUiParaValueOutXml", BindingFlags.NonPublic | BindingFlags.Instance);
            zaltaTo.TaskGuide.Form1 guide = new zaltaTo.TaskGuide.Form1(center.Para(), true);
            System.Xml.XmlDocument fun = new System.Xml.XmlDocument();
            // Fewer labels and initial values than SavePath has parameters: the rest are empty.
            fun.LoadXml("<fun Id=\"1\" Mod=\"SavePath\" ExeDisplay=\"true\" ParaMemo=\"主机\" ParaInitValue=\"127.0.0.1\" />");
            using (Dialogs dialogs = new Dialogs())
            {
                // Arguments are the remote service, the fun element, the para path of a new task
                // and five empty strings. The result is the uipara text for that step.
                string xn = (string)uipara.Invoke(guide, new object[] { center.Remote, fun.DocumentElement, center.NewTask("short"), "", "", "", "", "" });
                Assert.Contains("Port.memo=[mark][mark]", xn);
                Assert.Contains("SaveRoot.init=[mark][mark]", xn);
                // A dialog naming ParaListValues is shown as well, and the call still returns
                // text.
                Assert.Contains("ParaListValues", dialogs.All);
            }

            // A step's output is read while it runs, however long it is.
            string script = Path.Combine(Center.Bin, "bin", "talks.sh");
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            // The script writes 200000 'x' characters to its output.
            File.WriteAllText(script, "#!/bin/sh\nhead -c 200000 /dev/zero | tr '\\0' x\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string output = null;
            // ExecProcess runs on its own thread, so a hang fails the join below instead of
            // blocking the test.
            System.Threading.Thread run = new System.Threading.Thread(() => output = (string)typeof(zaltaTo.TaskGuide.Form1).GetMethod("ExecProcess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(guide, new object[] { script, "" }));
            run.Start();
            Assert.True(run.Join(20000));
            // All 200000 characters were collected.
            Assert.Equal(200000, output.Length);

            // A step that funLibrary does not know stops the wizard with the message.
            File.WriteAllText(Path.Combine(center.Root, "Config", "unknown"), "<config Id=\"0\" Img=\"test\" Engine=\"unknown\"><fun Id=\"1\" Mod=\"Missing\" ExeDisplay=\"true\" /></config>");
            string sp = Path.Combine(center.Root, "Data", "User", "Admin", "sPackage", "sPackage");
            File.WriteAllText(sp, File.ReadAllText(sp).Replace("</config>", "<sp Name=\"unknown\" Img=\"test\">aaa</sp></config>"));
            zaltaToProPara.ProParaClass para = center.Para();
            para.RunFlag = "start";
            para.TaskName = "unknown";
            guide = new zaltaTo.TaskGuide.Form1(para, true);
            using (Dialogs dialogs = new Dialogs())
            {
                guide.Show();
                Steps.Find(guide, "txt_name").Text = "unknowntask";
                typeof(zaltaTo.TaskGuide.Form1).GetMethod("btn_Next_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(guide, new object[] { null, null });
                // The wizard is again left to run on its own until it closes itself.
                Dialogs.Until(() => guide.IsDisposed, 20);
                Assert.True(guide.IsDisposed);
                // The message shown on the way out contains "信息提示-3".
                Assert.Contains("信息提示-3", dialogs.All);
            }
        }

        [Fact]
        public void MssqlEngineHandsMssqlOpTheProductionAndTheCheckTheStandby()
        {
            string para = center.NewTask("mssql"), e = "";
            brasaRia.RemoteService remote = center.Remote;
            // Fun 1 holds MasterIp and Pwd, fun 2 SavePath and fun 3 RemoteIp; the engine's steps
            // draw on these saved values.
            remote.CreateNodeValue(para, "/para", new string[] { }, "fun", "", new[] { "Id", "MasterIp", "Pwd" }, new[] { "1", "10.0.0.1", "secret" }, ref e);
            remote.CreateNodeValue(para, "/para", new string[] { }, "fun", "", new[] { "Id", "SavePath" }, new[] { "2", "/srv/mssql" }, ref e);
            remote.CreateNodeValue(para, "/para", new string[] { }, "fun", "", new[] { "Id", "RemoteIp" }, new[] { "3", "10.0.0.2" }, ref e);
            System.Xml.XmlDocument engine = new System.Xml.XmlDocument();
            // The engine config "mssql同步" from the center's Config folder supplies the fun
            // elements whose uipara text is built below.
            engine.Load(Path.Combine(center.Root, "Config", "mssql同步"));
            zaltaTo.TaskGuide.Form1 guide = new zaltaTo.TaskGuide.Form1(center.Para(), true);
            MethodInfo uipara = typeof(zaltaTo.TaskGuide.Form1).GetMethod("GetUiParaValueOutXml", BindingFlags.NonPublic | BindingFlags.Instance);
            // Builds one step's uipara text from the engine fun element with that Id, using the
            // para file filled in above.
            Func<string, string> step = id => (string)uipara.Invoke(guide, new object[] { remote, engine.SelectSingleNode("/config/fun[@Id='" + id + "']"), para, "", "", "", "", "" });
            string op = step("2"), check = step("4");
            // Step 2 gets the values saved by fun 1 as relev values, while its own SavePath from
            // fun 2 comes as init.
            Assert.Contains("MasterIp.relev=[mark]10.0.0.1[mark]", op);
            Assert.Contains("Pwd.relev=[mark]secret[mark]", op);
            Assert.Contains("SavePath.init=[mark]/srv/mssql[mark]", op);
            // Step 4 gets MasterIp from fun 1, RemoteIp from fun 3 and SavePath from fun 2, all as
            // relev values.
            Assert.Contains("MasterIp.relev=[mark]10.0.0.1[mark]", check);
            Assert.Contains("RemoteIp.relev=[mark]10.0.0.2[mark]", check);
            Assert.Contains("SavePath.relev=[mark]/srv/mssql[mark]", check);
        }

        [Fact]
        public void TaskGuideEventSavesEveryControlIncludingAnEmptyOne()
        {
            string para = center.NewTask("event");
            Hashtable ht = new Hashtable();
            // The empty Dir box checks that an empty control value is still saved.
            string[] names = { "Host", "Dir", "Port" }, texts = { "h1", "", Center.Port };
            for (int i = 0; i < 3; i++)
            {
                TextBox box = new TextBox();
                box.Name = names[i];
                box.Text = texts[i];
                // Controls are looked up by name in the hashtable; sub.Para lists the names to
                // save, separated by commas.
                ht[names[i]] = box;
            }
            // The hashtable also carries the main form under the key "mainform".
            ht["mainform"] = new Form();
            ParaStruct.funInterfSubPara sub = new ParaStruct.funInterfSubPara();
            sub.HtObject = ht;
            sub.FunID = "5";
            sub.Userid = "Admin";
            sub.TaskID = "event";
            sub.Para = "Host,Dir,Port";
            // Host field with three parts, host, remote service port and center root, separated by
            // [2*sp*2].
            sub.ArrayObject = "127.0.0.1[2*sp*2]" + Center.RmPort + "[2*sp*2]" + center.Root;
            ParaStruct.funInterfPara objpara = new ParaStruct.funInterfPara();
            objpara.Para = sub;
            // Dialogs stays active during the call so any message box is caught instead of
            // blocking the test.
            using (new Dialogs())
                new TaskGuideEvent.TaskGuideEventClass().GetCtlValue(objpara);
            Assert.Equal("h1", center.Saved(para, "5", "Host"));
            // Dir is saved as an empty attribute rather than left out.
            Assert.Equal("", center.Saved(para, "5", "Dir"));
            Assert.Equal(Center.Port, center.Saved(para, "5", "Port"));
        }
    }
}
