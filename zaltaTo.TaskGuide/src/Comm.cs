/*
 * Helpers for a task wizard that reach the center's RemoteService through Program.remotenet.
 * GetTaskList returns a user's tasks, or an empty array on any exception. ExecProcess runs a step
 * without showing it. It reads each parameter named in modPara from an XML string inside args and
 * writes the values into the task parameter file, then returns the same outcome strings a step
 * program would.
 */
using System;
using System.IO;
using System.Xml;
using brasaRia;

namespace zaltaTo.TaskGuide
{
    public class Comm
    {
        /// <summary>
        /// 获取用户的任务清单
        /// </summary>
        public string[] GetTaskList(string UserId, ref string error)
        {
            try
            {
                // Any exception, including one raised while connecting, ends in an empty array,
                // with error holding the exception's message.
                RemoteService remote = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);
                return remote.GetTaskList(UserId, ref error);
            }
            catch (Exception ep)
            {
                error = ep.Message;
            }
            return new string[0];
        }

        /// <summary>
        /// 不显示的步骤：不启动程序，直接把 uipara 中 modPara 各参数的值(有 relev 取 relev，否则取 init)
        /// 写入任务参数文件中此步骤的 fun 节点，像步骤程序一样返回 "complete"(新建)或运行标志(修改)。
        /// args 与步骤程序的 9 个字段相同。
        /// </summary>
        public string ExecProcess(string args, string modPara)
        {
            string error = "";
            try
            {
                // Fields used after splitting on system_sp1: 0 is the run flag, 3 the task name, 4
                // the user id, 5 the fun id, 6 holds the root folder as its third system_sp2 part,
                // and 7 is the XML.
                string[] arg = args.Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp1 }, StringSplitOptions.None);
                string runflag = arg[0].Trim(), taskname = arg[3].Trim(), userid = arg[4].Trim(), funid = arg[5].Trim();
                string root = arg[6].Split(new string[] { zaltaToseparate.zaltaToseparate.system_sp2 }, StringSplitOptions.None)[2].Trim();
                XmlDocument doc = new XmlDocument();
                // In the XML text, "[empty]" stands for a space and "[mark]" for a double quote.
                // Both are restored before parsing.
                doc.LoadXml(arg[7].Trim().Replace("[empty]", " ").Replace("[mark]", "\""));
                // Empty entries are dropped, so "a*b*" gives the two names a and b.
                string[] names = modPara.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                string[] values = new string[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    // The .relev attribute wins, and .init is used only when relev is missing or
                    // blank. For example, a.relev = "" and a.init = "5" gives "5".
                    values[i] = doc.DocumentElement.GetAttribute(names[i].Trim() + ".relev").Trim();
                    if (values[i] == "")
                        values[i] = doc.DocumentElement.GetAttribute(names[i].Trim() + ".init").Trim();
                }
                string parafile = Path.Combine(root, "Data\\User\\" + userid + "\\Task\\" + taskname + ".zaltaTo.Task.Para");
                RemoteService remote = Program.remotenet.GetRemoteService(Program.propara.CenterServiceIP, Program.propara.CenterRemoteServicePort, ref error);
                // Editing happens only when a fun node with this Id already exists. An "edit" for
                // a missing node falls through, creates the node and returns "complete".
                if (runflag == "edit" && remote.GetattributeValue(parafile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, "Id", ref error) == funid)
                {
                    remote.EditAttrFromAllXmlElement(parafile, "para", "Id", funid, names, values, ref error);
                    return runflag;
                }
                // The error from the lookup is cleared, so a later failure reports only the create
                // call's message.
                error = "";
                // Id is placed first. Names a and b become keys Id, a, b, with values funid, then
                // the two resolved values.
                string[] keys = new string[names.Length + 1];
                string[] keyvalues = new string[names.Length + 1];
                keys[0] = "Id";
                keyvalues[0] = funid;
                names.CopyTo(keys, 1);
                values.CopyTo(keyvalues, 1);
                if (remote.CreateNodeValue(parafile, "/para", new string[] { }, "fun", "", keys, keyvalues, ref error))
                    return "complete";
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            // This line is reached when an exception occurs or CreateNodeValue returns false. It
            // logs the error and returns "cancel".
            LogProcessCenter.LogProcessCenter.LogProcessWork("步骤执行错误:" + error, Program.propara.UserId);
            return "cancel";
        }
    }
}
