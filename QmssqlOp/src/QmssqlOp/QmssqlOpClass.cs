/*
 * Runs SQL Server database operations (attach, delete, checkpoint, detach, make writable) for one
 * task function and logs each outcome. Connection and operation settings come either from an XML
 * string in the caller's Hashtable or, failing that, from the user's task parameter file, which
 * IsPathUnder must first accept. When the connection's remote IP is MasterIp and the local IP is
 * not, the request is handed to buff_process.Get_Info instead of being run here. The public
 * methods always return the funInterfPara they received, unchanged.
 */
using System;
using System.Data.SqlClient;
using System.Xml;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections;
using ParaStruct;
using zaltaToCommTool;
using zaltaToseparate;
using LogProcessCenter;
namespace QmssqlOp
{
    /// <summary>
    /// Qmssql对象类
    /// </summary>
    public class QmssqlOpClass
    {
        /// <summary>
        /// One helper of each kind per instance, shared by every call on this object: the base
        /// class does the database work, CommTool reads endpoint IPs and sends requests over the
        /// TcpClient, and XmlOpClass parses the parameters.
        /// </summary>
        private QmssqlOpBaseClass qmssqlbaseop = new QmssqlOpBaseClass();
        CommTool buff_process = new CommTool();
        XmlOpClass xmlop = new XmlOpClass();//xml操作对象 
        /// <summary>
        /// Mssql执行函数
        /// </summary>
        /// <param name="objPara"></param>
        /// <returns></returns>
        public funInterfPara MssqlOp(funInterfPara objPara)
        {
            // Resolves the parameters, then either sends an [ExecFun] request over the connection
            // or runs the operation chosen by Optype.
            funInterfSubPara sPara = objPara.Para;
            string taskid = sPara.TaskID.ToString();
            string funid = sPara.FunID.ToString();
            string userid = sPara.Userid.ToString();
            TcpClient curTcClient = (TcpClient)sPara.TcClient;
            Hashtable sPd = (Hashtable)sPara.Para;
            // Keying by function id lets one Hashtable carry settings for several functions, e.g.
            // funid 7 reads the entry "MssqlOp7".
            string localkey = "MssqlOp" + funid;
            string funParaXmlStr = "";
            // ifcheck serves as both the lookup key and the default value; if the key is absent it
            // stays "ifcheck", which never equals "true", so the checkpoint under Optype 3 is
            // skipped.
            string ifcheck = "ifcheck";
            if (sPd.Contains(localkey))
            {
                funParaXmlStr = (string)sPd[localkey];
            }
            if (sPd.Contains(ifcheck))
            {
                ifcheck = (string)sPd[ifcheck];
            }
            // Each conname_ variable starts out holding its attribute name and is then overwritten
            // with that attribute's value from the XML.
            string conname_MasterIp = "MasterIp";
            string conname_Port = "Port";
            string conname_Instance = "Instance";
            string conname_User = "User";
            string conname_Pwd = "Pwd";
            string conname_Dblist = "Dblist";
            string conname_Optype = "Optype";
            string conname_SavePath = "SavePath";
            string conname_SourceDir = "SourceDir";
            string conname_SourceFileNames = "SourceFileNames";
            string conname_SourceFile = "SourceFile";
            string errinfo = "";
            if ((null != funParaXmlStr) && (funParaXmlStr != ""))//传递字符串形式的xml优先
            {
                // A parse error is only logged; execution goes on to read the attributes.
                System.Xml.XmlElement xmlfunParaXmlStr = xmlop.StrToXmlElement(funParaXmlStr, ref errinfo);
                if (errinfo.Trim() != "") LogProcessCenter.LogProcessCenter.LogProcessWork(errinfo, taskid, userid);//记录错误信息，并继续后续运行
                // XmlElement.GetAttribute returns an empty string for a missing attribute, so any
                // setting left out of the XML becomes "" rather than keeping its name.
                conname_MasterIp = xmlfunParaXmlStr.GetAttribute(conname_MasterIp);
                conname_Port = xmlfunParaXmlStr.GetAttribute(conname_Port);
                conname_Instance = xmlfunParaXmlStr.GetAttribute(conname_Instance);
                conname_User = xmlfunParaXmlStr.GetAttribute(conname_User);
                conname_Pwd = xmlfunParaXmlStr.GetAttribute(conname_Pwd);
                conname_Dblist = xmlfunParaXmlStr.GetAttribute(conname_Dblist);
                conname_Optype = xmlfunParaXmlStr.GetAttribute(conname_Optype);
                conname_SavePath = xmlfunParaXmlStr.GetAttribute(conname_SavePath);
                conname_SourceDir = xmlfunParaXmlStr.GetAttribute(conname_SourceDir);
                conname_SourceFileNames = xmlfunParaXmlStr.GetAttribute(conname_SourceFileNames);
                conname_SourceFile = xmlfunParaXmlStr.GetAttribute(conname_SourceFile);
            }
            else//传递XML文件的方式
            {
                string xmlfile = Application.StartupPath + "\\Data\\User\\" + userid + "\\Task\\" + taskid + ".zaltaTo.Task.Para";
                // The task file path is built from the caller-supplied userid and taskid, so it is
                // resolved first and rejected unless it stays under Data\User\. A value such as
                // "..\..\x" would otherwise reach files outside that folder.
                if (!IsPathUnder(xmlfile, Application.StartupPath + "\\Data\\User\\"))
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("任务参数文件路径无效：" + xmlfile, taskid, userid);
                    return objPara;
                }
                // Each call reads one attribute of the /para/fun element whose Id equals funid;
                // the variable's current value is used as the attribute name. errinfo is passed to
                // every call but not checked afterwards.
                conname_MasterIp = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_MasterIp, ref errinfo);
                conname_Port = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Port, ref errinfo);
                conname_Instance = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Instance, ref errinfo);
                conname_User = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_User, ref errinfo);
                conname_Pwd = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Pwd, ref errinfo);
                conname_Dblist = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Dblist, ref errinfo);
                conname_Optype = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Optype, ref errinfo);
                conname_SavePath = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_SavePath, ref errinfo);
                conname_SourceDir = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_SourceDir, ref errinfo);
                conname_SourceFileNames = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_SourceFileNames, ref errinfo);
                conname_SourceFile = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_SourceFile, ref errinfo);
            }
            // When the peer at the far end of this connection is the master and this host is not,
            // the operation is not run here.
            if (buff_process.GetRemoteIP(curTcClient).Trim() == conname_MasterIp.Trim() && buff_process.GetLocalIP(curTcClient).Trim() != conname_MasterIp.Trim())
            {
                // The title body joins "tMssqlOp", taskid, userid and funid with system_sp1 so the
                // other side can tell which task function to run.
                buff_process.Get_Info(curTcClient, PublicTcpcTransfer.FormatTitleInfo("[ExecFun]", "tMssqlOp" + zaltaToseparate.zaltaToseparate.system_sp1 + taskid + zaltaToseparate.zaltaToseparate.system_sp1 + userid + zaltaToseparate.zaltaToseparate.system_sp1 + funid), ref errinfo);
            }
            else
            {
                // The Optype branches are separate ifs compared after Trim, so at most one
                // matches; any value other than 1 to 5 does nothing.
                if (conname_Optype.Trim() == "1")
                {
                    // SourceFileNames holds one entry per database, separated by userapp_sp1;
                    // within an entry, fields are separated by userapp_sp2, the first being the
                    // database name and the rest its files. E.g. "db1<sp2>a.mdf<sp2>a.ldf"
                    // attaches db1 from a.mdf and a.ldf.
                    string[] sDBname = conname_SourceFileNames.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < sDBname.Length; i++)
                    {
                        string[] temp = sDBname[i].Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp2 }, StringSplitOptions.RemoveEmptyEntries);
                        string attach_filenames = "";
                        for (int j = 1; j < temp.Length; j++)
                        {
                            // Only the file name part is kept and re-rooted under SavePath, so
                            // source directories in the entry are ignored; each name is followed
                            // by userapp_sp1, including the last one.
                            attach_filenames = attach_filenames + Path.Combine(conname_SavePath, Path.GetFileName(temp[j].Trim())) + zaltaToseparate.zaltaToseparate.userapp_sp1;
                        }
                        // Each database is attached on its own; a failure is logged and the loop
                        // goes on with the next entry.
                        bool ret = qmssqlbaseop.MssqlAttachRequest(conname_MasterIp, conname_Port, conname_Instance, conname_User, conname_Pwd, temp[0].Trim(), attach_filenames, ref errinfo);

                        if (ret == true)
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("附加数据库:" + temp[0].Trim() + "成功！", taskid, userid);
                        }
                        else
                        {
                            LogProcessCenter.LogProcessCenter.LogProcessWork("附加数据库:" + temp[0].Trim() + "失败！" + errinfo.Trim(), taskid, userid);
                        }
                    }
                }
                if (conname_Optype.Trim() == "2")
                {
                    // The whole Dblist goes to one call; only success is logged here.
                    bool ret = qmssqlbaseop.MssqlDelRequest(conname_MasterIp, conname_Port, conname_Instance, conname_User, conname_Pwd, conname_Dblist, ref errinfo,taskid,userid);
                    if (ret == true)
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("删除数据库成功！" + conname_Dblist, taskid, userid);
                    }
                }
                if (conname_Optype.Trim() == "3")
                {
                    // Runs only when the caller's Hashtable carried "ifcheck" set to "true"; the
                    // result is not logged here.
                    if (ifcheck.Trim() == "true")
                    {
                        qmssqlbaseop.MssqlCheckPointRequest(conname_MasterIp, conname_Port, conname_Instance, conname_User, conname_Pwd, conname_Dblist, ref errinfo);
                    }
                }
                if (conname_Optype.Trim() == "4")
                {
                    // Detaches the databases in Dblist; as with deletion, only success is logged
                    // here.
                    bool ret = qmssqlbaseop.MssqlSp_detach_dbRequest(conname_MasterIp, conname_Port, conname_Instance, conname_User, conname_Pwd, conname_Dblist, ref errinfo, taskid, userid);
                    if (ret == true)
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("分离数据库成功！" + conname_Dblist, taskid, userid);
                    }
                }
                if (conname_Optype.Trim() == "5")
                {
                    // Per its log message, this clears the read-only state of the databases in
                    // Dblist.
                    bool ret = qmssqlbaseop.ModifyMssqlState(conname_MasterIp, conname_Port, conname_Instance, conname_User, conname_Pwd, conname_Dblist, ref errinfo);
                    if (ret == true)
                    {
                        LogProcessCenter.LogProcessCenter.LogProcessWork("将数据库修改为非只读成功！" + conname_Dblist, taskid, userid);
                    }
                }
            }
            // Results reach the caller through the log only, not through objPara.
            return objPara;
        }
        /// <summary>
        /// Mssql执行函数
        /// </summary>
        /// <param name="objPara"></param>
        /// <returns></returns>
        public funInterfPara MssqlPara(funInterfPara objPara)
        {
            // Resolves MasterIp, Port, Instance, User and Pwd the same way MssqlOp does, from the
            // "MssqlPara"+funid entry or the task file, and then returns objPara as received.
            funInterfSubPara sPara = objPara.Para;
            string taskid = sPara.TaskID.ToString();
            string funid = sPara.FunID.ToString();
            string userid = sPara.Userid.ToString();
            TcpClient curTcClient = (TcpClient)sPara.TcClient;
            Hashtable sPd = (Hashtable)sPara.Para;
            string localkey = "MssqlPara" + funid;
            string funParaXmlStr = "";
            if (sPd.Contains(localkey))
            {
                funParaXmlStr = (string)sPd[localkey];
            }

            string conname_MasterIp = "MasterIp";
            string conname_Port = "Port";
            string conname_Instance = "Instance";
            string conname_User = "User";
            string conname_Pwd = "Pwd";
            
            string errinfo = "";
            if ((null != funParaXmlStr) && (funParaXmlStr != ""))//传递字符串形式的xml优先
            {
                System.Xml.XmlElement xmlfunParaXmlStr = xmlop.StrToXmlElement(funParaXmlStr, ref errinfo);
                if (errinfo.Trim() != "") LogProcessCenter.LogProcessCenter.LogProcessWork(errinfo, taskid, userid);//记录错误信息，并继续后续运行
                conname_MasterIp = xmlfunParaXmlStr.GetAttribute(conname_MasterIp);
                conname_Port = xmlfunParaXmlStr.GetAttribute(conname_Port);
                conname_Instance = xmlfunParaXmlStr.GetAttribute(conname_Instance);
                conname_User = xmlfunParaXmlStr.GetAttribute(conname_User);
                conname_Pwd = xmlfunParaXmlStr.GetAttribute(conname_Pwd);
            }
            else//传递XML文件的方式
            {
                string xmlfile = Application.StartupPath + "\\Data\\User\\" + userid + "\\Task\\" + taskid + ".zaltaTo.Task.Para";
                // The same guard as in MssqlOp keeps userid and taskid from steering the read
                // outside Data\User\.
                if (!IsPathUnder(xmlfile, Application.StartupPath + "\\Data\\User\\"))
                {
                    LogProcessCenter.LogProcessCenter.LogProcessWork("任务参数文件路径无效：" + xmlfile, taskid, userid);
                    return objPara;
                }
                conname_MasterIp = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_MasterIp, ref errinfo);
                conname_Port = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Port, ref errinfo);
                conname_Instance = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Instance, ref errinfo);
                conname_User = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_User, ref errinfo);
                conname_Pwd = xmlop.GetattributeValue(xmlfile, "/para/fun[@Id=\"{0}\"]", new string[] { funid }, conname_Pwd, ref errinfo);
            }
            // The resolved values stay local to this method.
            return objPara;
        }
        /// <summary>
        /// 远程Mssql数据库是否正常功能函数
        /// </summary>
        /// <param name="objPara"></param>
        /// <returns></returns>
        public funInterfPara RemoteMssqlDbCheck(funInterfPara objPara)
        {
            // Returns the parameter object as received.
            return objPara;
        }

        /// <summary>
        /// Reports whether path, once resolved to a full path, lies inside baseDir; any exception
        /// from resolving, such as illegal path characters, yields false.
        /// </summary>
        private static bool IsPathUnder(string path, string baseDir)
        {
            try
            {
                // The base is trimmed of trailing separators and given exactly one, so "Data\User"
                // cannot match a sibling such as "Data\UserX". E.g. "C:\app\Data\User\..\..\x"
                // resolves to "C:\app\x", which does not start with "C:\app\Data\User\", so the
                // result is false.
                string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                // The comparison ignores case, as Windows paths do.
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
