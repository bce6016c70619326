/*
 * Dialogs polls Application.OpenForms every 100 ms with a Windows Forms timer, which ticks only
 * while the creating thread pumps messages. Each poll records the text of any message box and
 * closes it, and answers the remote folder picker with Pick. Until pumps messages so that these
 * ticks can run while a test waits. The assembly attribute runs tests one at a time, so a Dialogs
 * sees only the forms of its own test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Closes the message boxes that the code under test shows, on any thread, and keeps their
    /// texts; a folder picker (RemoteDirForm) that opens returns Pick.
    /// </summary>
    public class Dialogs : IDisposable
    {
        /// <summary>
        /// Read and written under a lock on itself.
        /// </summary>
        public readonly List<string> Texts = new List<string>();
        /// <summary>
        /// While Pick is null, the folder picker is left open.
        /// </summary>
        public string Pick;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Dialogs()
        {
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // OpenForms is copied first because closing a form removes it from the collection
                // during the loop.
                Form[] forms = new Form[Application.OpenForms.Count];
                ((ICollection)Application.OpenForms).CopyTo(forms, 0);
                foreach (Form f in forms)
                {
                    // Message boxes are found by type name, and their text is read from the
                    // private msgbox_text field.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        lock (Texts)
                            Texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                    else if (f is RemoteDirForm && Pick != null)
                    {
                        ((RemoteDirForm)f).pathlist.Add(Pick);
                        // The chosen path is added to the picker's list before it is closed.
                        f.Close();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Pumps this thread's messages until done() or the time is up.</summary>
        public static void Until(Func<bool> done, int seconds = 60)
        {
            // Returns when done() is true or time runs out, without saying which; callers check
            // for themselves.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets the form timers tick while this thread waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public string All
        {
            // Messages are joined with "\n" in the order they were closed, so tests compare them
            // all at once; with no message the result is "".
            get { lock (Texts) return string.Join("\n", Texts); }
        }

        public void Dispose()
        {
            // Stopping the timer leaves any open form as it is.
            timer.Stop();
            timer.Dispose();
        }
    }
}
