/*
 * Wraps SQL Server access. Each instance keeps a connection string, either built from server,
 * database, user and password or copied from master_conn. ENQ, GetFieldValue and GetFieldValueList
 * each open their own connection, run one statement and report failure through a ref error string,
 * which GetMasterFieldValueList and ENQCC turn into exceptions.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
public class local
{
public string connstr="server=[serverip];database=master;uid=[username];pwd=[psw];Max Pool Size=512;User Instance=False;pooling=false";
SqlDataReader dr;
SqlDataAdapter da;
System.Data.DataSet ds;
SqlCommand cmd;
SqlConnection conn = null;
public local(string server, string dbname, string user, string pwd)
{
//创建数据库连接字符串
connstr = "server=" + server + ";database=" + dbname + ";uid=" + user + ";pwd=" + pwd + ";Max Pool Size=512;User Instance=False;pooling=false";
}
public void ConnClose()
{
//关闭连接
conn.Close();
}
/// <summary>
/// ConnOpen must run before ConnClose, since conn starts null; the query methods overwrite conn
/// with their own connection.
/// </summary>
public void ConnOpen()
{
//打开连接
conn = new SqlConnection(connstr.Trim());
conn.Open();
}
public int ENQ(string sql, ref string error)
{
//执行添加、修改或删除操作
int result = 0;
try
{

conn = new SqlConnection(connstr.Trim());
conn.Open();
cmd = new SqlCommand(sql, conn);
// A timeout of 0 lets the statement run without limit; result is the rows affected, or 0 when an
// exception is caught.
cmd.CommandTimeout = 0;
result = cmd.ExecuteNonQuery();
conn.Close();
cmd.Dispose();
conn.Dispose();
}
catch (System.Exception ex)
{
error = ex.Message;
}
return result;
}
public string GetFieldValue(string Sql, string Field, ref string error)
{
//取得某个字段值
string result = "";
try
{
conn = new SqlConnection(connstr.Trim());
conn.Open();
dr = new SqlCommand(Sql, conn).ExecuteReader();
if (dr.Read())
{
// Brackets are stripped so a name like [Name] reads column Name; only the first row is read, and
// no rows gives an empty string.
if (Field.IndexOf("[") >= 0)
{
Field = Field.Replace("[", "").Replace("]", "");
}
result = dr[Field].ToString().Trim();
}
dr.Dispose();
conn.Close();
conn.Dispose();
}
catch (System.Exception ex)
{
error = ex.Message;
}
return result;
}
public ArrayList GetFieldValueList(string Sql, string Field, ref string error)
{
//取得某个字段值
ArrayList result = new ArrayList();
try
{
conn = new SqlConnection(connstr.Trim());
conn.Open();
dr = new SqlCommand(Sql, conn).ExecuteReader();
while (dr.Read())
{
if (Field.IndexOf("[") >= 0)
{
Field = Field.Replace("[", "").Replace("]", "");
}
result.Add(dr[Field].ToString());
}
dr.Dispose();
conn.Close();
conn.Dispose();
}
catch (System.Exception ex)
{
error = ex.Message;
}
return result;
}
//直接连接的调用:连接串放在 master_conn,创建时取为本实例的连接串,出错时抛出异常
public static string master_conn = "";
public local()
{
// master_conn is copied once, so set it before constructing; later changes don't reach existing
// instances.
connstr = master_conn;
}
public ArrayList GetMasterFieldValueList(string Sql, string Field)
{
string error = "";
ArrayList result = GetFieldValueList(Sql, Field, ref error);
if (error != "")
throw new Exception(error);
return result;
}
public int ENQCC(string sql)
{
string error = "";
int result = ENQ(sql, ref error);
if (error != "")
throw new Exception(error);
return result;
}
}
