/*
 * Reads an encrypted license file and loads its settings into public static fields that the rest
 * of the program reads. LicenseFileRead decrypts the text and cuts it into fixed 16-character
 * fields. getvalue turns each hashed field back into plain text by hashing every candidate value
 * and comparing. The candidates are the numbers 1 to 364 and the entries of AllModList. Errors are
 * reported through the ref string, and fields set before a failure keep their new values.
 */
using System;
using System.Collections;
using System.IO;

public class License
{

    public License()
    {
    }
    /// <summary>
    /// Separator used to join decoded module names before they are split into ModList, so it must
    /// not appear inside any module name.
    /// </summary>
    public static string sp1 = "[*1sp1*]";
    public static string sp2 = "[*2sp2*]";
    /// <summary>
    /// Holds either a day count as text or the 正式版 entry; LicenseFileRead rejects anything else.
    /// </summary>
    public static string UseDay = "0";
    public static string[] ModList = new string[] { };
    public static int ClientCount = 0;
    public static string HardwareCode = "";
    public static string LicenseType = "";
    public static string UserInfo = "";
    /// <summary>
    /// Besides naming modules, these entries are the candidate plain texts getvalue can recover,
    /// and the "NULL" entry marks the end of the module slots.
    /// </summary>
    public static string[] AllModList = new string[] {"瑞信3.3"
    ,"正式版"
    ,"电子发现引擎"
    ,"Windows系统备份"
    ,"Windows系统迁移"
    ,"Linux系统备份"
    ,"Linux系统迁移"
    ,"mssql同步"
    ,"mssql备份"
    ,"mssql同步备份"
    ,"mssql恢复"
    ,"Oracle同步"
    ,"Oracle备份"
    ,"Oracle同步备份"
    ,"Oracle恢复"
    ,"OracleRac同步ForWindows"
    ,"OracleRac备份ForWindows"
    ,"OracleRac同步备份ForWindows"
    ,"OracleRac恢复ForWindows"
    ,"DB2同步"
    ,"DB2备份"
    ,"DB2同步备份"
    ,"DB2恢复"
    ,"Sybase同步"
    ,"NULL"
    ,"Sybase备份"
    ,"Sybase同步备份"
    ,"Sybase恢复"
    ,"DB2恢复"
    ,"文件同步"
    ,"文件实时备份"
    ,"文件恢复"
    ,"mysql同步"
    ,"mysql备份"
    ,"mysql同步备份"
    ,"mysql恢复"
    ,"服务器主备机切换"
    ,"新授权"
    ,"升级授权"
    ,"服务器手动切换"
    ,"mssql主机回迁"
    ,"Oracle主机回迁"
    ,"DB2主机回迁"
    ,"mysql主机回迁"
    ,"Sybase主机回迁"
    ,"文件主机回迁"
    ,"Oracle同步ForLinux"
    ,"Oracle备份ForLinux"
    ,"Oracle同步备份ForLinux"
    ,"Oracle恢复ForLinux"
    ,"OracleRac同步ForLinux"
    ,"OracleRac备份ForLinux"
    ,"OracleRac同步备份ForLinux"
    ,"OracleRac恢复ForLinux"
    ,"文件同步ForLinux"
    ,"文件实时备份ForLinux"
    ,"文件恢复ForLinux"
    ,"DB2同步ForLinux"
    ,"DB2备份ForLinux"
    ,"DB2同步备份ForLinux"
    ,"DB2恢复ForLinux"
    ,"Mysql同步ForLinux"
    ,"Mysql备份ForLinux"
    ,"Mysql同步备份ForLinux"
    ,"Mysql恢复ForLinux"
    ,"Sybase同步ForLinux"
    ,"Sybase备份ForLinux"
    ,"Sybase同步备份ForLinux"
    ,"Sybase恢复ForLinux"
    ,"磁盘空间监控ForWindows"
    ,"网络监控"
    ,"应用进程监控"
    ,"应用服务监控"
    ,"存储设备监控"
    ,"Web应用监控"
    ,"WebLogic应用服务"
    ,"IIS应用服务"
    ,"ApacheHTTP应用服务"
    ,"WebService应用服务"
    };
   




