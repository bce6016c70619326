using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Starts a step program with the nine fields that TaskGuide gives it.</summary>
    public static class Steps
    {
        const string sp = "[1*sp*1]";

        /// <summary>The uipara field: name/value pairs as init values.</summary>
        public static string UiPara(params string[] pairs)
        {
            string xml = "<uipara ";
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                xml += pairs[i] + ".init=[mark]" + pairs[i + 1] + "[mark] ";
            return (xml + "ModTitle=[mark]test[mark] />").Replace(" ", "[empty]");
        }

        public static string Args(Center center, string runflag, string task, string funid, string uipara)
        {
            return runflag + sp + "engine" + sp + "title" + sp + task + sp + "Admin" + sp + funid + sp
                + "127.0.0.1[2*sp*2]" + Center.RmPort + "[2*sp*2]" + center.Root + "[2*sp*2]" + Center.Port + sp + uipara + sp + "false";
        }

        private static Process Start(string exe, string args)
        {
            ProcessStartInfo si = new ProcessStartInfo(Path.GetFullPath(Path.Combine(Center.Bin, "..", "..", "..", "out", "desktop", "bin", exe)), args.Replace("\\", "\\\\"));
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(si);
        }

        /// <summary>Runs the program from out\desktop\bin as TaskGuide does and returns its reply.</summary>
        public static string Run(string exe, string args)
        {
            Process p = Start(exe, args);
            if (!p.WaitForExit(60000))
                p.Kill();
            return p.StandardOutput.ReadToEnd();
        }

        /// <summary>
        /// Starts the programs as Run does, each with its entry. A refused entry shows its message
        /// and waits there, so each program that has neither answered nor ended after a while has
        /// refused; they are stopped. Returns whether all refused.
        /// </summary>
        public static bool Refused(params string[] exeAndArgs)
        {
            Process[] started = new Process[exeAndArgs.Length / 2];
            for (int i = 0; i < started.Length; i++)
                started[i] = Start(exeAndArgs[2 * i], exeAndArgs[2 * i + 1]);
            System.Threading.Thread.Sleep(8000);
            bool all = true;
            foreach (Process p in started)
            {
                all &= !p.HasExited;
                if (!p.HasExited)
                    p.Kill();
                all &= p.StandardOutput.ReadToEnd() == "";
            }
            return all;
        }

        /// <summary>
        /// Runs the step program's Main in this process with its window shown and hands the form
        /// to drive once it is up, as a user would work it; returns the program's answer.
        /// </summary>
        public static string RunShown(string exe, string args, Action<Form> drive)
        {
            Assembly program = Assembly.Load(exe);
            TextWriter stdout = Console.Out;
            StringWriter reply = new StringWriter();
            Exception failed = null;
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Assembly == program && f.Visible)
                    {
                        timer.Stop();
                        try { drive(f); }
                        catch (Exception ex) { failed = ex; }
                        if (!f.IsDisposed)
                            f.Close();
                        return;
                    }
            };
            Console.SetOut(reply);
            timer.Start();
            try
            {
                program.EntryPoint.Invoke(null, new object[] { new string[] { args.Replace("[1*sp*1]false", "[1*sp*1]true") } });
            }
            finally
            {
                timer.Dispose();
                Console.SetOut(stdout);
            }
            if (failed != null)
                throw failed;
            return reply.ToString();
        }

        /// <summary>Calls a handler of the form, as its button or list does.</summary>
        public static void Click(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        public static T Field<T>(Form form, string name)
        {
            FieldInfo field = form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return field == null ? default(T) : (T)field.GetValue(form);
        }

        public static Control Find(Control form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }
    }
}
