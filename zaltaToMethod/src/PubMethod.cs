/*
 * Routes a named operation to a method on one of five helper objects and returns that method's
 * result. A caller passes a type name and a method name, which are trimmed and joined with a dot
 * into one key that a switch matches against fixed strings. Each helper object is created once per
 * PubMethod instance and shared by every call made through it. Any exception a target throws is
 * caught and turned into text in the caller's error string, and the method then returns null.
 */
using QfileOp;
using QmssqlOp;
using TelroRen;
using QosOp;
using QLinuxBkOp;

namespace zaltaToMethod
{
    public class PubMethod
    {
        /// <summary>
        /// These helpers are created when PubMethod is constructed and reused by every CallMethod
        /// call, so any state a helper keeps carries over between calls on the same PubMethod.
        /// </summary>
        NetOpClass telroren = new NetOpClass();
        QfileOp.QfileOpClass   qfileop = new QfileOp.QfileOpClass();
        QmssqlOpClass qmssqlop = new QmssqlOpClass();
        QosOpClass qosop = new QosOpClass();
        /// <summary>
        /// QfileOp and QLinuxBkOp both declare a class named QfileOpClass, and both namespaces are
        /// imported, so this field and qfileop need namespace-qualified type names to tell them
        /// apart.
        /// </summary>
        QLinuxBkOp.QfileOpClass qlinuxbkop = new QLinuxBkOp.QfileOpClass();


