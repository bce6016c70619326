/*
 * Exposes one remotable object whose public methods mostly forward each request to a helper. A
 * RemoteServiceBase handles user, task, client, file, directory, host and license-file work, and
 * an XmlOpClass handles XML file edits. Each SQL call gets a new local instance, and the static
 * Reg and License members supply license data. Because the class derives from MarshalByRefObject,
 * callers in another application domain hold a proxy and each call runs where the object lives, so
 * paths and host queries refer to that side. Most methods report problems through a ref string
 * error argument passed straight through to the helper, and the two helper fields are the only
 * instance state shared between calls.
 */
using System;
using System.Collections;
using zaltaToseparate;

namespace brasaRia
{
    [Serializable]
    public class RemoteService :MarshalByRefObject
    {
        /// <summary>
        /// Created with the object and shared by every call on this instance, so any state the
        /// helper keeps lasts as long as the remoted object does.
        /// </summary>
        RemoteServiceBase rsb = new RemoteServiceBase();  
        /// <summary>
        /// Second helper, used only by the XML methods; like the one above, it lives for the life
        /// of this instance.
        /// </summary>
        XmlOpClass xmlop = new XmlOpClass();

        /// <summary>
        /// Has no error out-parameter, so the helper's string comes back untouched and any
        /// exception it throws propagates out of this method to the caller.
        /// </summary>
        public  string UserCheck(string Userid, string Pwd)
        {
            return rsb.UserCheck(Userid, Pwd);
        }
        /// <summary>
        /// The caller's error value goes in and whatever the helper leaves in it is what the caller
        /// reads afterwards; every ref error method below follows this pattern.
        /// </summary>
        public  string[] GetTaskList(string UserId, ref string error)
        {
            return rsb.GetTaskList(UserId, ref error);
        }

        public string DelTaskData(string UserId, string TaskName, ref string error)
        {
            return rsb.DelTaskData(UserId, TaskName, ref error);
        }
        public  string[] GetClientList(string UserId, ref string error)
        {
            return rsb.GetClientList(UserId, ref error);
        }
        public  string[] GetClientParaList(string UserId, string ip, ref string error)
        {

            return rsb.GetClientParaList(UserId, ip, ref error);
        }
        public  string DelClient(string UserId, string ip, ref string error)
        {
            return rsb.DelClient(UserId, ip, ref error);

        }
        public  string AddClient(string UserId, string ip, string[] content, ref string error)
        {
            return rsb.AddClient(UserId, ip, content, ref error);
        }
        public  string[] GetUserList(string UserId, ref string error)
        {
            return rsb.GetUserList(UserId, ref error);
        }
        public  string CreateUser(string UserId, ref string error)
        {
            return rsb.CreateUser(UserId, ref error);
        }
        public  string EditUser(string Userid, string NewUserid, ref string error)
        {
            return rsb.EditUser(Userid, NewUserid, ref error);
        }
        public  string DelUser(string UserId, ref string error)
        {
            return rsb.DelUser(UserId, ref error);

        }
        /// <summary>
        /// All seven values, OpFlag included, reach the helper in the same order, and this layer
        /// does not check which operation OpFlag selects.
        /// </summary>
        public  string UserParaOp(string UserId, string key, string keyvalue, string property, string type, string OpFlag, ref string error)
        {
            return rsb.UserParaOp(UserId, key, keyvalue, property, type, OpFlag, ref error);

        }
        public  string[] GetUserParaList(string UserId, ref string error)
        {
            return rsb.GetUserParaList(UserId, ref error);

        }
        /// <summary>
        /// FieldFormat and the FieldName array are interpreted only by XmlOpClass; nothing is
        /// validated here, so a null or empty array reaches the helper as given.
        /// </summary>
        public bool CreateNodeValue(string XmlFile, string FieldFormat, string[] FieldName, string Key, string KeyValue, string[] AttributeKey, string[] AttributeValue, ref string error)
        {
           return xmlop.CreateNodeValue( XmlFile,  FieldFormat,  FieldName,  Key,  KeyValue,  AttributeKey,  AttributeValue, ref error);

        }
        public string GetattributeValue(string XmlFile, string FieldFormat, string[] FieldName, string GetFieldName, ref string error)
        {
            return xmlop.GetattributeValue(XmlFile, FieldFormat, FieldName, GetFieldName, ref error);

        }
        /// <summary>
        /// Two overloads share this name: this one forwards Key, and the next one leaves it out,
        /// with C# choosing between them by argument count.
        /// </summary>
        public string GetInnerText(string XmlFile, string FieldFormat, string[] FieldName, string Key, ref string error)
        {
            return xmlop.GetInnerText(XmlFile, FieldFormat, FieldName, Key, ref error);
        }
        public string GetInnerText(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            return xmlop.GetInnerText( XmlFile,  FieldFormat,  FieldName, ref error);

        }

