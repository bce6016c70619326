/*
 * Tests the forms that read a backup set, each run against the shared center for a new task.
 * MakeSet writes the set with DataStore, and Args builds the run arguments. The test drives the
 * form's controls inside Steps.RunShown, then reads the attributes saved in the task's para file
 * through center.Saved. FindStepThree is the drive shared by the two forms that look a step up by
 * number; the index test drives a combo box instead. Each test then reruns the form with "edit"
 * and checks that the saved choice is unchanged.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The steps that read a backup set of the source folder /srv/files, written by DataStore in
    /// five blocks over three files: the set is picked, a step is looked up, and the choice saved.
    /// WinBackupSetRead offers instead one step per file of the set's files.index folder.
    /// </summary>
    [Collection("center")]
    public class BackupSetTests
    {
        /// <summary>
        /// The one Center instance of the "center" collection, which xUnit hands to every test
        /// class that declares that collection.
        /// </summary>
        private Center center;

        public BackupSetTests(Center center)
        {
            this.center = center;
        }

        /// <summary>
        /// The set folder lies under the center's root, so each test's set is removed when the
        /// center is disposed.
        /// </summary>
        private string MakeSet(string name)
        {
            // Errors come back through e by ref; the set is built without checking it.
            string set = Path.Combine(center.Root, "sets", name), e = "";
            // The name "files" makes the info file files.info, which DataIncrFiles is expected to
            // start with.
            DataStore.DataStore ds = new DataStore.DataStore(3, set, "files", 1, true, "file", new string[] { "/srv/files" }, ref e);
            for (int i = 0; i < 5; i++)
                ds.WriteStore(new byte[600], ref e);
            // The index file holds the source, "all" and "file", joined by [1*sp*1]; the Linux
            // form is expected to save the middle field "all" as SourceFileNames.
            File.WriteAllText(Path.Combine(set, "BakIndexFile"), "/srv/files[1*sp*1]all[1*sp*1]file");
            return set;
        }

        /// <summary>
        /// Builds the run arguments: the run flag "start" or "edit", the task name, the fun Id "1"
        /// that every center.Saved call below reads, and the center's address for the form.
        /// </summary>
        private string Args(string runflag, string task)
        {
            return Steps.Args(center, runflag, task, "1", Steps.UiPara("MasterIp", "127.0.0.1", "Port", Center.Port));
        }

        /// <summary>
        /// Picks the set, ticks its source and looks up step 5 (past the end) and step 3; the found
        /// step is chosen, a file name is given to restore, and Next saves.
        /// </summary>
        private void FindStepThree(Form f, string set, Dialogs dialogs, string[] seen)
        {
            // Pick must be set before the connect click, so that Dialogs answers the folder picker
            // with this set's folder.
            dialogs.Pick = set;
            Steps.Click(f, "btn_conntest_Click");
            Steps.Field<CheckedListBox>(f, "checkedListBox1").SetItemChecked(0, true);
            // The step label is read after the pick; both tests expect "5", one per block MakeSet
            // wrote.
            seen[0] = Steps.Field<Label>(f, "lab_step").Text;
            Steps.Field<RadioButton>(f, "radioButton1").Checked = true;
            TextBox step = Steps.Field<TextBox>(f, "txt_step");
            ListView found = Steps.Field<ListView>(f, "listView1");
            // Blocks are counted from 0, so with five blocks step 5 is past the last one; the list
            // stays empty ("0" in seen[1]) and the form shows the one message the tests expect.
            step.Text = "5";
            Steps.Click(f, "btn_xs_Click");
            seen[1] = found.Items.Count.ToString();
            step.Text = "3";
            Steps.Click(f, "btn_xs_Click");
            // Selecting the found row and clicking it is what makes step 3 the choice that is
            // later saved as SaveIncrCount.
            found.Items[0].Selected = true;
            Steps.Click(f, "listView1_Click");
            CheckBox byName = Steps.Field<CheckBox>(f, "checkBox2");
            // The by-name box is set only when the lookup finds one, so the same drive serves both
            // forms; only the Win test checks restoreFileOrDirName.
            if (byName != null)
            {
                byName.Checked = true;
                Steps.Field<TextBox>(f, "txt_fileOrDir").Text = "a.txt";
            }
            Steps.Click(f, "btn_Next_Click");
        }

        [Fact]
        public void WinBackupSetReadFindsAStepInTheSetAndEditRestoresIt()
        {
            string set = MakeSet("win"), para = center.NewTask("restore");
            string[] seen = new string[2];
            using (Dialogs dialogs = new Dialogs())
            {
                // RunShown returns "complete" only after the drive's last Next; the attributes
                // below are read after that.
                Assert.Equal("complete", Steps.RunShown("WinBackupSetReadFormDataStore", Args("start", "restore"), f => FindStepThree(f, set, dialogs, seen)));
                // The messages are compared as one string, so any message box besides the one from
                // the step-5 lookup fails here.
                Assert.Equal("选择的参数上没有备份集！", dialogs.All);
            }
            Assert.Equal(new[] { "5", "0" }, seen);
            Assert.Equal("3", center.Saved(para, "1", "SaveIncrCount"));
            // Only the two ends of DataIncrFiles are checked: it starts with the info file and
            // ends with the third step's log and the index file, joined by [1*appsp*1].
            string incr = center.Saved(para, "1", "DataIncrFiles");
            Assert.StartsWith(Path.Combine(set, "files.info"), incr);
            Assert.EndsWith(Path.Combine(set, "stlogfiles3.log") + "[1*appsp*1]" + Path.Combine(set, "BakIndexFile"), incr);

            // The edit run reopens the saved task; it must leave the step, the file name and the
            // whole DataIncrFiles string as the start run saved them.
            Assert.Equal("edit", Steps.Run("WinBackupSetReadFormDataStore.exe", Args("edit", "restore")));
            Assert.Equal("3", center.Saved(para, "1", "SaveIncrCount"));
            Assert.Equal("a.txt", center.Saved(para, "1", "restoreFileOrDirName"));
            Assert.Equal(incr, center.Saved(para, "1", "DataIncrFiles"));
        }

        [Fact]
        public void LinuxWinBackupSetReadFindsAStepThroughTheHostAgent()
        {
            string set = MakeSet("linux"), para = center.NewTask("linux");
            string[] seen = new string[2];
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.Equal("complete", Steps.RunShown("LinuxWinBackupSetReadFormDataStore", Args("start", "linux"), f => FindStepThree(f, set, dialogs, seen)));
                Assert.Equal("选择的参数上没有备份集！", dialogs.All);
            }
            Assert.Equal(new[] { "5", "0" }, seen);
            Assert.Equal("3", center.Saved(para, "1", "SaveIncrCount"));
            // "all" is the middle field of the line MakeSet wrote to BakIndexFile.
            Assert.Equal("all", center.Saved(para, "1", "SourceFileNames"));

            Assert.Equal("edit", Steps.Run("LinuxWinBackupSetReadFormDataStore.exe", Args("edit", "linux")));
            Assert.Equal("3", center.Saved(para, "1", "SaveIncrCount"));

            // A task saved with a file list per source keeps its lists through an edit.
            string files = "files[2*appsp*2]/srv/files/a.txt[2*appsp*2][1*appsp*1]", listed = center.NewTask("listed"), e = "";
            // This para file is written directly with CreateNodeValue rather than through the
            // form: a per-source file list, and a DataIncrFiles holding only the info file with a
            // trailing separator. The edit run must keep SourceFileNames exactly as written.
            center.Remote.CreateNodeValue(listed, "/para", new string[] { }, "fun", "", new[] { "Id", "MasterIp", "Port", "SourceDir", "SourceFileNames", "DataIncrFiles", "SaveIncrCount" },
                new[] { "1", "127.0.0.1", Center.Port, "/srv/files", files, Path.Combine(set, "files.info") + "[1*appsp*1]", "3" }, ref e);
            Assert.Equal("edit", Steps.Run("LinuxWinBackupSetReadFormDataStore.exe", Args("edit", "listed")));
            Assert.Equal(files, center.Saved(listed, "1", "SourceFileNames"));
        }

        [Fact]
        public void WinBackupSetReadOffersTheIndexStepsOnlyAndEditRestoresTheChoice()
        {
            string set = MakeSet("index"), para = center.NewTask("index");
            // Three empty files, files1 to files3, so the form can offer only three steps.
            Directory.CreateDirectory(Path.Combine(set, "files.index"));
            for (int i = 1; i <= 3; i++)
                File.WriteAllText(Path.Combine(set, "files.index", "files" + i), "");
            using (Dialogs dialogs = new Dialogs())
            {
                Assert.Equal("complete", Steps.RunShown("WinBackupSetRead", Args("start", "index"), delegate (Form f)
                {
                    dialogs.Pick = set;
                    Steps.Click(f, "btn_conntest_Click");
                    CheckedListBox sources = Steps.Field<CheckedListBox>(f, "checkedListBox1");
                    // The source is selected and its click handler called here; it is not ticked
                    // as it is in FindStepThree.
                    sources.SelectedIndex = 0;
                    Steps.Click(f, "checkedListBox1_Click");
                    ComboBox steps = Steps.Field<ComboBox>(f, "comboBox1");
                    // 4 is not one of the three index steps, so the test expects this Next to show
                    // the one message it checks and to save nothing.
                    steps.Text = "4";
                    Steps.Click(f, "btn_Next_Click");
                    steps.Text = "2";
                    Steps.Click(f, "btn_Next_Click");
                }));
                Assert.Equal("请选择回退步数!", dialogs.All);
            }
            // Only the second choice, 2, is saved, together with the files.index folder as
            // DataIncrDir.
            Assert.Equal("2", center.Saved(para, "1", "SaveIncrCount"));
            Assert.Equal(Path.Combine(set, "files.index"), center.Saved(para, "1", "DataIncrDir"));

            Assert.Equal("edit", Steps.Run("WinBackupSetRead.exe", Args("edit", "index")));
            Assert.Equal("2", center.Saved(para, "1", "SaveIncrCount"));
        }
    }
}
