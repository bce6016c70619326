/*
 * Handles function calls that carry a funInterfPara, resolves connection and directory settings,
 * and for a backup builds per-task scripts and hands them to QfileOpBase. Each method looks in the
 * parameter Hashtable for an XML string keyed by its own name plus FunID. If that string is
 * present, its attributes are read; otherwise the same attribute names are looked up in the task's
 * parameter file. Each settings variable starts out holding its attribute name and is then
 * overwritten with the value found. Every method returns the objPara it received, and
 * LinuxDataBackUp returns only after the backup loop ends.
 */
using System;
using System.IO;
using System.Xml;
using zaltaToseparate;
using LogProcessCenter;
using System.Windows.Forms;
using TolerantSystem;
using zaltaToCommTool;
using System.Net.Sockets;
using ParaStruct;
using System.Collections;
namespace QLinuxBkOp
{
    public class QfileOpClass
    {
        #region 定义
        /// <summary>
        /// Holds the daily backup loop that LinuxDataBackUp passes the generated scripts to.
        /// </summary>
        QfileOpBase _qfileopBase = new QfileOpBase();
        CommTool buff_process = new CommTool();
        /// <summary>
        /// Parses inline XML parameters and reads attributes from task parameter files for all
        /// three methods.
        /// </summary>
        XmlOpClass xmlop = new XmlOpClass();
        #endregion

