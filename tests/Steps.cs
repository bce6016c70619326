using System;
using System.Diagnostics;
using System.IO;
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
            string reply = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return reply;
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

        public static Control Find(Control form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }
    }
}
