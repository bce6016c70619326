/*
 * Decrypts a license string with SWCheck.Decrypt and reads it as fixed 16-character fields
 * starting at offset 16, storing the results in public static fields. Most fields hold a hashed
 * token that getvalue turns back into plain text by hashing every known candidate and comparing.
 * Failures are reported through the ref error string and end parsing early. Fields set before the
 * failure keep their new values, and the others keep whatever an earlier call left.
 */
using System;
using System.Collections;
public class License
{


    /// <summary>
    /// Joins module names while they are collected, then splits them again into ModList.
    /// </summary>
    public static string sp1 = "[*1sp1*]";
    public static string sp2 = "[*2sp2*]";
    /// <summary>
    /// Set from the field at offset 16: either "正式版" or a day count from 1 to 365, because getvalue
    /// only yields numbers in that range.
    /// </summary>
    public static string UseDay = "0";
    public static string[] ModList = new string[] { };
    public static int ClientCount = 0;
    public static string HardwareCode = "";
    public static string LicenseType = "";
    public static string UserInfo = "";
    public static void LicenseFileRead(string LicenseFileContent, ref string error)
    {
        try
        {
            if (LicenseFileContent.Trim() != "")
            {
                string filecontent = LicenseFileContent;
                try
                {
                    filecontent = SWCheck.Decrypt(filecontent);
                }
                catch
                {
                    error = "授权文件错误!";
                    return;
                }

                if (filecontent.Length < 580)
                {
                    error = "授权文件被破坏!";
                    return;
                }

                string temp1 = getvalue(filecontent.Substring(0 + 16 * 1, 16));   //使用天数  
                if (temp1.Trim() != "正式版")
                {
                    try
                    {
                        int t = Convert.ToInt32(temp1.Trim());
                    }
                    catch
                    {
                        error = "授权文件错误!!";
                        return;
                    }
                }

                UseDay = temp1;

                string mods = "";

                // Reads the 61 slots at offsets 32 to 992 and stops at the first slot that decodes
                // to "NULL". A slot that matches nothing adds an empty string, and
                // RemoveEmptyEntries drops it. For example, the slots "文件同步", "mysql备份", "NULL"
                // give two modules.
                for (int i = 16 * 2; i <= 16 * 62; i += 16)  //授权模块   
                {
                    string t = getvalue(filecontent.Substring(i, 16));
                    if (t == "NULL")
                        break;
                    mods = mods + t + sp1;
                }

                ModList = mods.Split(new string[] { sp1 }, StringSplitOptions.RemoveEmptyEntries);

                string temp2 = getvalue(filecontent.Substring(16 * 63, 16));   //客户端数量  
                try
                {
                    // Only numbers 1 to 365 can decode, so a successful parse gives a ClientCount
                    // in that range. An unmatched field becomes "" and makes Convert.ToInt32
                    // throw.
                    ClientCount = Convert.ToInt32(temp2.Trim());
                }
                catch
                {
                    error = "授权文件错误!!!";
                    return;
                }

                // Unlike the other fields, the hardware code is stored as raw text and is not
                // passed through getvalue.
                string temp3 = filecontent.Substring(16 * 64, 16);   //硬件代码   
                if (temp3.Trim() == "")
                {
                    error = "授权文件错误!!!";
                    return;
                }
                HardwareCode = temp3.Trim();

                string temp4 = getvalue(filecontent.Substring(16 * 65, 16));   //授权类型     
                if (temp4.Trim() != "新授权" && temp4.Trim() != "升级授权")
                {
                    error = "授权文件错误!!!!";
                    return;
                }
                LicenseType = temp4;

                try
                {
                    // Everything from offset 1056 to the end is a second encrypted block, and it
                    // is decrypted again on its own.
                    string temp5 = SWCheck.Decrypt(filecontent.Substring(16 * 66));  //授权信息 
                    UserInfo = temp5.Trim();
                }
                catch
                {
                    error = "授权文件错误!!!!!";
                    return;
                }


            }
            else
                error = "License文件内容为空!";
        }
        catch (Exception ex)
        {
            error = "解析授权文件错误!" + ex.ToString();
        }
    }