        #region 功能：检查源文件目录下的文件和源文件合法性
        /// <summary>
        /// Resolves the master ip, user, password and source directory for this function, logs a
        /// fixed label, and returns objPara as received.
        /// </summary>
        public funInterfPara LinuxDataSourcePath(funInterfPara objPara)
        {
            funInterfSubPara _subPara = objPara.Para;
            string TaskID = _subPara.TaskID.ToString();
            string FunID = _subPara.FunID.ToString();
            string UserId = _subPara.Userid.ToString();
            TcpClient Tc = (TcpClient)(_subPara.TcClient);
            string FunIdMasterip = "MasterIp";
            string FunIdMasteruser = "User";
            string FunIdMasterpwd = "Pwd";
            string FunIdSourcedir = "SourceDir";
            string error = "";

            // Para must hold a Hashtable. Any other type throws InvalidCastException, and a null
            // Para throws NullReferenceException at Contains.
            Hashtable _htStrPara = (Hashtable)_subPara.Para;

            // Example: FunID 7 gives the key LinuxDataSourcePath7, so each function instance in a
            // task has its own entry.
            string parakey = "LinuxDataSourcePath" + FunID;

            string _wsPara = "";
            if (_htStrPara.Contains(parakey))
            {
                _wsPara = (string)_htStrPara[parakey];
            }

            // A missing key leaves "", and a stored null stays null; both cases fall through to
            // the task file.
            if (_wsPara != null && _wsPara != "")
            {
                // A parse error is only logged, and the attribute reads below still run.
                XmlElement xmele = xmlop.StrToXmlElement(_wsPara, ref error);
                if (error.Trim() != "")
                    LogProcessCenter.LogProcessCenter.LogProcessWork(error, TaskID, UserId);
               //<para><fun Id="执行功能ID"></fun></para>
                FunIdMasterip = xmele.GetAttribute(FunIdMasterip);
                // GetAttribute returns an empty string for an absent attribute, so a missing
                // setting becomes empty instead of keeping its attribute name.
                FunIdMasteruser = xmele.GetAttribute(FunIdMasteruser);
                FunIdSourcedir = xmele.GetAttribute(FunIdSourcedir);
                FunIdMasterpwd = xmele.GetAttribute(FunIdMasterpwd);
            }
            else
            {
                // The path is StartupPath\Data\User\<UserId>\Task\<TaskID> followed by userapp_mp,
                // giving one parameter file per user task.
                string _paraxmlPath = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task\\" + TaskID + zaltaToseparate.zaltaToseparate.userapp_mp;
                // Each lookup passes the QfileOp_Local_MF section, FunID as the key, and the
                // attribute name, and all four lookups share one error string.
                FunIdMasterip = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdMasterip, ref error);
                FunIdMasteruser = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdMasteruser, ref error);
                FunIdSourcedir = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdSourcedir, ref error);
                FunIdMasterpwd = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdMasterpwd, ref error);
            }
            LogProcessCenter.LogProcessCenter.LogProcessWork("数据主目录" + zaltaToseparate.zaltaToseparate.funApp_LinuxDataSourcePath_SourcePath_value, TaskID, UserId);
            return objPara;
        }
        #endregion

        #region 功能：检查目标文件目录下的文件和目标文件合法性
        /// <summary>
        /// Resolves settings the same way as LinuxDataSourcePath, but the directory comes from
        /// SaveDir and the key prefix is LinuxDataSavePath.
        /// </summary>
        public funInterfPara LinuxDataSavePath(funInterfPara objPara)
        {
            funInterfSubPara _subPara = objPara.Para;
            string TaskID = _subPara.TaskID.ToString();
            string FunID = _subPara.FunID.ToString();
            string UserId = _subPara.Userid.ToString();
            TcpClient Tc = (TcpClient)(_subPara.TcClient);
            string FunIdMasterip = "MasterIp";
            string FunIdMasteruser = "User";
            string FunIdMasterpwd = "Pwd";
            string FunIdSourcedir = "SaveDir";
            string error = "";

            Hashtable _htStrPara = (Hashtable)_subPara.Para;

            // Example: FunID 7 gives the key LinuxDataSavePath7.
            string parakey = "LinuxDataSavePath" + FunID;

            string _wsPara = "";
            if (_htStrPara.Contains(parakey))
            {
                _wsPara = (string)_htStrPara[parakey];
            }

            if (_wsPara != null && _wsPara != "")
            {
                XmlElement xmele = xmlop.StrToXmlElement(_wsPara, ref error);
                if (error.Trim() != "")
                    LogProcessCenter.LogProcessCenter.LogProcessWork(error, TaskID, UserId);
                //<para><fun Id="执行功能ID"></fun></para>
                FunIdMasterip = xmele.GetAttribute(FunIdMasterip);
                FunIdMasteruser = xmele.GetAttribute(FunIdMasteruser);
                FunIdSourcedir = xmele.GetAttribute(FunIdSourcedir);
                FunIdMasterpwd = xmele.GetAttribute(FunIdMasterpwd);
            }
            else
            {
                // Uses the same task file and QfileOp_Local_MF section as LinuxDataSourcePath.
                string _paraxmlPath = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task\\" + TaskID + zaltaToseparate.zaltaToseparate.userapp_mp;
                FunIdMasterip = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdMasterip, ref error);
                FunIdMasteruser = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdMasteruser, ref error);
                FunIdSourcedir = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdSourcedir, ref error);
                FunIdMasterpwd = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_Local_MF, new string[] { FunID }, FunIdMasterpwd, ref error);
            }
            LogProcessCenter.LogProcessCenter.LogProcessWork("数据主目录"+zaltaToseparate.zaltaToseparate.funApp_LinuxDataSourcePath_SourcePath_value, TaskID, UserId);
            return objPara;
        }
        #endregion
        #region 功能：备份数据
        /// <summary>
        /// Resolves master and remote settings and writes task copies of the fk.bat and fk.sh
        /// templates. It then enters the backup loop, so the call blocks until the task is
        /// interrupted.
        /// </summary>
        public funInterfPara LinuxDataBackUp(funInterfPara objPara)
        {
            funInterfSubPara _subPara = objPara.Para;
            string TaskID = _subPara.TaskID.ToString();
            string FunID = _subPara.FunID.ToString();
            string UserId = _subPara.Userid.ToString();
            TcpClient Tc = (TcpClient)(_subPara.TcClient);
            string FunIdMasterip = "MasterIp";
            // These attribute names carry Master and Remote prefixes, unlike the User and Pwd
            // names used by the two path methods.
            string FunIdMasteruser = "MasterUser";
            string FunIdMasterpwd = "MasterPwd";
            string FunIdSourcedir = "SourceDir";
            string FunIdRemoteip = "RemoteIp";
            string FunIdRemoteuser = "RemoteUser";
            string FunIdRemotepwd = "RemotePwd";
            string FunIdSavedir = "SaveDir";
            string error = "";

            Hashtable _htStrPara = (Hashtable)_subPara.Para;

            // Example: FunID 3 gives the key LinuxDataBackUp3.
            string parakey = "LinuxDataBackUp" + FunID;

            string _wsPara = "";
            if (_htStrPara.Contains(parakey))
            {
                _wsPara = (string)_htStrPara[parakey];
            }

            if (_wsPara != null && _wsPara != "")
            {
                XmlElement xmele = xmlop.StrToXmlElement(_wsPara, ref error);
                if (error.Trim() != "")
                    LogProcessCenter.LogProcessCenter.LogProcessWork(error, TaskID, UserId);
                //<para><fun Id="执行功能ID"></fun></para>
                FunIdMasterip = xmele.GetAttribute(FunIdMasterip);
                FunIdMasteruser = xmele.GetAttribute(FunIdMasteruser);
                FunIdMasterpwd = xmele.GetAttribute(FunIdMasterpwd);
                FunIdSourcedir = xmele.GetAttribute(FunIdSourcedir);
                FunIdRemoteip = xmele.GetAttribute(FunIdRemoteip);
                FunIdRemoteuser = xmele.GetAttribute(FunIdRemoteuser);
                FunIdRemotepwd = xmele.GetAttribute(FunIdRemotepwd);
                FunIdSavedir = xmele.GetAttribute(FunIdSavedir);
            }
            else
            {
                string _paraxmlPath = Application.StartupPath + "\\Data\\User\\" + UserId + "\\Task\\" + TaskID + zaltaToseparate.zaltaToseparate.userapp_mp;

                // Lookups here use the QfileOp_LinuxDataBackUp section instead of
                // QfileOp_Local_MF.
                FunIdMasterip = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdMasterip, ref error);
                FunIdMasteruser = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdMasteruser, ref error);
                FunIdMasterpwd = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdMasterpwd, ref error);
                FunIdSourcedir = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdSourcedir, ref error);
                FunIdRemoteip = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdRemoteip, ref error);
                FunIdRemoteuser = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdRemoteuser, ref error);
                FunIdRemotepwd = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdRemotepwd, ref error);
                FunIdSavedir = xmlop.GetattributeValue(_paraxmlPath, zaltaToseparate.zaltaToseparate.QfileOp_LinuxDataBackUp, new string[] { FunID }, FunIdSavedir, ref error);
            }
            //ip,user,pwd,sourcepath,remoteip,remoteuser,remotepwd,savepath           
            string app = Application.StartupPath + "\\plinux";
            // Both templates must exist in the plinux folder under the startup path. ReadAllText
            // throws otherwise, and nothing in this method catches it.
            string fkbat = Path.Combine(app, "fk.bat");
            string fksh = Path.Combine(app, "fk.sh");
            // Per-task names keep tasks from overwriting each other's scripts; for example, TaskID
            // 42 gives fk_42.bat and fk_42.sh. A rerun of the same task overwrites its own copies.
            string newfkbat = Path.Combine(app, "fk_" + TaskID + ".bat");
            string newfksh = Path.Combine(app, "fk_" + TaskID + ".sh");
            string batText = System.IO.File.ReadAllText(fkbat);
            string shText = System.IO.File.ReadAllText(fksh);
            // Placeholders are replaced as literal text with the plink.exe path, master password,
            // plinux folder, task id, master user and master ip.
            batText = batText.Replace("{putty}", Path.Combine(app, "plink.exe")).Replace("{pwd}", FunIdMasterpwd).Replace("{app}", app).Replace("{taskname}", TaskID).Replace("{user}", FunIdMasteruser).Replace("{ip}", FunIdMasterip);
            File.WriteAllText(newfkbat, batText);
            // Starts the script at bk1, which matches i = 1 in QfileOpBase.LinuxDataBackUp, so the
            // first daily rotation finds bk1 to replace.
            shText = shText.Replace("{sourcepath}", FunIdSourcedir).Replace("{remoteip}",FunIdRemoteip).Replace("{remotepath}",FunIdSavedir).Replace("{bkname}","bk1");
            File.WriteAllText(newfksh, shText);
            // Only the .bat is executed. The .sh path is passed so the loop can rotate its bk name
            // between runs. Failures land in error, but objPara comes back unchanged.
            _qfileopBase.LinuxDataBackUp(newfkbat, newfksh, TaskID, UserId, ref error);
            return objPara;
        }
        #endregion
    }
}
