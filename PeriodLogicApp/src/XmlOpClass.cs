/*
 * Reads and edits XML files on disk with System.Xml. Most file-level methods call LoadXml, resolve
 * a target element through FindElement from a path format and its values, then read, change or
 * remove nodes; edits save the whole document back to the same path. Failures are reported through
 * the ref error string: methods catch exceptions and return null, "", false or the list built so
 * far. The class keeps no fields, so each call reloads the file and calls share no state. The
 * recursive helpers walk element trees depth-first from a given node.
 */
using System;
using System.Xml;
using System.Collections;

namespace PeriodLogicApp
{
    [Serializable]
    public class XmlOpClass : MarshalByRefObject
    {
        /// <summary>
        /// 将Xml文件装载进对像中
        /// </summary>
        /// <param name="xmlFile">Xml物理全路径文件</param>
        /// <returns></returns>
        public XmlDocument LoadXml(string xmlFile, ref string error)
        {
            XmlDocument xmldoc = new XmlDocument();
            try
            {
                // Ignoring comments keeps comment nodes out of ChildNodes; GetInnerText, DelXE and
                // Ergodic cast every child straight to XmlElement.
                XmlReaderSettings setting = new XmlReaderSettings();
                setting.IgnoreComments = true; //忽略文档里面的注释                
                XmlReader xmlReader = XmlReader.Create(xmlFile.Trim(), setting);
                xmldoc.Load(xmlReader);
                xmlReader.Close();
            }
            catch (Exception ep)
            {
                // On failure the previous error is overwritten and null returned. Callers that
                // dereference the result then throw, and their own catch replaces this message,
                // except CreateNodeValue, which appends it.
                error = ep.Message + " " + ep.StackTrace;
                return null;
            }
            return xmldoc;
        }

        /// <summary>
        /// 往Xml文件增加一个元素
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为空则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <param name="Key">元素名如add</param>
        /// <param name="KeyValue">元素InnerText的值或无则赋空值</param>
        /// <param name="AttributeKey">元素属性key数组，</param>
        /// <param name="AttributeValue">元素属性value数组，如new string[2]{"01","02"}</param>
        /// <returns></returns>
        public bool CreateNodeValue(
     string XmlFile,
     string FieldFormat,
     string[] FieldName,
     string Key,
     string KeyValue,
     string[] AttributeKey,
     string[] AttributeValue,
     ref string error)
        {
            bool blret = false;
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                // An empty FieldFormat makes FindElement return the root, so the new element
                // becomes the last child of the root.
                XmlElement xmlEle = FindElement(xmldoc, FieldFormat, FieldName, ref error);
                XmlElement eleEle = xmldoc.CreateElement(Key);
                eleEle.InnerText = KeyValue;

                // AttributeValue is read at the same index as AttributeKey and must be at least as
                // long; a shorter array throws, is caught below, and the file is left unsaved.
                // Names and values are trimmed, and a repeated name replaces the earlier
                // attribute, so the last value wins.
                for (int i = 0; i < AttributeKey.Length; i++)
                {
                    XmlAttribute attribute = xmldoc.CreateAttribute(AttributeKey[i].Trim());
                    attribute.InnerText = AttributeValue[i].Trim();
                    eleEle.SetAttributeNode(attribute);
                }
                xmlEle.AppendChild(eleEle);
                // Save writes the whole loaded document over XmlFile, so anything changed in the
                // file between the load above and this save is overwritten.
                xmldoc.Save(XmlFile);

                blret = true;
            }
            catch (Exception ep)
            {
                // Any message already left in error by LoadXml or FindElement is kept after the
                // new one, so the cause of the null that threw here is not lost.
                error = ep.Message + " " + ep.StackTrace + " " + error;
            }
            return blret;
        }
        /// <summary>
        /// 找出XML中的某元素
        /// </summary>
        /// <param name="xmlDoc">XmlDocument对像</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <returns></returns>
        public System.Xml.XmlElement FindElement(XmlDocument xmlDoc, string FieldFormat, string[] FieldName, ref string error)
        {
            XmlElement rootElem = null;
            XmlElement xmlEle = null;
            try
            {
                XmlDocument xmldoc = xmlDoc;
                rootElem = xmldoc.DocumentElement;
                // string.Format takes the string[] as its argument array: "/Root/Databases/DB{0}"
                // with {"01"} gives "/Root/Databases/DB01". A placeholder with no matching value
                // throws FormatException and null is returned; a format without placeholders
                // ignores FieldName.
                string KeyPath = string.Format(FieldFormat, FieldName);
                // The path is evaluated against the root element, so a relative path starts below
                // the root; an empty path gives the root itself. No match returns null with error
                // left unchanged. A match that is not an element throws on the cast.
                xmlEle = KeyPath == "" ? rootElem : (XmlElement)rootElem.SelectSingleNode(KeyPath);
            }
            catch (Exception ep)
            {
                // A failed lookup and a path with no match both return null; only the failure
                // changes error.
                error = ep.Message + " " + ep.StackTrace;
            }
            return xmlEle;
        }
        /// <summary>
        /// 找出XML中的某元素并返回XML字符串,通过储存在对像中的XML文件形式
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <returns>成功时返回XML字符串,失败就返回""</returns>
        public string FindElementFromFile(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
    ref string error)
        {
            // Resolves the path inline the same way as FindElement. Success always yields
            // non-empty OuterXml, so "" marks failure, including a path that matched nothing,
            // where OuterXml on null throws.
            try
            {
                XmlDocument xmldoc1 = LoadXml(XmlFile, ref error);
                XmlElement rootElem = xmldoc1.DocumentElement;
                string KeyPath = string.Format(FieldFormat, FieldName);
                XmlElement xmlEle = KeyPath == "" ? rootElem : (XmlElement)rootElem.SelectSingleNode(KeyPath);
                return xmlEle.OuterXml;
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
                return "";
            }
        }

