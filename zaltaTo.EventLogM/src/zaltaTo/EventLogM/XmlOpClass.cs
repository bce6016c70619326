/*
 * Reads and edits XML files by path. Each public operation loads the file through LoadXml, locates
 * its target element with an XPath that FindElement builds from a format string and an argument
 * array, then reads the element or changes it and saves the whole document back to the same path.
 * Exceptions are caught inside each method: the message goes into the ref error string and the
 * method returns false, an empty string, an empty list or null. Two recursive searches, one by an
 * attribute set and one by name plus inner text, walk the tree depth first, stop at the first
 * match and treat a non-empty error as a signal to abort.
 */
using System;
using System.Xml;
using System.IO;

namespace zaltaTo.EventLogM
{
    public class XmlOpClass
    {
        #region 读取Xml文件
        /// <summary>
        /// Comments are skipped while reading, so later code that casts every child node to
        /// XmlElement never meets a comment node. The path is trimmed first; on any failure, such
        /// as a missing file, error gets the message and stack trace and the result is null.
        /// </summary>
        public XmlDocument LoadXml(String xmlFile, ref string error)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                XmlReaderSettings xrSettings = new XmlReaderSettings();
                xrSettings.IgnoreComments = true;
                XmlReader xr = XmlReader.Create(xmlFile.Trim(), xrSettings);
                doc.Load(xr);
                xr.Close();
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
                return null;
            }
            return doc;
        }
        #endregion

        #region 增加节点
        /// <summary>
        /// Appends a new child named Key with text KeyValue under the element FindElement selects,
        /// then saves. AttributeValue must have at least as many entries as AttributeKey, and names
        /// and values are trimmed. If loading or the lookup fails, the null it returns throws here,
        /// and the earlier message is kept after the new one in error.
        /// </summary>
        public bool CreateNodeValue(string XmlFile,string FieldFormat, string[] FieldName, string Key, string KeyValue, string[] AttributeKey, string[] AttributeValue, ref string error)
        {
            bool bresult = false;
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName, ref error);
                XmlElement XE = doc.CreateElement(Key);
                XE.InnerText = KeyValue;
                for (int i = 0; i < AttributeKey.Length; i++)
                {
                    XmlAttribute xa = doc.CreateAttribute(AttributeKey[i].Trim());
                    xa.InnerText = AttributeValue[i].Trim();
                    XE.SetAttributeNode(xa);
                }
                element.AppendChild(XE);
                doc.Save(XmlFile);
                bresult = true;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace + " " + error;
            }
            return bresult;
        }
        #endregion

        #region 查找节点
        public XmlElement FindElement(XmlDocument xmlDoc, string FieldFormat, string[] FieldName, ref string error)
        {
            try
            {
                XmlDocument doc = xmlDoc;
                XmlElement RootXe = doc.DocumentElement;
                string str = string.Format(FieldFormat, FieldName);
                XmlElement element = (XmlElement)RootXe.SelectSingleNode(str);
                return element;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
                return null;
            }
 
        }

        /// <summary>
        /// 查找带多个属性的节点
        /// </summary>
        /// <param name="xn">XmlNode</param>
        /// <param name="FieldName">属性集合</param>
        /// <param name="FieldValue">值集合</param>
        /// <param name="getXmlElement">返回XmlElement</param>
        public void FieldNameFindElement(XmlNode xn,string[] FieldName, string[] FieldValue, ref XmlElement getXmlElement, ref string error)
        {
            try
            {
                XmlNodeList xnl = xn.ChildNodes;
                XmlElement xe = (XmlElement)xn;
                bool bresult = false;
                // The node matches only when every named attribute, trimmed, equals the value at
                // the same index, trimmed; a missing attribute reads as "", so it matches a blank
                // value. FieldValue must be at least as long as FieldName, or the index error ends
                // the search with only the message in error.
                for (int i = 0; i < FieldName.Length; i++)
                {
                    string val = xe.GetAttribute(FieldName[i].Trim());
                    if (val.Trim() != FieldValue[i].Trim())
                    {
                        bresult = true;
                    }
                }
                if (!bresult)
                    getXmlElement = xe;
                // Text already in error ends the search at this level and every level above it, so
                // error must start as "". A getXmlElement that is already non-null also stops the
                // descent, so it must start as null.
                if (error.Trim() != "")
                    return;
                if (getXmlElement != null)
                    return;
                // Children are searched in document order, depth first, and the loop condition
                // stops at the first match, so later siblings are not visited; the cast above
                // requires xn itself to be an element.
                for (int j = 0; j < xnl.Count && getXmlElement == null; j++)
                {
                    // 文本等非元素节点没有属性,跳过
                    if (xnl[j] is XmlElement)
                        FieldNameFindElement(xnl[j], FieldName, FieldValue, ref getXmlElement, ref error);
                }
            }
            catch (System.Exception exp)
            {
                error = exp.Message;
            }
        }

        public void FindElementInnerText(XmlNode xn, string key, string InnerTextValue, ref XmlElement getXmlElement, ref string error)
        {
            try
            {
                XmlNodeList xnl = xn.ChildNodes;
                XmlElement xe = (XmlElement)xn;
                // Name and InnerText are compared exactly, without trimming; InnerText joins the
                // text of all descendants, so an element with child elements matches on their
                // combined text. xn itself is tested first, and the same abort and depth-first
                // rules as in FieldNameFindElement apply.
                if (xe.Name == key && xe.InnerText==InnerTextValue)
                {
                    getXmlElement = xe;
                }
                if (error.Trim() != "")
                    return;
                if (getXmlElement != null)
                    return;
                for (int i=0;i<xnl.Count && getXmlElement == null;i++)
                {
                    if (xnl[i] is XmlElement)
                        FindElementInnerText(xnl[i],key,InnerTextValue,ref getXmlElement,ref error);
                }
            }
            catch (System.Exception exp)
            {
                error = exp.Message;
            }
        }
        #endregion

        #region 获取节点下面的属性
        /// <summary>
        /// GetAttribute gives "" for a missing attribute, which cannot be told apart from a failure
        /// except by looking at error.
        /// </summary>
        public string GetattributeValue(string XmlFile, string FieldFormat, string[] FieldName, string GetFieldName, ref string error)
        {
            string fieldvalue = "";
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName,ref error);
                fieldvalue = element.GetAttribute(GetFieldName).ToString();
                return fieldvalue;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
                return fieldvalue;
            }
        }
        #endregion

        #region 获取节点的Key对应的InnerText值
        /// <summary>
        /// Returns the untrimmed text of the first direct child named Key, or "" when there is
        /// none. Every child is cast to XmlElement, so a text node among the children throws into
        /// the catch and the result is "".
        /// </summary>
        public string GetInnerText(string XmlFile, string FieldFormat, string[] FieldName, string Key, ref string error)
        {
            string fieldvalue = "";
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName, ref error);
                XmlNodeList xnl = element.ChildNodes;
                for (int i = 0; i < xnl.Count; i++)
                {
                    XmlElement xe = (XmlElement)xnl[i];
                    if (xe.Name == Key)
                    {
                        fieldvalue = xe.InnerText;
                        break;
                    }
                }
                return fieldvalue;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
                return fieldvalue;
            }
        }

        /// <summary>
        /// InnerText joins the text of all descendants before trimming; e.g. &lt;a&gt;
        /// x&lt;b&gt;y&lt;/b&gt; &lt;/a&gt; gives "xy".
        /// </summary>
        public string GetInnerText(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            string fieldvalue = "";
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc,FieldFormat,FieldName,ref error);
                fieldvalue = element.InnerText.Trim();
                return fieldvalue;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
                return fieldvalue;
            }
        }
        #endregion
         /// <summary>
        /// 获取所有Key对应的Innertext
        /// </summary>
        public System.Collections.ArrayList GetAllKeyInnerText(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            // The list holds the direct child XmlNode objects themselves, non-element nodes
            // included, not strings, so the caller reads their text. After a failure the returned
            // list is whatever was added before it, usually empty.
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            try
            {
                XmlDocument doc = LoadXml(XmlFile, ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName, ref error);
                XmlNodeList xnl = element.ChildNodes;
                for (int i = 0; i < xnl.Count; i++)
                {
                    al.Add(xnl[i]);
                }
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
                return al;
            }
            return al;
        }

        #region 刪除节点
        /// <summary>
        /// Removes the selected element together with all its descendants, then saves. With no
        /// match, element is null and the catch returns false without saving.
        /// </summary>
        public bool DelElement(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            bool bresult = false;
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName,ref error);
                element.ParentNode.RemoveChild(element);
                doc.Save(XmlFile);
                bresult = true;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
            }
            return bresult;
        }
        /// <summary>
        /// 刪除带InnerText节点
        /// </summary>
        /// <param name="XmlFile">xml文件路径</param>
        /// <param name="FieldFormat">节点查询字符串</param>
        /// <param name="FieldName">节点查询属性</param>
        /// <param name="InnerText">要删除的InnerText值</param>
        /// <param name="error">有误时写入</param>
        public bool DelXE(string XmlFile, string FieldFormat, string[] FieldName, string InnerText, ref string error)
        {
            bool bresult = false;
            try
            {
                XmlDocument doc = LoadXml(XmlFile, ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName, ref error);
                XmlNodeList xnl = element.ChildNodes;
                // Only direct children are checked, and only the first whose trimmed InnerText
                // equals the trimmed argument is removed. The break matters because ChildNodes is
                // live and shrinks on removal. Each child is cast to XmlElement, so a text child
                // throws.
                for (int i = 0; i < xnl.Count; i++)
                {
                    XmlElement xe = (XmlElement)xnl[i];
                    if (xe.InnerText.Trim() == InnerText.Trim())
                    {
                        xe.ParentNode.RemoveChild(xe);
                        break;
                    }
                }
                // The file is saved and true returned even when no child matched.
                doc.Save(XmlFile);
                bresult = true;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
            }
            return bresult;
        }

        /// <summary>
        /// 刪除带InnerText节点
        /// </summary>
        /// <param name="XmlFile">xml文件路径</param>
        /// <param name="FieldFormat">节点查询字符串</param>
        /// <param name="FieldName">节点查询属性</param>
        /// <param name="key">Key</param>
        /// <param name="InnerTextValue">要删除的InnerText值</param>
        /// <param name="error">有误时写入</param>
        public bool DelElementInnerText(string XmlFile, string FieldFormat, string[] FieldName, string key, string InnerTextValue, ref string error)
        {
            bool bresult = false;
            try
            {
                XmlDocument doc = LoadXml(XmlFile, ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName, ref error);
                XmlElement xeremove = null;
                // The search starts at element itself and descends. RemoveChild below accepts only
                // a direct child of element, so a match lying deeper, or element itself, throws
                // into the catch and nothing is saved.
                FindElementInnerText(element, key, InnerTextValue, ref xeremove, ref error);
                if (xeremove != null)
                {
                    element.RemoveChild(xeremove);
                    doc.Save(XmlFile);
                    bresult = true;
                }
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
            }
            return bresult;
        }
        #endregion

        #region 修改节点
        /// <summary>
        /// SetAttribute adds the attribute or overwrites its value, and the file is saved straight
        /// away.
        /// </summary>
        public bool ModifyElement(string XmlFile, string FieldFormat, string[] FieldName, string ModifyFieldName, string ModifyFieldNewValue, ref string error)
        {
            bool bresult = false;
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc, FieldFormat, FieldName,ref error);
                element.SetAttribute(ModifyFieldName, ModifyFieldNewValue);
                doc.Save(XmlFile);
                bresult = true;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
            }
            return bresult;
        }

        public bool ModifyXE(string XmlFile, string FieldFormat, string[] FieldName,string KeyValue, string[] AttributeKey,string[] AttributeValue, ref string error)
        {
            bool bresult = false;
            try
            {
                XmlDocument doc = LoadXml(XmlFile,ref error);
                XmlElement element = FindElement(doc,FieldFormat,FieldName,ref error);
                // A blank KeyValue leaves the content alone; otherwise the untrimmed KeyValue
                // replaces all child nodes, child elements included.
                if (KeyValue.Trim() != "")
                    element.InnerText = KeyValue;
                // Attributes are written only when both arrays are non-empty and of equal length;
                // otherwise they are skipped without notice, yet the file is still saved and true
                // returned.
                if (AttributeKey.Length == AttributeValue.Length && AttributeValue.Length != 0)
                {
                    for (int i = 0; i < AttributeKey.Length; i++)
                    {
                        element.SetAttribute(AttributeKey[i].Trim(), AttributeValue[i].Trim());
                    }
                }
                doc.Save(XmlFile);
                bresult = true;
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
            }
            return bresult;
        }
        #endregion

        #region 遍历节点
        /// <summary>
        /// bootNode is an XPath evaluated from the document, e.g. "/Root/Items", and the list
        /// collects its direct children named findNode in document order. Each child is cast to
        /// XmlElement, so a text child ends the walk with only the elements found so far. A missing
        /// bootNode yields an empty list with error set.
        /// </summary>
        public System.Collections.ArrayList Ergodic(string XmlFile,string bootNode, string findNode, ref string error)
        {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            try
            {
                XmlDocument doc = LoadXml(XmlFile, ref error);
                XmlNode xn = doc.SelectSingleNode(bootNode);
                XmlNodeList xnl = xn.ChildNodes;
                foreach (XmlNode xn1 in xnl)
                {
                    XmlElement xe = (XmlElement)xn1;
                    if (xe.Name == findNode)
                    {
                        al.Add(xe);
                    }
                }
            }
            catch (System.Exception exp)
            {
                error = exp.Message + " " + exp.StackTrace;
            }
            return al;
        }
        #endregion
    }
}
