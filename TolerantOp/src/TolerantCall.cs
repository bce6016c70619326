/*
 * Reads the connection-registration settings for one function step and hands them, with the step's
 * TcpClient, to TolerantBaseCall, or hands an open client's stream to it to receive a
 * registration. RegConnect takes its settings from the first source that has them: an XML string
 * in the step's parameter hashtable, then the cached task parameter document, then the task
 * parameter file in the user's data folder. Both methods return the funInterfPara they were given,
 * so results travel back through its sub-parameter object.
 */
#region
using System;
using System.Data;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml;
using ParaStruct;
using zaltaToseparate;

using zaltaToCommTool;
using LogProcessCenter;
using System.Collections;
#endregion

namespace TolerantOp
{
    public class TolerantCall
    {

        #region //交换资源
        public funInterfPara RegConnect(funInterfPara objPara)
        {
            funInterfSubPara subpara = objPara.Para;
            string TaskID = subpara.TaskID.ToString();
            string FunID = subpara.FunID.ToString();
            string UserID = subpara.Userid.ToString();
            TcpClient tc = (TcpClient)subpara.TcClient;
            // Each variable starts as the attribute name it is looked up by, and the lookups below
            // overwrite it with the value read.
            string MasterIp = "MasterIp";
            string RemoteIp = "RemoteIp";
            string OpKey = "OpKey";
            string OpType = "OpType";
            string Do = "Do";
            string reason = "";
            // The step's Para is used as a Hashtable; for FunID 7 the key looked up is
            // "RegConnect7".
            Hashtable HTSysPara = (Hashtable)subpara.Para;
            string ParaName = "RegConnect" + FunID;
            string xmlstr = "";
            if(HTSysPara.Contains(ParaName))
            {
                xmlstr = (string)HTSysPara[ParaName];
            }
            if(xmlstr != null && xmlstr != "")
            {
                XmlElement xmlelement = xmlop.StrToXmlElement(xmlstr, ref reason);
                if(reason.Trim() != "")
                    LogProcessCenter.LogProcessCenter.LogProcessWork(reason, TaskID, UserID);
                // XmlElement.GetAttribute returns an empty string for a missing attribute, so an
                // absent Do attribute skips the registration below.
                MasterIp = xmlelement.GetAttribute(MasterIp);
                RemoteIp = xmlelement.GetAttribute(RemoteIp);
                OpKey = xmlelement.GetAttribute(OpKey);
                OpType = xmlelement.GetAttribute(OpType);
                Do = xmlelement.GetAttribute(Do);
            }
            else
            {
                string taskPara;
                // Both branches select the fun element whose Id equals FunID, which is placed into
                // the {0} placeholder, e.g. /para/fun[@Id="7"].
                if(LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt.ContainsKey(TaskID.Trim()))
                {
                    taskPara = LogProcessCenter.LogProcessCenter.TaskParaFileCacheHt[TaskID.Trim()].ToString();
                    MasterIp = xmlop.CacheGetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, MasterIp, ref reason);
                    RemoteIp = xmlop.CacheGetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, RemoteIp, ref reason);
                    OpKey = xmlop.CacheGetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, OpKey, ref reason);
                    OpType = xmlop.CacheGetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, OpType, ref reason);
                    Do = xmlop.CacheGetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, Do, ref reason);
                }
                else
                {
                    taskPara = Application.StartupPath + "\\Data\\User\\" + UserID + "\\Task\\" + TaskID + ".zaltaTo.Task.Para";
                    MasterIp = xmlop.GetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, MasterIp, ref reason);
                    RemoteIp = xmlop.GetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, RemoteIp, ref reason);
                    OpKey = xmlop.GetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, OpKey, ref reason);
                    OpType = xmlop.GetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, OpType, ref reason);
                    Do = xmlop.GetattributeValue(taskPara, "/para/fun[@Id=\"{0}\"]", new string[] { FunID }, Do, ref reason);
                }
            }
            /*
             * 特别注意，以下通过任务号+用户号的方式，直至目前都唯一的标记网络资源的，这样便可以保证清理收回网络资源时，可以直接通过任务号+用户号，保证清理到正确的网络资源。
             * */
            OpKey = TaskID + UserID;
            // Registration runs only when the trimmed Do value is "1"; the key passed is TaskID
            // followed by UserID, e.g. "t9u1", whatever OpKey the settings held.
            if(Do.Trim() == "1")
                baseop.RegConnect(MasterIp.Trim(), RemoteIp.Trim(),
                    OpKey.Trim(), OpType.Trim(), Do, tc, TaskID, UserID, FunID);
            subpara.TcClient = tc;
            return objPara;
        }
        #endregion
        #region //接收注册通讯
        /// <summary>
        /// Any exception from the cast, from GetStream on a client that is not connected, or from
        /// the base call is logged with the task and user ids and not rethrown; objPara comes back
        /// either way.
        /// </summary>
        public funInterfPara ReceiveRegConn(funInterfPara objPara)
        {
            funInterfSubPara subpara = objPara.Para;
            string TaskID = (string)subpara.TaskID;
            string UserID = subpara.Userid.ToString();
            try
            {
                TcpClient tc = (TcpClient)subpara.TcClient;
                NetworkStream ns = tc.GetStream();
                baseop.ReceiveRegConn(tc, ns, TaskID, UserID);
            }
            catch(Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("exec:ReceiveRegConn error!" + ex.Message, TaskID, UserID);
            }
            return objPara;
        }
        #endregion
        /// <summary>
        /// baseop does the registration work for both methods, and xmlop reads RegConnect's
        /// settings.
        /// </summary>
        private TolerantBaseCall baseop = new TolerantBaseCall();
        private CommTool buff_process = new CommTool();
        private XmlOpClass xmlop = new XmlOpClass();
    }
}