        /// <summary>
        /// Depth-first, each node is first tested itself. If it does not match, its element
        /// children are tested in order; the first direct child that matches is changed and the
        /// loop stops, and each child before it has its subtree searched. Because recursion reports
        /// no success, several elements can change: with start-node children A, holding a matching
        /// grandchild G, and a matching B, both G and B get the new value.
        /// </summary>
        public void _EditAttrFromAllXmlElement(
            XmlNode xn,
            string FindFiledName, string FindFiledValue,
            string ModifyFieldName,
            string ModifyFieldNewValue,
            ref string error)
        {
            // error must be "" on entry; any other value, null included, makes the call do
            // nothing, and a failure deep in the tree stops the rest of the walk.
            if (error != "") return;
            try
            {               
                // xn must be an element or null; a document node fails the cast, and null fails at
                // GetAttribute, both setting error.
                XmlElement xe = (XmlElement)xn;
                // GetAttribute returns "" for a missing attribute, so an empty FindFiledValue
                // matches any element without that attribute, starting with the node passed in.
                // SetAttribute adds the attribute when absent.
                if (xe.GetAttribute(FindFiledName).Trim() == FindFiledValue)
                {
                    xe.SetAttribute(ModifyFieldName, ModifyFieldNewValue);
                    return;
                }
                XmlNodeList xnl = xn.ChildNodes;
                for (int i = 0; i < xnl.Count; i++)
                {
                    // A child that is not an element, such as a text node, is skipped.
                    if (!(xnl[i] is XmlElement)) continue;
                    xe = (XmlElement)xnl[i];
                    if (xe.GetAttribute(FindFiledName).Trim() == FindFiledValue )
                    {                      
                        xe.SetAttribute(ModifyFieldName, ModifyFieldNewValue);                        
                        break;
                    }
                    _EditAttrFromAllXmlElement(xnl[i], FindFiledName, FindFiledValue, ModifyFieldName, ModifyFieldNewValue, ref error);
                }
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }            
        }
        /// <summary>
        /// 修改xml文件中,查找指定querycode名字，找到之后将指定属性值填入
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="bootNode">启动节点</param>
        /// <param name="FindFiledName">哪个查找字段名称</param>
        /// <param name="FindFiledValue">哪个查找匹配值</param>
        /// <param name="ModifyFieldName">本次修改哪个字段名称</param>
        /// <param name="ModifyFieldNewValue">本次修改哪个字段值</param>
        /// <param name="error">错误信息</param>
        public void EditAttrFromAllXmlElement(
            string XmlFile,
            string bootNode,
            string FindFiledName, string FindFiledValue,
            string ModifyFieldName,
            string ModifyFieldNewValue,
            ref string error)
        {
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);               
                // bootNode is an XPath from the document, and only its first match is used. The
                // helper catches its own exceptions, so the save below runs even when it set
                // error, writing the loaded document back unchanged.
                XmlNode xn = xmldoc.SelectSingleNode(bootNode);
                _EditAttrFromAllXmlElement(xn, FindFiledName, FindFiledValue, ModifyFieldName, ModifyFieldNewValue,ref error);
                xmldoc.Save(XmlFile);
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
        }
        /// <summary>
        /// 遍历xml文件里面的全部子节点到数组中，赋值之后返回数组
        /// </summary>
        /// <param name="xn">xml节点对象，其起始对象，以此为基础往下进行搜索</param>
        /// <param name="XmlElementList">搜索到xml子节点字符串之后添加到数组中</param>
        /// <param name="error">错误信息</param>
        public void SearchAllXmlElement(XmlNode xn, ArrayList XmlElementList, ref string error)
        {
            // Pre-order: each element's OuterXml is added before its descendants. From
            // <R><A><B/></A><C/></R> at R, the list gets "<A><B /></A>", "<B />", "<C />"; R
            // itself is not added. Like the editing helper, it does nothing unless error is "" on
            // entry.
            if (error != "") return;
            try
            {
                XmlNodeList xnl = xn.ChildNodes;
                for (int i = 0; i < xnl.Count; i++)
                {
                    if (!(xnl[i] is XmlElement)) continue;
                    XmlElement xe = (XmlElement)xnl[i];                  
                    XmlElementList.Add(xe.OuterXml);                                        
                    SearchAllXmlElement(xnl[i], XmlElementList, ref error);
                }
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
        }
        /// <summary>
        /// 从启动节点开始，将其自身及全部子节点的xml字符串放入数组返回
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="bootNode">启动节点</param>
        /// <param name="error">错误信息</param>
        /// <returns>全部节点xml字符串数组</returns>
        public ArrayList GetAllXmlElement(string XmlFile, string bootNode, ref string error)
        {
            ArrayList arr = new ArrayList();
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                XmlNode xn = xmldoc.SelectSingleNode(bootNode);
                // The start node comes first, so the list holds one more entry than there are
                // descendant elements, and each entry's text already contains the text of its
                // descendants' entries. A missing bootNode throws here and the empty list is
                // returned.
                arr.Add(xn.OuterXml);
                SearchAllXmlElement(xn, arr, ref error);
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return arr;
        }
        /// <summary>
        /// 将指定字段名称、字段值的XmlElement写入到getXmlElement中返回
        /// </summary>
        /// <param name="xn">开始搜索的xml节点</param>
        /// <param name="FieldName">指定字段名称数组</param>
        /// <param name="FieldValue">指定字段值数组</param>
        /// <param name="getXmlElement">将指定字段名称、字段值的XmlElement返回</param>
        /// <param name="error">错误信息</param>
        public void FieldNameFindElement(XmlNode xn, string[] FieldName, string[] FieldValue, ref XmlElement getXmlElement, ref string error)
        {
            // Searches pre-order from xn, itself included, for the first element whose attributes
            // named in FieldName all equal the values at the same index, both sides trimmed.
            // getXmlElement is shared by reference across the recursion, so once it is set the
            // loop conditions stop every level.
            try
            {
                XmlNodeList xnl = xn.ChildNodes;               
                XmlElement xe = (XmlElement)xn;
                bool mismatch = false;
                // FieldValue must be at least as long as FieldName. An empty FieldName leaves
                // mismatch false, so xn itself matches; a missing attribute reads as "" and
                // matches an empty or blank value.
                for (int j = 0; j < FieldName.Length; j++)
                {
                    string val1 = xe.GetAttribute(FieldName[j].Trim());
                    if (val1.Trim() != FieldValue[j].Trim())
                    {
                        mismatch = true;
                    }
                }
                // getXmlElement is only ever assigned, never cleared: the caller must pass null,
                // or the search returns at the next check without visiting children.
                if (!mismatch) getXmlElement = xe;
                if (error.Trim() != "")
                {                    
                    return;
                }
                if (getXmlElement != null)
                {                  
                    return;
                }

                for (int i = 0; i < xnl.Count && getXmlElement == null; i++)
                {
                    if (xnl[i] is XmlElement)
                        FieldNameFindElement(xnl[i], FieldName, FieldValue, ref getXmlElement, ref error);
                }
            }
            catch (Exception ep)
            {
                // Only the message is kept, without the stack trace the other methods add.
                error = ep.Message;
            }
        }
        /// <summary>
        /// 获取指定的xml元素结点对象
        /// </summary>
        /// <param name="xn">开始搜索的结点</param>
        /// <param name="key">查找值，为xml元素的名称</param>
        /// <param name="InnerTextValue">被查找的值，为xml元素的值</param>
        /// <param name="getXmlElement">返回指定的xml元素结点对象</param>
        /// <param name="error">错误信息</param>
        public void FindElementInnerText(XmlNode xn, string key, string InnerTextValue, ref XmlElement getXmlElement, ref string error)
        {
            // Same pre-order search as FieldNameFindElement, matching the element name and the
            // full InnerText, which joins the text of all descendants untrimmed: <a><b>x</b>y</a>
            // has InnerText "xy". getXmlElement must likewise be passed in as null.
            try
            {
                XmlNodeList xnl = xn.ChildNodes;                
                 XmlElement xe = (XmlElement)xn;
                if (xe.Name == key && xe.InnerText == InnerTextValue)
                {
                    getXmlElement = xe;
                }
                if (error.Trim() != "")
                {                   
                    return;
                }
                if (getXmlElement != null)
                {                    
                    return;
                }

                for (int i = 0; i < xnl.Count && getXmlElement == null; i++)
                {
                    if (xnl[i] is XmlElement)
                        FindElementInnerText(xnl[i], key,InnerTextValue, ref getXmlElement, ref error);
                }
            }
            catch (Exception ep)
            {
                error = ep.Message;
            }
        }
        /// <summary>
        /// 读取Xml元素的属性值
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <param name="GetFieldName">所要读取属性名</param>
        /// <returns>查找到所要读取属性名返回值</returns>
        public string GetattributeValue(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
     string GetFieldName,
    ref string error)
        {
            string getValue = "";
            try
            {
                XmlDocument xmldoc1 = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc1, FieldFormat, FieldName,ref error);
                // GetAttribute returns "" when the attribute is missing, so "" means missing,
                // empty or failed; only error tells the last case apart.
                getValue = xmlEle.GetAttribute(GetFieldName).ToString();
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return getValue;
        }
        /// <summary>
        /// 通过元素名称获取xml的值
        /// </summary>
        /// <param name="XmlFile">xml文件名</param>
        /// <param name="FieldFormat">搜索定位</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <param name="Key">要查找的子元素名称</param>
        /// <returns>所要查询的xml值</returns>
        public string GetInnerText(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
     string Key,
    ref string error)
        {
            string getValue = "";
            try
            {
                XmlDocument xmldoc1 = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc1, FieldFormat, FieldName,ref error);
                // Only direct children are scanned and each is cast to XmlElement, so a text child
                // before the match throws and "" is returned with error set. The first child named
                // Key wins and its InnerText is returned untrimmed.
                XmlNodeList nodeList = xmlEle.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlElement xel = (XmlElement)nodeList[i];
                    if (xel.Name == Key)
                    {
                        getValue = xel.InnerText;
                        break;
                    }
                }
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return getValue;
        }
        /// <summary>
        /// 查找Xml某元素的innerText值
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <returns>数值</returns>
        public string GetInnerText(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
    ref string error)
        {
            string getValue = "";
            try
            {
                XmlDocument xmldoc1 = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc1, FieldFormat, FieldName,ref error);
                // No match returns "" with error left as FindElement set it, unchanged when the
                // path simply matched nothing.
                if (xmlEle == null) return getValue;
                getValue = xmlEle.InnerText.Trim();
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return getValue;
        }
        /// <summary>
        /// 读取Xml元素的节点值
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>        
        /// <returns>所查询Xml元素的子节点存放于数组返回</returns>
        public System.Collections.ArrayList GetAllKeyInnerText(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
    ref string error)
        {
            System.Collections.ArrayList arrValue = new System.Collections.ArrayList();
            try
            {
                XmlDocument xmldoc1 = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc1, FieldFormat, FieldName, ref error);
                XmlNodeList nodeList = xmlEle.ChildNodes;
                for (int i = 0; i < nodeList.Count; i++)
                {                    
                    // The list holds the child nodes themselves, text nodes included, not strings;
                    // they belong to a document that is never saved, so changing them does not
                    // reach the file.
                    arrValue.Add(nodeList[i]);
                }
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return arrValue;
        }
        /// <summary>
        /// 删除某Xml元素
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <returns>成功或失败</returns>
        public bool DelElement(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
    ref string error)
        {
            bool blret = false;
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc, FieldFormat, FieldName,ref error);
                // RemoveChild on the parent takes the element with all its descendants.
                xmlEle.ParentNode.RemoveChild(xmlEle);
                xmldoc.Save(XmlFile);
                blret = true;
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return blret;
        }
        /// <summary>
        /// 删除XmlElement实体
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <param name="InnerText">XmlElement实体的元素值</param>
        /// <returns>成功或失败</returns>
        public bool DelXE(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
     string InnerText,
    ref string error)
        {
            bool blret = false;
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc, FieldFormat, FieldName, ref error);
                XmlNodeList nodeList = xmlEle.ChildNodes;
                // Removes only the first direct child whose trimmed InnerText equals the trimmed
                // value; break ends the loop right after removal. Children up to the match must
                // all be elements, or the cast throws.
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlElement xel = (XmlElement)nodeList[i];
                    if (xel.InnerText.Trim() == InnerText.Trim())
                    {
                        xel.ParentNode.RemoveChild(xel);
                        break;
                    }
                }
                // The file is saved and true returned even when no child matched, so true does not
                // mean something was removed.
                xmldoc.Save(XmlFile);
                blret = true;
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return blret;
        }

        public bool DelElementInnerText(
        string XmlFile,
        string FieldFormat,
        string[] FieldName,
        string key,
        string InnerTextValue,
       ref string error)
        {
            bool blret = false;
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc, FieldFormat, FieldName, ref error);              
                XmlElement getXmlElement = null;
                // The search starts at xmlEle itself and goes to any depth, but RemoveChild below
                // needs the match to be a direct child of xmlEle; a match at xmlEle or deeper
                // throws, is caught, and the file is not saved.
                this.FindElementInnerText(xmlEle, key, InnerTextValue, ref getXmlElement, ref error);
                // No match returns false with error unchanged and the file untouched.
                if (getXmlElement != null)
                {
                    xmlEle.RemoveChild(getXmlElement);
                    xmldoc.Save(XmlFile);
                    blret = true;
                }
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return blret;
        }
        /// <summary>
        /// 修改Xml元素
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <param name="ModifyFieldName">本次修改字段名称</param>
        /// <param name="ModifyFieldNewValue">本次修改字段值</param>
        /// <returns>成功或失败</returns>
        public bool ModifyElement(
         string XmlFile,
         string FieldFormat,
         string[] FieldName,
         string ModifyFieldName,
         string ModifyFieldNewValue,
        ref string error)
        {
            bool blret = false;
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                XmlElement ele = this.FindElement(xmldoc, FieldFormat, FieldName,ref error);
                // SetAttribute adds the attribute or replaces its value; the new value is written
                // untrimmed.
                ele.SetAttribute(ModifyFieldName, ModifyFieldNewValue);
                xmldoc.Save(XmlFile);
                blret = true;
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return blret;
        }
        /// <summary>
        /// 修改XmlElement实体
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="FieldFormat">节点路径格式,为""则从跟节点查找,如"/Root/Databases/DB{0}"</param>
        /// <param name="FieldName">节点路径格式中{}匹配的变量,如new string[]{"01","02"}</param>
        /// <param name="KeyValue">元素InnerText的新值,为空则不修改</param>
        /// <param name="AttributeKey">属性key数组</param>
        /// <param name="AttributeValue">属性value数组</param>
        /// <returns>成功或失败</returns>
        public bool ModifyXE(
         string XmlFile,
     string FieldFormat,
     string[] FieldName,
     string KeyValue,
     string[] AttributeKey,
     string[] AttributeValue,
    ref string error)
        {
            bool blret = false;
            try
            {
                XmlDocument xmldoc = this.LoadXml(XmlFile, ref error);
                XmlElement xmlEle = this.FindElement(xmldoc, FieldFormat, FieldName,ref error);               
                // A blank KeyValue leaves the content alone; otherwise setting InnerText replaces
                // all child nodes, child elements included, with one text node.
                if (KeyValue.Trim() != "")
                    xmlEle.InnerText = KeyValue;
                // Attributes are applied only when both arrays have the same non-zero length;
                // otherwise they are skipped, yet the file is still saved and true returned.
                if (AttributeKey.Length == AttributeValue.Length && AttributeValue.Length > 0)
                {                   
                    for (int i = 0; i < AttributeKey.Length; i++)
                    {
                        xmlEle.SetAttribute(AttributeKey[i].Trim(), AttributeValue[i].Trim());
                    }
                }
                xmldoc.Save(XmlFile);
                blret = true;
            }
            catch (Exception ep)
            {
                error = ep.Message+ " "+ ep.StackTrace;
            }
            return blret;
        }

        /// <summary>
        /// 遍历XML返回ArrayList
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="bootNode">启动节点</param>
        /// <param name="findNode">寻找到的节点</param>
        /// <returns></returns>
        public ArrayList Ergodic(string XmlFile, string bootNode, string findNode, ref string error)
        {
            ArrayList arr = new ArrayList();
            try
            {
                XmlDocument doc = this.LoadXml(XmlFile, ref error);
                // Only direct children of the first bootNode match are checked, by exact name.
                // Each is cast to XmlElement, so a non-element child throws and the list gathered
                // up to it is returned with error set.
                XmlNode node = doc.SelectSingleNode(bootNode);
                XmlNodeList nodeList = node.ChildNodes;
                foreach (XmlNode xn in nodeList)//遍历所有子节点
                {
                    XmlElement xe = (XmlElement)xn;//将子节点类型转换为XmlElement类型
                    if (xe.Name == findNode)
                    {
                        // The entries are live nodes of a loaded document that is never saved.
                        arr.Add(xe);
                    }
                }
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return arr;
        }
        /// <summary>
        /// 遍历XML返回ArrayList
        /// </summary>
        /// <param name="XmlFile">Xml物理全路径文件</param>
        /// <param name="bootNode">启动节点</param>
        /// <param name="findNode">寻找到的节点</param>
        /// <returns></returns>
        public ArrayList ErgodicToString(string XmlFile, string bootNode, string findNode, ref string error)
        {
            ArrayList arr = new ArrayList();
            try
            {
                XmlDocument doc = this.LoadXml(XmlFile,ref error);
                // Same walk as Ergodic, but each match is stored as its OuterXml string rather
                // than as a node of the loaded document.
                XmlNode node = doc.SelectSingleNode(bootNode);
                XmlNodeList nodeList = node.ChildNodes;
                foreach (XmlNode xn in nodeList)//遍历所有子节点
                {
                    XmlElement xe = (XmlElement)xn;//将子节点类型转换为XmlElement类型
                    if (xe.Name == findNode)
                    {
                        arr.Add(xe.OuterXml);
                    }
                }
            }
            catch (Exception ep)
            {
                error = ep.Message + " " + ep.StackTrace;
            }
            return arr;
        }       
    }
}