    /// <summary>
    /// Besides module names, this list holds the marker values "正式版", "NULL", "新授权" and "升级授权", so
    /// getvalue can decode those fields too.
    /// </summary>
    public static string[] AllModList = new string[]{"瑞信3.3",
"正式版",
"电子发现引擎" ,
"Windows系统备份",
"Windows系统迁移",
"Linux系统备份",
"Linux系统迁移",
"mssql同步",
"mssql备份",
"mssql同步备份",
"mssql恢复",
"Oracle同步",
"Oracle备份",
"Oracle同步备份",
"Oracle恢复",
"OracleRac同步ForWindows",
"OracleRac备份ForWindows",
"OracleRac同步备份ForWindows",
"OracleRac恢复ForWindows",
"DB2同步",
"DB2备份" ,
"DB2同步备份",
"DB2恢复",
"Sybase同步",
"NULL",
"Sybase备份",
"Sybase同步备份",
"Sybase恢复",
"DB2恢复",
"文件同步",
"文件实时备份",
"文件恢复",
"mysql同步",
"mysql备份",
"mysql同步备份",
"mysql恢复",
"服务器主备机切换",
"新授权",
"升级授权",
"服务器手动切换" ,
"mssql主机回迁",
"Oracle主机回迁",
"DB2主机回迁",
"mysql主机回迁",
"Sybase主机回迁",
"文件主机回迁",
"Oracle同步ForLinux",
"Oracle备份ForLinux",
"Oracle同步备份ForLinux",
"Oracle恢复ForLinux",
"OracleRac同步ForLinux",
"OracleRac备份ForLinux" ,
"OracleRac同步备份ForLinux" ,
"OracleRac恢复ForLinux",
"文件同步ForLinux" ,
"文件实时备份ForLinux",
"文件恢复ForLinux",
"DB2同步ForLinux",
"DB2备份ForLinux",
"DB2同步备份ForLinux",
"DB2恢复ForLinux" ,
"Mysql同步ForLinux",
"Mysql备份ForLinux",
"Mysql同步备份ForLinux",
"Mysql恢复ForLinux" ,
"Sybase同步ForLinux",
"Sybase备份ForLinux",
"Sybase同步备份ForLinux" ,
"Sybase恢复ForLinux",
"磁盘空间监控ForWindows" ,
"网络监控",
"应用进程监控",
"应用服务监控",
"存储设备监控",
"Web应用监控",
"WebLogic应用服务",
"IIS应用服务" ,
"ApacheHTTP应用服务",
"WebService应用服务",
"数据同步s1",
"数据同步s2" ,
"数据同步s3",
"数据同步s4",
"数据同步s5",
"数据同步s6",
"数据同步s7",
"数据同步s8",
"数据同步s9",
"数据同步s10",
"数据备份s1" ,
"数据备份s2",
"数据备份s3",
"数据备份s4",
"数据备份s5",
"数据备份s6" ,
"数据备份s7",
"数据备份s8",
"数据备份s9",
"数据备份s10",
"数据恢复s1" ,
"数据恢复s2",
"数据恢复s3",
"数据恢复s4",
"数据恢复s5",
"数据恢复s6" ,
"数据恢复s7",
"数据恢复s8",
"数据恢复s9",
"数据恢复s10"};

    /// <summary>
    /// Returns the candidate whose first 16 characters of SWCheck.GetMd5 output match key, or "" if
    /// none match. The numbers "1" to "365" are tried first, then AllModList in order. The first
    /// match wins, so duplicate entries such as "DB2恢复" do no harm. The candidate list is rebuilt
    /// and rehashed on every call.
    /// </summary>
    private static string getvalue(string key)
    {
        string value = "";

        ArrayList list = new ArrayList();

        for (int i = 1; i < 366; i++)
        {
            list.Add(i.ToString());
        }

        for (int i = 0; i < AllModList.Length; i++) //模块名称
        {
            list.Add(AllModList[i].Trim());
        }
        for (int i = 0; i < list.Count; i++)
        {
            string temp = SWCheck.GetMd5(list[i].ToString()).Substring(0, 16);
            if (temp.Trim() == key.Trim())
            {
                value = list[i].ToString();
                break;
            }
        }
        return value;
    }
}
