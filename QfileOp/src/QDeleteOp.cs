/*
 * Runs file-system tasks described by a task parameter object. DelFile reads its argument string
 * from a per-user task XML file through XmlOpClass and passes it to QfileOpBase according to a
 * mode code. The create, rename, copy and monitor methods instead split the argument string
 * carried in the parameter itself. Entries are separated by "[1*sp*1]", and a source and
 * destination within an entry by "[2*sp*2]". Every method returns the object it was given; only
 * DelFile catches and logs exceptions, while the others let them reach the caller.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ParaStruct;
using LogProcessCenter;
namespace QfileOp
{
    public class QDeleteOp
    {
        /// <summary>
        /// One instance is shared by all calls on this object, so the delete, copy and monitor
        /// methods all work through the same QfileOpBase state.
        /// </summary>
        private QfileOpBase _qfileopBase = new QfileOpBase();
        XmlOpClass xmlop = new XmlOpClass();
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="objPara">funInterfPara 任务参数</param>
        /// <returns>funInterfPara 传入的参数对象，出错时写入日志</returns>
        public funInterfPara DelFile(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string TaskID = objSubPara.TaskID.ToString();
            string mError = "";
            try
            {
                Hashtable htParam = (Hashtable)objSubPara.HtObject;
                string mFunID = objSubPara.FunID.ToString();
                string strUserid = objSubPara.Userid.ToString();
                string ParaValue;
                // The path is built from the startup folder, user id and task id: user 7 and task
                // 12 give <startup>\config\7\12.zaltaTo.Task.Para. The DelFilePara attribute of
                // the fun element whose Id equals the function id supplies the arguments.
                string XmlPfTask = Application.StartupPath + "\\config\\" + strUserid  + "\\" + TaskID + ".zaltaTo.Task.Para";
                ParaValue = xmlop.GetattributeValue(XmlPfTask, "/para/fun[@Id=\"{0}\"]", new string[1] { mFunID }, "DelFilePara", ref mError).Trim();
                // A failed lookup is only logged. GetattributeValue then returns an empty string,
                // which splits into an empty array, so indexing it below throws and that exception
                // is logged as well.
                if (mError.Trim() != "")
                    LogProcessCenter.LogProcessCenter.LogProcessWork(mError, TaskID);
                string[] argParamList = ParaValue.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
                // The first entry selects the delete mode, and the whole array, code included, is
                // passed on; any code other than "0" to "3" does nothing.
                switch (argParamList[0])
                {
                    //删除文件
                    case "0":
                        _qfileopBase.doDelFile(argParamList,TaskID);
                        break;
                    //删除指定格式文件
                    case "1":
                        _qfileopBase.doDelTypeFile(argParamList, TaskID, strUserid);
                        break;
                    //删除指除格式文件
                    case "2":
                        _qfileopBase.doDelExceptTypeFile(argParamList, TaskID, strUserid);
                        break;
                    //删除指定目录下的所有文件
                    case "3":
                        _qfileopBase.doDelDir(argParamList, TaskID, strUserid);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogProcessCenter.LogProcessCenter.LogProcessWork(ex.Message, TaskID);
            }
            return objPara;
        }
        public funInterfPara CreateDirectory(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string argParamList = objSubPara.Para.ToString();
            // Empty entries are dropped by the split, and each remaining one is trimmed before
            // use; a directory that already exists is left as it is.
            string[] DestSourceList = argParamList.Split(new string[] { "[1*sp*1]" },StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < DestSourceList.Length; i++)
            {
                Directory.CreateDirectory(DestSourceList[i].Trim());
            }
            return objPara;
        }
        public funInterfPara RenFile(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string argParamList = objSubPara.Para.ToString();
            string[] DestSourceList = argParamList.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < DestSourceList.Length; i++)
            {
                // Each entry must hold a source and a destination separated by "[2*sp*2]". An
                // entry with fewer than two parts throws, and any third part is ignored. A failure
                // stops the loop, and moves already made stay done.
                string[] SubList = DestSourceList[i].Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                File.Move(SubList[0].Trim(), SubList[1].Trim());
            }
            return objPara;
        }
        public funInterfPara RenDirectory(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string argParamList = objSubPara.Para.ToString();
            string[] DestSourceList = argParamList.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < DestSourceList.Length; i++)
            {
                string[] SubList = DestSourceList[i].Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                Directory.Move(SubList[0].Trim(), SubList[1].Trim());
            }
            return objPara;
        }
        public funInterfPara CopyFile(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string argParamList = objSubPara.Para.ToString();
            string[] DestSourceList = argParamList.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < DestSourceList.Length; i++)
            {
                string[] SubList = DestSourceList[i].Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                // File.Copy is called without overwrite, so an existing destination file throws
                // and stops the remaining copies.
                File.Copy(SubList[0].Trim(), SubList[1].Trim());
            }
            return objPara;
        }
        public funInterfPara CopyDirectory(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string argParamList = objSubPara.Para.ToString();
            string[] DestSourceList = argParamList.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < DestSourceList.Length; i++)
            {
                string[] SubList = DestSourceList[i].Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                // Pairs are read the same way as in RenFile and handed to
                // QfileOpBase.CopyDirectory.
                _qfileopBase.CopyDirectory(SubList[0].Trim(), SubList[1].Trim(), false);
            }
            return objPara;
        }
        public funInterfPara FileMoniter(funInterfPara objPara)
        {
            funInterfSubPara objSubPara = objPara.Para;
            string argParamList = objSubPara.Para.ToString();
            string[] DestSourceList = argParamList.Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
            //将需要读取的数据保存到list中
            ArrayList mArrayList = new ArrayList();
            // Data is set to the list QfileOpBase exposes as EvtList before the watcher is started
            // on the split paths, so the caller reads events from that list.
            mArrayList = _qfileopBase.EvtList;
            objSubPara.Data = mArrayList;
            _qfileopBase.File_Watcher(true, DestSourceList);
            objPara.Para = objSubPara;
            return objPara;
        }
    }
}