        public bool DelElement(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            return xmlop.DelElement(XmlFile, FieldFormat, FieldName, ref error);
        }

        public bool DelElementInnerText(string XmlFile, string FieldFormat, string[] FieldName, string key, string InnerTextValue, ref string error)
        {
            return xmlop.DelElementInnerText( XmlFile,  FieldFormat,  FieldName,  key,  InnerTextValue, ref error);
        }


        public  bool ModifyElement(string XmlFile, string FieldFormat, string[] FieldName, string ModifyFieldName, string ModifyFieldNewValue, ref string error)
        {
            return xmlop.ModifyElement(XmlFile, FieldFormat, FieldName, ModifyFieldName, ModifyFieldNewValue, ref error);
        }

        public bool ModifyXE(string XmlFile, string FieldFormat, string[] FieldName,  string KeyValue,  string[] AttributeKey, string[] AttributeValue,   ref string error)
        {
            return xmlop.ModifyXE(XmlFile, FieldFormat, FieldName, KeyValue, AttributeKey, AttributeValue, ref error);
        }



        /// <summary>
        /// Returns a non-generic ArrayList, so the caller must cast each element, and the element
        /// type is decided by the helper.
        /// </summary>
        public ArrayList ErgodicToString(string XmlFile, string bootNode, string findNode, ref string error)
        {
            return xmlop.ErgodicToString( XmlFile,  bootNode,  findNode, ref error);


        }

        public string FindElementFromFile(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            return xmlop.FindElementFromFile(XmlFile, FieldFormat, FieldName, ref error);

        }


        /// <summary>
        /// File and directory paths are plain strings resolved in the hosting process, so a path is
        /// read on the machine that hosts this object, not on the caller's.
        /// </summary>
        public  bool DelFile(string FileFullName, ref string error)
        {
            return rsb.DelFile(FileFullName, ref error);

        }
        public  bool DelDir(string Path, ref string error)
        {
            return rsb.DelDir(Path, ref error);

        }
        public  bool RenameDir(string OldPath, string NewPath, ref string error)
        {
            return rsb.RenameDir(OldPath, NewPath, ref error);
        }
        public  bool RenameFile(string OldFileFullName, string NewFileFullName, ref string error)
        {
            return rsb.RenameFile(OldFileFullName, NewFileFullName, ref error);
        }
        public  bool WriteLineToFile(string FileFullName, string LineStr, ref string error)
        {
            return rsb.WriteLineToFile(FileFullName, LineStr, ref error);
        }
        public  bool CopyFile(string SourceFileName, string DesFileName, bool overwrite, ref string error)
        {
            return rsb.CopyFile(SourceFileName, DesFileName, overwrite, ref error);
        }
        /// <summary>
        /// The Int64 offset passes through untouched, so no narrowing to int happens at this layer.
        /// </summary>
        public  bool WriteFile(string fullfilename, byte[] buff, Int64 offset, ref string error)
        {
            return rsb.WriteFile(fullfilename, buff, offset, ref error);
        }
        /// <summary>
        /// The whole content comes back in a single array, because this signature has no offset or
        /// length for reading only part of a file.
        /// </summary>
        public  byte[] ReadFile(string fullfilename, ref string error)
        {
            return rsb.ReadFile(fullfilename, ref error);
        }
        public string ReadFileTxt(string fullfilename, ref string error)
        {
            return rsb.ReadFileTxt(fullfilename, ref error);

        }
        public  string GetAppPath(ref string error)
        {
            return rsb.GetAppPath(ref error);

        }

        public ArrayList GetAllXmlElement(string XmlFile, string bootNode, ref string error)
        {
            return xmlop.GetAllXmlElement(XmlFile, bootNode, ref error);
        }
        public bool EditAttrFromAllXmlElement(string XmlFile, string bootNode, string FindFiledName, string FindFiledValue,
            string[] ModifyFieldName, string[] ModifyFieldNewValue, ref string error)
        {
            return xmlop.EditAttrFromAllXmlElement(XmlFile, bootNode, FindFiledName, FindFiledValue, ModifyFieldName, ModifyFieldNewValue, ref error);

        }



        /// <summary>
        /// Drive, directory, file, service and process listings each come back as one string built
        /// by the helper, describing the host that runs this object.
        /// </summary>
        public  string GetDriverList(ref string error)
        {
            return rsb.GetDriverList(ref error);
        }
        public  string GetDirList(string Path, ref string error)
        {
            return rsb.GetDirList(Path, ref error);
        }
        public  string GetFileList(string Path, ref string error)
        {
            return rsb.GetFileList(Path, ref error);
        }
        public  string GetServiceList(ref string error)
        {
            return rsb.GetServiceList(ref error);

        }
        public  string  GetProcessNames( ref string error)
        {
            return rsb.GetProcessNames(ref error);

        }




