/*
 * XML file helpers. Each one loads a whole file with comments stripped, locates an element,
 * changes it and saves the file back. Elements are found in one of two ways: by an XPath that
 * FindElement builds with string.Format from FieldFormat and FieldName, or by a recursive
 * depth-first search on attribute values or inner text. Errors come back through the ref error
 * string rather than as exceptions: LoadXml and FindElement return null, and the editing methods
 * return false. When a later step throws, the editing methods replace error with that exception's
 * text; CreateNodeValue keeps the earlier text after it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using ParaStruct;
using System.Collections;



namespace TaskGuideEvent
{
    public class XmlOpClass
    {
       
        /// <summary>
        /// The whole file is parsed into memory. On any failure, such as a missing file or
        /// malformed XML, error holds the message and stack trace and null is returned, so the
        /// caller's next step throws into its own catch.
        /// </summary>
        public XmlDocument LoadXml(string xmlFile, ref string error)
        {
            //创建对象 
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                //加载Xml文件(通过Load方法)去掉备注
                XmlReaderSettings read = new XmlReaderSettings();
                read.IgnoreComments = true;
                XmlReader xr = XmlReader.Create(xmlFile.Trim(), read);
                xmlDoc.Load(xr);
                xr.Close();
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
                return null;
            }
            return xmlDoc;
        }

        /// <summary>
        /// 在Xml节点下添加节点
        /// </summary>
        /// <param name="XmlFile">文件名</param>
        /// <param name="FieldFormat">查询字段格式特例 KEY1/{0}/{1}</param>
        /// <param name="FieldName">字段格式中的参数列表</param>
        /// <param name="Key">节点Key</param>
        /// <param name="KeyValue">节点Value</param>
        /// <param name="AttributeKey">节点属性Key</param>
        /// <param name="AttributeValue">节点属性值</param>
        public bool CreateNodeValue(string XmlFile, string FieldFormat, string[] FieldName, string Key, string KeyValue, string[] AttributeKey, string[] AttributeValue, ref string error)
        {
            // result becomes true only after Save rewrites the whole file; a null parent from
            // FindElement makes AppendChild throw, so nothing is saved.
            bool result = false;
            try
            {
                //加载Xml文件(通过LoadXml方法)
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement xmlEl = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                //创建节点
                XmlElement nodes = xmlDoc.CreateElement(Key);
                //给节点赋值
                nodes.InnerText = KeyValue;

                // AttributeKey and AttributeValue are paired by index and both trimmed; a repeated
                // key replaces the earlier attribute, and a value array shorter than the keys
                // throws before anything is saved.
                for (int i = 0; i < AttributeKey.Length; i++)
                {
                    //创建节点的属性名
                    XmlAttribute att = xmlDoc.CreateAttribute(AttributeKey[i].Trim());
                    //属性赋给值
                    att.InnerText = AttributeValue[i].Trim();
                    //节点通过SetAttributeNode方法获得该属性
                    nodes.SetAttributeNode(att);

                }

                //添加节点到主节点下。      
                xmlEl.AppendChild(nodes);

                //保存文档。
                xmlDoc.Save(XmlFile);
                result = true;
            }
            catch (Exception e)
            {
                // The exception text is placed before what LoadXml or FindElement left in error,
                // so the earliest cause appears last.
                error = e.Message + " " + e.StackTrace + " " + error;
            }
            return result;
        }

        /// <summary>
        /// 查找节点
        /// </summary>
        /// <param name="xmlDoc">Xml文档内容</param>
        /// <param name="FieldFormat">查询字段格式特例 KEY1/{0}/{1}</param>
        /// <param name="FieldName">字段选值 selectsingleNode(key)</param>
        public XmlElement FindElement(XmlDocument xmlDoc, string FieldFormat, string[] FieldName, ref string error)
        {
            try
            {
                XmlDocument xmlDocument = xmlDoc;
                //选择节点 
                XmlElement xmlElement = xmlDocument.DocumentElement;

                // FieldName is a string[], so it fills the params object[] of string.Format:
                // "item[@id='{0}']" with {"7"} becomes "item[@id='7']". An empty array leaves a
                // format without placeholders unchanged, braces meant literally must be doubled,
                // and more placeholders than names throw.
                String Field = string.Format(FieldFormat, FieldName);

                // The XPath is evaluated from the root element, so a relative path starts below
                // the root while a leading "/" starts at the document; no match returns null
                // without setting error.
                XmlElement xn = (XmlElement)xmlElement.SelectSingleNode(Field);

                return xn;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
                return null;
            }
        }

        /// <summary>
        /// 根据节点属性Name和Value查找节点
        /// </summary>
        /// <param name="xn">XmlNode节点</param>
        /// <param name="FieldName">节点属性Name</param>
        /// <param name="FieldValue">节点属性Value</param>
        /// <param name="getXmlElement">要查找的节点</param>
        public void FieldNameFindElement(XmlNode xn, string[] FieldName, string[] FieldValue, ref XmlElement getXmlElement, ref string error)
        {
            try
            {
                XmlNodeList xnl = xn.ChildNodes;
                // xn must be an element, or the cast throws and error is set; FieldValue must have
                // at least as many entries as FieldName.
                XmlElement element = (XmlElement)xn;
                // result1 is set when some attribute differs. GetAttribute returns "" for a
                // missing attribute, so an empty expected value matches it, and with an empty
                // FieldName every element matches, starting with xn itself.
                bool result1 = false;
                for (int j = 0; j < FieldName.Length; j++)
                {
                    string str = element.GetAttribute(FieldName[j].Trim());
                    if (str.Trim() != FieldValue[j].Trim())
                    {
                        result1 = true;
                    }
                }
                if (!result1) getXmlElement = element;

                // error must not be null; a non-empty error, including one passed in, stops the
                // descent here.
                if (error.Trim() != "")
                {
                    return;
                }
                //得到一个节点，就终止循环
                if (getXmlElement != null)
                {
                    return;
                }

                // Depth-first search in document order; the first match wins, and later branches
                // are skipped once getXmlElement is set. Text, comment and other non-element
                // children are skipped, as they have no attributes.
                for (int i = 0; i < xnl.Count && getXmlElement == null; i++)
                {
                    if (xnl[i] is XmlElement)
                        FieldNameFindElement(xnl[i], FieldName, FieldValue, ref getXmlElement, ref error);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// 根据节点InnerText查找节点
        /// </summary>
        /// <param name="xn">XmlNode节点</param>
        /// <param name="key">节点名</param>
        /// <param name="InnerTextValue">InnerText值</param>
        /// <param name="getXmlElement">要查找的节点</param>
        public void FindElementInnerText(XmlNode xn, string key, string InnerTextValue, ref XmlElement getXmlElement, ref string error)
        {
            try
            {
                XmlNodeList xnl = xn.ChildNodes;
                XmlElement element = (XmlElement)xn;
                // InnerText joins the text of all descendants, so an element with child elements
                // matches only on their combined text; the start node itself is tested before its
                // children.
                if (element.Name == key && element.InnerText == InnerTextValue)
                {
                    getXmlElement = element;
                }
                if (error.Trim() != "")
                {
                    return;
                }
                //得到一个节点，就终止循环
                if (getXmlElement != null)
                {
                    return;
                }
                // Same depth-first order and early stop as FieldNameFindElement.
                for (int i = 0; i < xnl.Count && getXmlElement == null; i++)
                {
                    if (xnl[i] is XmlElement)
                        FindElementInnerText(xnl[i], key, InnerTextValue, ref getXmlElement, ref error);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }

        }

        /// <summary>
        /// 获取节点属性关于属性名为FieldName的值
        /// </summary>
        /// <param name="XmlFile">文件名</param>
        /// <param name="FieldFormat">查询字段格式特例 KEY1/{0}/{1}</param>
        /// <param name="FieldName">字段格式中的参数列表</param>
        /// <param name="GetFieldName">查询字段的名称</param>
        public String GetattributeValue(string XmlFile, string FieldFormat, string[] FieldName, string GetFieldName, ref string error)
        {
            string result = "";
            try
            {
                //加载Xml文件(通过LoadXml方法)
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement xmlEl = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                // GetAttribute returns "" for a missing attribute, so "" can mean absent or empty;
                // a missing element leaves xmlEl null, the call throws, and result stays "".
                result = xmlEl.GetAttribute(GetFieldName).ToString();
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

 

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="XmlFile">文件名</param>
        /// <param name="FieldFormat">查询字段格式特例 KEY1/{0}/{1}</param>
        /// <param name="FieldName">字段格式中的参数列表</param>
        /// <returns></returns>
        public bool DelElement(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            bool result = false;
            try
            {
                
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);//加载XML文档
                XmlElement xmlEl = FindElement(xmlDoc, FieldFormat, FieldName, ref error);//查找节点
                
                // Only the first element matching the XPath is removed, together with all its
                // descendants.
                xmlEl.ParentNode.RemoveChild(xmlEl); //删除节点
                
                xmlDoc.Save(XmlFile);//保存文档
                result = true;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }


        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="XmlFile">文件名</param>
        /// <param name="FieldFormat">查询字段格式特例 KEY1/{0}/{1}</param>
        /// <param name="FieldName">父节点字段格式中的参数列表</param>
        /// <param name="key">删除的节点名</param>
        /// <param name="InnerTextValue">删除的节点InnerText</param>
        public bool DelElementInnerText(string XmlFile, string FieldFormat, string[] FieldName, string key, string InnerTextValue, ref string error)
        {
            bool result = false;
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);//加载XML文档
                XmlElement xmlEl = FindElement(xmlDoc, FieldFormat, FieldName, ref error);//查找节点

                XmlElement getXmlElement = null;
                // The search starts at the XPath match itself, so that element can be removed when
                // its own name and text fit. When the parent exists but nothing matches, the file
                // is left untouched and false is returned with error unchanged.
                FindElementInnerText(xmlEl, key, InnerTextValue, ref getXmlElement, ref error);
                if (getXmlElement != null)
                {
                    getXmlElement.ParentNode.RemoveChild(getXmlElement); //删除节点

                    xmlDoc.Save(XmlFile);//保存文档
                    result = true;
                }

            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        /// <summary>
        /// 修改节点属性值
        /// </summary>
        /// <param name="XmlFile">文件名</param>
        /// <param name="FieldFormat">查询字段格式特例 KEY1/{0}/{1}</param>
        /// <param name="FieldName">字段格式中的参数列表</param>
        /// <param name="ModifyFieldName">要修改节点属性名称</param>
        /// <param name="ModifyFieldNewValue">要修改节点属性新的值</param>
        /// <returns></returns>
        public bool ModifyElement(string XmlFile, string FieldFormat, string[] FieldName, string ModifyFieldName,  string ModifyFieldNewValue, ref string error)
        {
            bool result = false;
            try
            {

                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);//加载XML文档
                XmlElement xmlEl = FindElement(xmlDoc, FieldFormat, FieldName, ref error);//查找节点

                // SetAttribute adds the attribute when absent and replaces its value otherwise;
                // the value is stored as given, without trimming.
                xmlEl.SetAttribute(ModifyFieldName, ModifyFieldNewValue);//修改节点属性其value为新值。
                
                xmlDoc.Save(XmlFile);//保存文档
                result = true;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        /// <summary>
        /// 查询特定节点下名称为findNode的所有节点
        /// </summary>
        /// <param name="XmlFile">文件名</param>
        /// <param name="bootNode">要查询的特定节点路径</param>
        /// <param name="findNode">要查询的所有节点名</param>
        /// <returns>获取子节点列表(System.Xml.XmlNode类型)</returns>
        public ArrayList Ergodic(string XmlFile, string bootNode, string findNode, ref string error)
        {
            ArrayList getXmlNodeList = new ArrayList();
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);//加载XML文档

                // bootNode is an XPath evaluated from the document node; only its direct children
                // are examined, not deeper descendants.
                XmlNode xn = xmlDoc.SelectSingleNode(bootNode); // 查找特定节点
                XmlNodeList xnl = xn.ChildNodes;//所有子节点



                //根据节点名称查找
                foreach (XmlNode node in xnl)
                {
                    // A non-element child such as text makes this cast throw; the catch then
                    // returns the elements already collected, with error set.
                    XmlElement xe = (XmlElement)node;//将子节点转换为元素  

                    // Matching is by exact, case-sensitive element name.
                    if (xe.Name == findNode)
                    {
                        getXmlNodeList.Add(xe);
                    }

                }

            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return getXmlNodeList;
        }

    }

}
