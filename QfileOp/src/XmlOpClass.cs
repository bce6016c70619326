/*
 * Wraps XmlDocument to read and edit XML files at nodes chosen by an XPath built from a format
 * string. LoadXml opens a file with comments ignored. FindElement fills the placeholders {0}, {1}
 * and so on from a string array and returns the first matching element. The get, create, modify
 * and delete methods chain these two and save the file back in place. Failures come back through
 * the ref error string rather than as exceptions; a failed load returns null, so the next step
 * throws, and in most methods the later message replaces the earlier one. FieldNameFindElement and
 * Ergodic search by attribute values or by child name instead of by a path.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Collections;
namespace QfileOp
{
    public class XmlOpClass
    {
        /// <summary>
        /// 加载XML对象
        /// </summary>
        /// <param name="xmlFile">xml文件</param>
        /// <param name="error">错误信息</param>
        /// <returns>返回加载对象</returns>
        public XmlDocument LoadXml(string xmlFile, ref string error)
        {
            XmlDocument Doc = new XmlDocument();
            try
            {
                System.Xml.XmlReaderSettings mXmlReaderSettings = new System.Xml.XmlReaderSettings();
                mXmlReaderSettings.IgnoreComments=true;  
                // The trimmed path is opened, and comments are dropped so they never appear as
                // child nodes.
                System.Xml.XmlReader mXmlReader= XmlReader.Create(xmlFile.Trim(), mXmlReaderSettings);
                Doc.Load(mXmlReader);
                mXmlReader.Close();
            }
            catch (System.Exception Ex)
            {
                // On failure the document is discarded and null is returned, with the message and
                // stack trace placed in error.
                error = Ex.Message + " " + Ex.StackTrace;
                return null;
            }
            return Doc;
        }
        
        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="XmlFile">XML文件</param>
        /// <param name="FieldFormat">字段格式　如\\root\\{0}\\{1}</param>
        /// <param name="FieldName">要传入的字段</param>
        /// <param name="error">错误信息</param>
        /// <returns></returns>
        public bool  CreateNodeValue(string XmlFile, string FieldFormat, string[] FieldName, string Key, string KeyValue, string[] AttributeKey, string[] AttributeValue,ref string error)
        {
            bool Flag = false;
            try
            {
                XmlDocument Doc = LoadXml(XmlFile, ref error);
                // If no element matches, Element is null and AppendChild throws, which is caught
                // below.
                XmlElement Element = FindElement(Doc, FieldFormat, FieldName, ref error);
                //增加尾部目录的节点
                XmlElement xe1 = Doc.CreateElement(Key);
                xe1.InnerText = KeyValue;
                // Keys and values are paired by index, so AttributeValue needs at least as many
                // entries as AttributeKey, and both are trimmed. For example, keys {"Id"} and
                // values {"3"} add Id="3" to the new element.
                for (int i = 0; i < AttributeKey.Length; i++)
                {
                    XmlAttribute xatt = Doc.CreateAttribute(AttributeKey[i].Trim());
                    xatt.InnerText = AttributeValue[i].Trim();
                    xe1.SetAttributeNode(xatt);
                }
                Element.AppendChild(xe1);
                Doc.Save(XmlFile);
                Flag=true;
            }
            catch (System.Exception Ex)
            {
                // Unlike the other methods, any message already set by LoadXml or FindElement is
                // kept after the new one.
                error = Ex.Message + " " + Ex.StackTrace +" " + error;
            }
            return Flag;
        }
        /// <summary>
        /// 查找节点
        /// </summary>
        /// <param name="xmlDoc">XML对象</param>
        /// <param name="FieldFormat">字段格式　如\\root\\{0}\\{1}</param>
        /// <param name="FieldName">要传入的字段</param>
        /// <param name="error">错误信息</param>
        /// <returns>字段名称{0}{1}{2}{3}.如\\root\\{0}\\{1}\\{2}\\{3}字段据节点XmlElement</returns>
        public XmlElement FindElement(XmlDocument xmlDoc, string FieldFormat,string[] FieldName, ref string error)
        {
            try
            {
                XmlDocument xmlOutput = xmlDoc;
                XmlElement xRoot = xmlOutput.DocumentElement;
                // The array fills the format's placeholders: "/para/fun[@Id=\"{0}\"]" with {"5"}
                // gives /para/fun[@Id="5"]. A placeholder beyond the array's length throws a
                // FormatException, which is caught below.
                string xStr = string.Format(FieldFormat, FieldName);
                // A relative path is evaluated from the root element, while a leading slash starts
                // at the document. The first match in document order is returned, or null when
                // nothing matches, and that null is not reported as an error here.
                XmlElement xnode = (XmlElement)xRoot.SelectSingleNode(xStr);
                return xnode;
            }
            catch (System.Exception Ex)
            {
                error = Ex.Message + " " + Ex.StackTrace;
                return null;
            }
           
        }
        /// <summary>
        /// 以字段属性节点查找元素
        /// </summary>
        /// <param name="xn">XmlNode</param>
        /// <param name="FieldName">字段属性名称数组</param>
        /// <param name="FieldValue">字段属性值数组</param>
        /// <returns>字段名称{0}{1}{2}.如对于data节点中存在属性ID="参数1",{0}则为data,{1}为ID,{2}为参数1</returns>
        public void FieldNameFindElement(XmlNode xn, string[] FieldName, string[] FieldValue,ref XmlElement getXmlElement, ref string error)
        {
            try
            {
                // Callers start with getXmlElement null and error non-null. A non-null element
                // passed in stops the search after the first check, and a null error throws at the
                // Trim check, ending the search with that message.
                XmlNodeList xnList = xn.ChildNodes;
                // The cast requires xn to be an element; any other node throws, and the exception
                // is reported in error.
                XmlElement xe = (XmlElement)xn;
                bool bflag = false;
                // Every name/value pair must match after trimming, and a missing attribute reads
                // as empty, so it matches only an empty expected value. With empty arrays every
                // element matches, so xn itself is returned.
                for (int i = 0; i < FieldName.Length; i++)
                {
                    if (xe.GetAttribute(FieldName[i].Trim()).Trim() != FieldValue[i].Trim())
                    {
                        bflag = true;
                    }
                }
                if (bflag==false)
                    getXmlElement = xe;
                //如果出错停止递归调用
                if (error.Trim() != "")
                    return;
                //如果找到节点则停止递归调用
                if (getXmlElement != null)
                    return;
                // Depth-first search in document order; the first match found wins and later
                // siblings are not visited. Text and other non-element children are skipped.
                for (int j = 0; j < xnList.Count && getXmlElement == null; j++)
                {
                    if (xnList[j] is XmlElement)
                        FieldNameFindElement(xnList[j], FieldName, FieldValue, ref getXmlElement, ref error);
                }
            }
            catch (System.Exception Ex)
            {
                // Only the message is stored here, without the stack trace that the other methods
                // add.
                error = Ex.Message;
            }
        }
        /// <summary>
        /// 获取节点属性值
        /// </summary>
        /// <param name="XmlFile">XML文件</param>
        /// <param name="FieldFormat">字段格式　如\\root\\{0}\\{1}</param>
        /// <param name="FieldName">要传入的字段</param>
        /// <param name="GetFieldName">要获取属性的的字段</param>
        /// <param name="error">错误信息</param>
        /// <returns>属性值</returns>
        public string GetattributeValue(string XmlFile, string FieldFormat, string[] FieldName, string GetFieldName, ref string error)
        {
            string Value = "";
            try
            {
                XmlDocument Doc = LoadXml(XmlFile, ref error);
                XmlElement Element = FindElement(Doc, FieldFormat, FieldName, ref error);
                // If the file or element is missing, Element is null and this call throws, so an
                // empty string is returned with error set. An element that exists but lacks the
                // attribute also gives an empty string, but leaves error untouched.
                Value = Element.GetAttribute(GetFieldName).ToString();
            }
            catch (System.Exception Ex)
            {
                error = Ex.Message + " " + Ex.StackTrace;
            }               
            return Value;
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="XmlFile">XML文件</param>
        /// <param name="FieldFormat">字段格式　如\\root\\{0}\\{1}</param>
        /// <param name="FieldName">要传入的字段</param>
        /// <param name="error">错误信息</param>
        /// <returns>成功或失败</returns>
        public bool DelElement(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            bool Flag = false;
            try
            {
                XmlDocument Doc = LoadXml(XmlFile, ref error);
                XmlElement Element = FindElement(Doc, FieldFormat, FieldName, ref error);
                // Only the first element matching the path is removed, along with its subtree, and
                // the file is rewritten.
                Element.ParentNode.RemoveChild(Element);
                Doc.Save(XmlFile);
                Flag = true;
            }
            catch (System.Exception Ex)
            {
                error = Ex.Message + " " + Ex.StackTrace;
            }   
            return Flag; 
        }
       /// <summary>
        /// 修改节点值
        /// </summary>
        /// <param name="XmlFile">XML文件</param>
        /// <param name="FieldFormat">字段格式　如\\root\\{0}\\{1}</param>
        /// <param name="FieldName">要传入的字段</param>
        /// <param name="ModifyFieldName">　要修改的属性字段</param>
        /// <param name="ModifyFieldNewValue">要修改的属性值</param>
         /// <param name="error">错误返回</param>
        /// <returns>成功或失败</returns>
        public bool ModifyElement(string XmlFile, string FieldFormat, string[] FieldName, string ModifyFieldName, string ModifyFieldNewValue,ref string error)
        {
            bool Flag = false;
            try
            {
                XmlDocument Doc = LoadXml(XmlFile, ref error);
                XmlElement Element = FindElement(Doc, FieldFormat, FieldName, ref error);
                // SetAttribute adds the attribute when it is absent, so this both creates and
                // updates; only the first matching element is changed.
                Element.SetAttribute(ModifyFieldName, ModifyFieldNewValue);
                Doc.Save(XmlFile);
                Flag = true;
            }
            catch (System.Exception Ex)
            {
                error = Ex.Message + " " + Ex.StackTrace;
            }   
            return Flag;
        }
        /// <summary>
        /// 遍历指定节点下子节点到ArrayList
        /// </summary>
        /// <param name="XmlFile">Xml文件</param>
        /// <param name="bootNode">遍历的启动节点 如:\\root\\node</param>
        /// <param name="findNode">要遍历的子节点名</param>
        /// <param name="error">错误编号</param>
        /// <returns>返回XmlNode的列表</returns>
        public ArrayList Ergodic(string XmlFile,string bootNode,string findNode, ref string error)
        {
            ArrayList ArrList = new ArrayList();
            try
            {
                XmlDocument Doc = LoadXml(XmlFile,ref error);
                // The path is evaluated from the document node, and only direct children of the
                // node found are examined, not deeper descendants.
                XmlNode startNode = Doc.SelectSingleNode(bootNode);
                XmlNodeList xnList = startNode.ChildNodes;
                System.Collections.IEnumerator ienum = xnList.GetEnumerator();
                while (ienum.MoveNext())
                {
                    XmlNode xn = (XmlNode)ienum.Current;
                    // Every child is cast to XmlElement, so a text or other non-element child
                    // throws; the catch then returns the elements collected so far, with error
                    // set. Names are compared exactly, including any prefix.
                    XmlElement xe = (XmlElement)xn;
                    if (xe.Name == findNode)
                    {
                        ArrList.Add(xe);
                    }
                 }
            }
            catch (Exception ex)
            {
                error = ex.Message + " " + ex.StackTrace;
            }
            return ArrList;
        }
   }
}//namespace