        /// <summary>
        /// Each SQL method builds a new local from the four connection arguments on every call and
        /// keeps no reference to it, so no connection details stay on this instance between calls.
        /// </summary>
        public ArrayList GetMssqlDbFieldValueList(string server, string dbname, string user, string pwd, string sql, string Field, ref string error)
        {
            local l = new local(server, dbname, user, pwd);
            return l.GetFieldValueList(sql, Field, ref error);
        }
        public string GetMssqlDbFieldValue(string server, string dbname, string user, string pwd, string sql, string Field, ref string error)
        {
            local l = new local(server, dbname, user, pwd);
            return l.GetFieldValue(sql, Field, ref error);
        }

        /// <summary>
        /// Returns the int from ENQ as given; this layer adds no meaning to it.
        /// </summary>
        public int ExecMssqlSql(string server, string dbname,string user,string pwd,string sql,ref string error)
        {
            local l = new local(server, dbname, user, pwd);
            return l.ENQ(sql, ref error);
        }


        public bool CreateDir(string Path, ref string error)
        {
            return rsb.CreateDir(Path, ref error);

        }

    
        public ArrayList GetDataBkSetIndexNames(string Path, ref string error)
        {
            return rsb.GetDataBkSetIndexNames(Path, ref error);
        }

         
        public string GetHostSystemRes(ref string error)
        {
            return rsb.GetHostSystemRes(ref error);
        }

        /// <summary>
        /// flag, DbnameIndex and info pass through in that order, and the three Find methods differ
        /// only in which helper method they call and what extra arguments they add.
        /// </summary>
        public string FindstctlDataBlock(string flag, string DbnameIndex, string info, ref string error)
        {
            return rsb.FindstctlDataBlock(flag, DbnameIndex, info, ref error);

        }

        public string FindstctlStepOrTimePoint(string DbnameIndex, ref string error)
        {
            return rsb.FindstctlStepOrTimePoint(DbnameIndex, ref error);

        }
          public string FindFileOrDirFromDataBlock(string flag,string DbnameIndex ,string info, string DirOrFile, ref string error)
          {
              return rsb.FindFileOrDirFromDataBlock(flag, DbnameIndex, info, DirOrFile, ref error);
          }

        /// <summary>
        /// UseDay is also a ref argument, so the helper can write a value back to the caller
        /// alongside the bool result.
        /// </summary>
        public bool RegFileLoad(ref string UseDay,ref string error)
        {
            return rsb.RegFileLoad(ref UseDay, ref error);
            
        }


        /// <summary>
        /// Calls the static Reg member directly instead of a helper field, so it has no error
        /// out-parameter and any exception goes straight to the caller.
        /// </summary>
        public string Get_jm_code()
        {
            return Reg.jm_code();

        }

        /// <summary>
        /// Reads static License state, so the value is the same for every instance and reflects
        /// whatever License holds at the moment of the call.
        /// </summary>
        public string Get_ClientCount()
        {
            return License.ClientCount.ToString();
        }

        public string GetLicenseUserInfo()
        {
            return License.UserInfo.ToString();
        }

        /// <summary>
        /// Example: with ModList {" A", "B "} and sep standing for system_sp1, the result is "A" +
        /// sep + "B" + sep, so a trailing separator always follows the last entry and an empty list
        /// gives "".
        /// </summary>
        public string GetModList()
        {
            string ss = "";
            // A null ModList throws on the first loop test, because Length is read there.
            for (int i = 0; i < License.ModList.Length; i++)
            {
                // Trim strips the spaces around each entry, and because the separator follows
                // every entry, a caller splitting on it gets an empty final piece.
                ss += License.ModList[i].Trim() + zaltaToseparate.zaltaToseparate.system_sp1;
            }
            return ss;

        }

        /// <summary>
        /// PwdCode and the license file content are forwarded together, and this layer neither
        /// stores nor checks them.
        /// </summary>
        public bool RegOp(string PwdCode, string LicenseFileContent, ref string error)
        {
            return rsb.RegOp(PwdCode, LicenseFileContent, ref error);
        }

        /// <summary>
        /// Both the bool and the error text come from the helper, so a caller should read error
        /// before treating false as plain absence.
        /// </summary>
        public bool DirExist(string Path, ref string error)
        {
            return rsb.DirExist(Path, ref error);

        }


        public bool FileExist(string fullfilename, ref string error)
        {
            return rsb.FileExist(fullfilename, ref error);

        }

    }
}