    /// <summary>
    /// Layout after decryption: offset 16 is the use-day field, 32 to 512 are 31 module slots, 528
    /// is the client count, 544 the raw hardware code, 560 the license type, and 576 onward a
    /// separately encrypted user-info block. The error string is only written on failure, so the
    /// caller compares it with the value it passed in.
    /// </summary>
    public static void LicenseFileRead(string LicenseFile, ref string error)
    {
        try
        {
            if (File.Exists(LicenseFile))
            {
                string ctext = File.ReadAllText(LicenseFile);
                try
                {
                    ctext = SWCheck.Decrypt(ctext);
                }
                catch
                {
                    error = "授权文件错误!";
                    return;
                }
                // The field at 560 needs 576 characters, and the user block starts at 576, so
                // shorter text cannot be read.
                if (ctext.Length < 580)
                {
                    error = "授权文件被破坏!";
                    return;
                }
                string udays = "";

                udays = getvalue(ctext.Substring(16, 16));
                if (udays.Trim() != "正式版")
                {
                    try
                    {
                        Convert.ToInt32(udays.Trim());
                    }
                    catch
                    {
                        error = "授权文件错误!!";
                        return;
                    }
                }
                UseDay = udays;
                string strVal = "";
                // Slots at i = 32, 48, ... 512; an undecodable slot yields an empty string, which
                // RemoveEmptyEntries drops below.
                for (int i = 32; i <= 512; i = i + 16)
                {
                    string val = getvalue(ctext.Substring(i, 16));
                    if (val == "NULL") break;
                    strVal = strVal + val + sp1;
                }
                ModList = strVal.Split(new string[] { sp1 }, StringSplitOptions.RemoveEmptyEntries);
                string ccnt = getvalue(ctext.Substring(528, 16));
                try
                {
                    ClientCount = Convert.ToInt32(ccnt.Trim());
                }
                catch
                {
                    error = "授权文件错误!!!";
                    return;
                }
                // Unlike the other fields, this one is stored as read, without getvalue.
                string hware = ctext.Substring(544, 16);
                if (hware.Trim() == "")
                {
                    error = "授权文件错误!!!";
                    return;
                }
                HardwareCode = hware.Trim();
                string ltype = getvalue(ctext.Substring(560, 16));
                if ((ltype.Trim() != "新授权") && (ltype.Trim() != "升级授权"))
                {
                    error = "授权文件错误!!!!";
                    return;
                }
                LicenseType = ltype;
                try
                {
                    // The tail is decrypted a second time on its own.
                    string usinfo = SWCheck.Decrypt(ctext.Substring(576));
                    UserInfo = usinfo.Trim();
                }
                catch
                {
                    error = "授权文件错误!!!!!";
                    return;
                }
            }
            else
                error = "找不到License文件!";
        }
        catch (Exception e)
        {
            error = "解析授权文件错误!" + e.ToString();
        }
    }
    /// <summary>
    /// Returns the candidate whose first 16 hash characters equal key, ignoring surrounding spaces,
    /// or an empty string when none match. For example, a key equal to the first 16 characters of
    /// SWCheck.GetMd5("30") returns "30". Duplicate names in AllModList give the same hash, so the
    /// first match wins.
    /// </summary>
    private static string getvalue(string key)
    {
        string val = "";
        ArrayList list = new ArrayList();
        for (int i = 1; i < 366; i++)
            list.Add(i.ToString());
        for (int i = 0; i < AllModList.Length; i++)
            list.Add(AllModList[i].Trim());
        for (int i = 0; i < list.Count; i++)
        {
            string str = SWCheck.GetMd5(list[i].ToString()).Substring(0, 16);
            if (str.Trim() == key.Trim())
            {
                val = list[i].ToString();
                break;
            }
        }
        return val;
    }

}
