/*
 * Maintains the shared table TolerantSystem.TolerantSystem.TaskTcpClientHT, which maps an
 * operation key to a live TcpClient, from both ends of a connection. RegConnect runs on the
 * initiating side. Depending on the operation type, it stores the client locally, asks the peer to
 * register or unregister it, or does both. To reach the peer it sends an [ExecFun] header followed
 * by a key-and-command payload. ReceiveRegConn runs on the receiving side: it reads that payload,
 * checks the key against the task and user, updates the same table and replies "true" or "false".
 * Both methods log errors instead of throwing them.
 */
#region
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;
using ParaStruct;
using zaltaToseparate;
using zaltaToCommTool;
using LogProcessCenter;
#endregion
namespace TolerantOp
{
    class TolerantBaseCall
    {
        #region//网络资源交换
        /// <summary>
        /// The operation type selects one of four branches ("10", "01", "11", "00"), and any other
        /// value does nothing. The receiving side accepts OpKey only when it equals TaskID followed
        /// by UserID.
        /// </summary>
        public void RegConnect(string MasterIp, string RemoteIp, string
                              OpKey, string OpType, string Do, TcpClient tcpc, string TaskID, string UserID, string FunID)
        {
            try
            {
                string rt = "";
                // This branch registers locally only: the client is stored, or replaces an earlier
                // one under the same key, and the peer is not told.
                if(OpType.Trim() == "10")//全新注册
                {
                    /*
                     * 无故障运行的任务即使该任务运行过程中断开和建立连接，也不会丢失任务运行的 *
                     * 上下文信息，这是因为该类型的任务执行时，上文信息保存在任务的运行内存中， 完成计算还需要调用其它资源。
                     * */
                    if(TolerantSystem.TolerantSystem.TaskTcpClientHT.ContainsKey(OpKey))
                    {
                        TolerantSystem.TolerantSystem.TaskTcpClientHT[OpKey] = tcpc;
                    }
                    else
                    {
                        TolerantSystem.TolerantSystem.TaskTcpClientHT.Add(OpKey, tcpc);
                    }
                }
                else if(OpType.Trim() == "01")//重建注册情形,需要发送当前任务，用户，功能号，告知对方执行交换操作
                {
                    // The header names the remote function tReceiveRegConn and carries TaskID,
                    // UserID and FunID joined by system_sp1. It goes out on tcpc before the
                    // payload.
                    buff_process.Get_Info(tcpc,
                        PublicTcpcTransfer.FormatTitleInfo("[ExecFun]",
                        "tReceiveRegConn" + zaltaToseparate.zaltaToseparate.system_sp1 + TaskID +
                        zaltaToseparate.zaltaToseparate.system_sp1 + UserID + zaltaToseparate.zaltaToseparate.system_sp1 +
                        FunID), ref rt);
                    // The payload is OpKey, then the userapp_sp1 separator, then the command word;
                    // for example, key "T1U9" gives "T1U9" + separator + "reg". In this branch
                    // only the peer records the connection, and the local table is left as it is.
                    buff_process.Get_Info(tcpc, OpKey + zaltaToseparate.zaltaToseparate.userapp_sp1 + "reg", ref rt);

                }
                else if(OpType.Trim() == "11")//资源注册（重建式）
                {
                    // This combines the two cases above: the client is stored locally first, then
                    // the peer is asked to register the same key.
                    if(TolerantSystem.TolerantSystem.TaskTcpClientHT.ContainsKey(OpKey))
                    {
                        TolerantSystem.TolerantSystem.TaskTcpClientHT[OpKey] = tcpc;
                    }
                    else
                    {
                        TolerantSystem.TolerantSystem.TaskTcpClientHT.Add(OpKey, tcpc);
                    }
                    buff_process.Get_Info(tcpc,
                       PublicTcpcTransfer.FormatTitleInfo("[ExecFun]",
                       "tReceiveRegConn" + zaltaToseparate.zaltaToseparate.system_sp1 + TaskID +
                       zaltaToseparate.zaltaToseparate.system_sp1 + UserID + zaltaToseparate.zaltaToseparate.system_sp1 +
                       FunID), ref rt);
                    buff_process.Get_Info(tcpc, OpKey + zaltaToseparate.zaltaToseparate.userapp_sp1 + "reg", ref rt);
                }
                else if(OpType.Trim() == "00")//资源注销
                {
                    buff_process.Get_Info(tcpc,
                       PublicTcpcTransfer.FormatTitleInfo("[ExecFun]",
                       "tReceiveRegConn" + zaltaToseparate.zaltaToseparate.system_sp1 + TaskID +
                       zaltaToseparate.zaltaToseparate.system_sp1 + UserID + zaltaToseparate.zaltaToseparate.system_sp1 +
                       FunID), ref rt);
                    // The unregister request is sent on tcpc before the stored client, which may
                    // be the same connection, is closed.
                    buff_process.Get_Info(tcpc, OpKey + zaltaToseparate.zaltaToseparate.userapp_sp1 + "unreg", ref rt);
                    if(TolerantSystem.TolerantSystem.TaskTcpClientHT.ContainsKey(OpKey))
                    {
                        // A failing Close is ignored so that the entry is still removed from the
                        // table.
                        try
                        {
                            TcpClient tc = (TcpClient)TolerantSystem.TolerantSystem.TaskTcpClientHT[OpKey];
                            tc.Close();
                        }
                        catch
                        {
                        }
                        TolerantSystem.TolerantSystem.TaskTcpClientHT.Remove(OpKey);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure, including a failed send, ends the branch and is only logged; the
                // caller gets no signal.
                LogProcessCenter.LogProcessCenter.LogProcessWork("exec:RegConnect:" + ex.Message, TaskID, UserID);
            }
        }
        #endregion
        #region//接收注册通讯
        public void ReceiveRegConn(TcpClient Tclient, NetworkStream Nstream, string TaskID, string UserID)
        {
            try
            {
                // This waits for the payload, passing 10000 as the timeout to the CommTool helper.
                string retmsg = buff_process.get_NS_str(Tclient, Nstream, 10000);
                string[] sp = retmsg.Split(new string[] { zaltaToseparate.zaltaToseparate.userapp_sp1 },
                     StringSplitOptions.RemoveEmptyEntries);
                // The message is accepted only when at least a key and a command arrive and the
                // key equals TaskID + UserID; for example, TaskID "T1" with UserID "U9" requires
                // "T1U9". The split drops empty pieces, so a payload made only of separators fails
                // here.
                if(sp.Length >= 2 && sp[0].Trim() == (TaskID + UserID).Trim())
                {
                    string OpKey = sp[0].Trim();
                    string type = sp[1].Trim();
                    if(type.Trim() == "reg")//注册网络资源
                    {
                        // The old client under this key is closed before it is replaced. Close
                        // errors are swallowed so that the replacement still happens.
                        if(TolerantSystem.TolerantSystem.TaskTcpClientHT.ContainsKey(OpKey))
                        {
                            try
                            {
                                TcpClient tc = (TcpClient)TolerantSystem.TolerantSystem.TaskTcpClientHT[OpKey];
                                tc.Close();
                            }
                            catch
                            {
                            }
                            TolerantSystem.TolerantSystem.TaskTcpClientHT[OpKey] = Tclient;
                        }
                        else
                        {
                            TolerantSystem.TolerantSystem.TaskTcpClientHT.Add(OpKey, Tclient);
                        }
                        LogProcessCenter.LogProcessCenter.LogProcessWork(TaskID + "注册网络资源成功!", TaskID, UserID);
                    }
                    if(type.Trim() == "unreg")//清理网络资源
                    {
                        if(TolerantSystem.TolerantSystem.TaskTcpClientHT.ContainsKey(OpKey))
                        {
                            try
                            {
                                TcpClient tc = (TcpClient)TolerantSystem.TolerantSystem.TaskTcpClientHT[OpKey];
                                tc.Close();
                            }
                            catch
                            {
                            }
                            TolerantSystem.TolerantSystem.TaskTcpClientHT.Remove(OpKey);
                        }
                        LogProcessCenter.LogProcessCenter.LogProcessWork(TaskID + "清理网络资源成功!", TaskID, UserID);
                    }
                    // The reply is "true" whenever the key matched, even if the command was
                    // neither "reg" nor "unreg".
                    buff_process.Send_tcpc_Client(Tclient, 10000, "true");
                }
                else//注册失败
                {
                    buff_process.Send_tcpc_Client(Tclient, 10000, "false");
                }
            }
            catch(Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork("exec:ReceiveRegConn:" + ex.Message, TaskID,
                    UserID);
                // The exception text is appended to "false", so a failed receive still yields a
                // reply that starts with "false".
                buff_process.Send_tcpc_Client(Tclient, 10000, "false" + ex.Message); //接收过程处理异常
            }
        }
        #endregion
        private CommTool tranop = new CommTool();
        /// <summary>
        /// Both methods send and receive through this helper.
        /// </summary>
        private CommTool buff_process = new CommTool();
        private XmlOpClass xmlop = new XmlOpClass();
        private TolerantSystem.TolerantCall tolerantsys = new TolerantSystem.TolerantCall();
    }
}