        /// <summary>
        /// Returns whatever the matched target returns, or null when the key matches no case or the
        /// target throws.
        /// </summary>
        public    ParaStruct.funInterfPara CallMethod(string _Type, string _Method, ParaStruct.funInterfPara objPara, string TaskID,string UserID, ref string error)
        {
            ParaStruct.funInterfPara rtnPara = null;
            // Trimming drops padding from both parts, so a _Type of " TelroRen.NetOpClass " and a
            // _Method of "SendDir" give the key "TelroRen.NetOpClass.SendDir". This line runs
            // before the try, so a null _Type or _Method throws straight to the caller and error
            // is not set.
            string strMethod = (_Type.Trim() + "." + _Method.Trim());
            try {
              

                // Matching is exact and case-sensitive. There is no default branch, so an unknown
                // key leaves rtnPara null and error unchanged, and the caller cannot tell it apart
                // from a target that returned null.
                switch (strMethod) 
                {
                    // Case labels spell out the namespace, class and method of the target, but
                    // each case calls the shared field directly rather than looking the type up by
                    // name.
                    case "TelroRen.NetOpClass.ConnectNet":
                        rtnPara = telroren.ConnectNet(objPara);
                        break;
                    case "TelroRen.NetOpClass.SyncMonitorDirEvent":
                        rtnPara = telroren.SyncMonitorDirEvent(objPara);
                        break;
                    case "TelroRen.NetOpClass.SendDir":
                        rtnPara = telroren.SendDir(objPara);
                        break;
                    case "TelroRen.NetOpClass.RevFile":
                        rtnPara = telroren.RevFile(objPara);
                        break;
                    case "TelroRen.NetOpClass.SavePath":
                        rtnPara = telroren.SavePath(objPara);
                        break;
                    case "TelroRen.NetOpClass.SendFiles":
                        rtnPara = telroren.SendFiles(objPara);
                        break;
                    case "TelroRen.NetOpClass.FileEventOp":
                        rtnPara = telroren.FileEventOp(objPara);
                        break;
                    case "TelroRen.NetOpClass.LogMonitorDirEvent":
                        rtnPara = telroren.LogMonitorDirEvent(objPara);
                        break;
                    case "TelroRen.NetOpClass.OpServerClient_1":
                        rtnPara = telroren.OpServerClient_1(objPara);
                        break;
                    case "TelroRen.NetOpClass.OpServerClient_2":
                        rtnPara = telroren.OpServerClient_2(objPara);
                        break;
                    case "TelroRen.NetOpClass.HeartbeatMasterRemote":
                        rtnPara = telroren.HeartbeatMasterRemote(objPara);
                        break;
                    case "TelroRen.NetOpClass.HeartbeatToSwitch":
                        rtnPara = telroren.HeartbeatToSwitch(objPara);
                        break;
                    case "TelroRen.NetOpClass.SendDirToDataStore":
                        rtnPara = telroren.SendDirToDataStore(objPara);
                        break;
                    case "TelroRen.NetOpClass.ReceiveToDataStore":
                        rtnPara = telroren.ReceiveToDataStore(objPara);
                        break;

                    // Keys beginning with "QfileOp." go to qfileop. They do not go to qlinuxbkop,
                    // even though its class has the same short name.
                    case "QfileOp.QfileOpClass.MonitorDir":

                        rtnPara = qfileop.MonitorDir(objPara);
                        break;
                    case "QfileOp.QfileOpClass.DelFileFromDir":
                        rtnPara = qfileop.DelFileFromDir(objPara);
                        break;
                    case "QfileOp.QfileOpClass.CheckFiles":
                        rtnPara = qfileop.CheckFiles(objPara);
                        break;
                    case "QfileOp.QfileOpClass.DbSourcePath":

                        rtnPara = qfileop.DbSourcePath(objPara);
                        break;
                    case "QfileOp.QfileOpClass.CheckFilesSizeCreateQs":

                        rtnPara = qfileop.CheckFilesSizeCreateQs(objPara);
                        break;
                    // Keys beginning with "QosOp.QosOpClass." go to the single qosop instance.
                    case "QosOp.QosOpClass.DriverMonitorDir":
                        rtnPara = qosop.DriverMonitorDir(objPara);
                        break;
                    case "QosOp.QosOpClass.WinOsServiceOp":
                        rtnPara = qosop.WinOsServiceOp(objPara);
                        break;
                    case "QosOp.QosOpClass.WriteDriverIncr":
                        rtnPara = qosop.WriteDriverIncr(objPara);
                        break;
                    case "QosOp.QosOpClass.WinBackupSetRead":
                        rtnPara = qosop.WinBackupSetRead(objPara);
                        break;
                    case "QosOp.QosOpClass.WinServiceMonitor":
                        rtnPara = qosop.WinServiceMonitor(objPara);
                        break;
                    case "QosOp.QosOpClass.ProcessMonitor":
                        rtnPara = qosop.ProcessMonitor(objPara);
                        break;
                    case "QosOp.QosOpClass.DiskSpaceMonitor":
                        rtnPara = qosop.DiskSpaceMonitor(objPara);
                        break;
                    case "QosOp.QosOpClass.ServerClientNetMonitor":
                        rtnPara = qosop.ServerClientNetMonitor(objPara);
                        break;
                    case "QosOp.QosOpClass.WebSiteMonitor":
                        rtnPara = qosop.WebSiteMonitor(objPara);
                        break;
                    case "QosOp.QosOpClass.WinBackupSetReadFormDataStore":
                        rtnPara = qosop.WinBackupSetReadFormDataStore(objPara);
                        break;
                    case "QosOp.QosOpClass.RestoreFromDataStore":
                        rtnPara = qosop.RestoreFromDataStore(objPara);
                        break;
                    // The two SQL Server keys share one qmssqlop instance, so whatever MssqlPara
                    // stores stays on that object for a later MssqlOp call.
                    case "QmssqlOp.QmssqlOpClass.MssqlOp":
                        rtnPara = qmssqlop.MssqlOp(objPara);
                        break;
                    case "QmssqlOp.QmssqlOpClass.MssqlPara":
                        rtnPara = qmssqlop.MssqlPara(objPara);
                        break;
                    // Keys beginning with "QLinuxBkOp." go to qlinuxbkop, the instance whose type
                    // is QLinuxBkOp.QfileOpClass.
                    case "QLinuxBkOp.QfileOpClass.LinuxDataSourcePath":
                        rtnPara =qlinuxbkop.LinuxDataSourcePath(objPara);
                        break;
                    case "QLinuxBkOp.QfileOpClass.LinuxDataSavePath":

                        rtnPara =qlinuxbkop.LinuxDataSavePath(objPara);
                        break;
                    case "QLinuxBkOp.QfileOpClass.LinuxDataBackUp":
                        rtnPara =qlinuxbkop.LinuxDataBackUp(objPara);
                        break;
                }

            }
            catch (System.Exception ex)
            {
                // The message is appended straight after the operation name with no separator,
                // e.g. "TelroRen.NetOpClass.SendDirTimeout". error is only assigned on failure, so
                // the caller must clear it beforehand to tell success from an earlier failure.
                error = strMethod + ex.Message;
            }
            // Null here means one of three things: no case matched, the target returned null, or
            // the target threw. Only in the last case is error assigned.
            return rtnPara;
            
        }
        
    }
}
