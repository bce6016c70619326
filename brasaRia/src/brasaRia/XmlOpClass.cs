/*
 * Reads, queries and rewrites XML files on disk through one XmlOpClass instance. Most public
 * methods follow the same path: LoadXml opens the file, FindElement picks one element by filling
 * an XPath template with the given values and running it under the document element, and the
 * element is then read or changed. Methods that change it save the whole document back to the same
 * path. Recursive helpers walk subtrees depth-first to find an element by attributes or inner
 * text, edit attributes, or collect OuterXml strings. Failures are caught inside each method and
 * reported through its ref error string, with a null, empty or false result.
 */
using System;
using System.Xml;
using System.Collections;
using System.Security;

namespace brasaRia
{
    /// <summary>
    /// As a MarshalByRefObject, an instance used across application domains is reached through a
    /// proxy instead of being copied.
    /// </summary>
    [Serializable]
    public class XmlOpClass : MarshalByRefObject
    {
        /// <summary>
        /// The trimmed path goes to XmlReader.Create. Comments are skipped while reading, so the
        /// child-node loops elsewhere never meet comment nodes. On any failure the message goes
        /// into error and null is returned.
        /// </summary>
        public XmlDocument LoadXml(string xmlFile, ref string error)
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                XmlReaderSettings xrSettings = new XmlReaderSettings();
                xrSettings.IgnoreComments = true;//忽略xml中的注释
                System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xmlFile.Trim(), xrSettings);
                xmlDoc.Load(reader);
                reader.Close();
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
                return null;
            }
            return xmlDoc;

        }
        /// <summary>
        /// Appends a new element named Key, with text KeyValue, as the last child of the element
        /// FindElement selects. Attributes are paired by index, so AttributeValue must be at least
        /// as long as AttributeKey. True is returned only after the file is saved.
        /// </summary>
        public bool CreateNodeValue(string XmlFile, string FieldFormat, string[] FieldName, string Key, string KeyValue, string[] AttributeKey, string[] AttributeValue, ref string error)
        {
            bool ok = false;

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlElement xe1 = xmlDoc.CreateElement(Key);//创建一个节点
                xe1.InnerText = KeyValue;

                for (int i = 0; i < AttributeKey.Length; i++)
                {
                    XmlAttribute attribute = xmlDoc.CreateAttribute(AttributeKey[i].Trim());
                    attribute.InnerText = AttributeValue[i].Trim();
                    xe1.SetAttributeNode(attribute);
                }
                root.AppendChild(xe1);
                xmlDoc.Save(XmlFile);
                ok = true;
            }
            catch (System.Exception ee)
            {
                // The exception message and stack trace are put in front of any text a nested call
                // already left in error.
                error = ee.Message + " " + ee.StackTrace + " " + error;
            }
            return ok;
        }

        //从xml文档中查找某个节点
        public XmlElement FindElement(XmlDocument xmlDoc, string FieldFormat, string[] FieldName, ref string error)
        {
            try
            {

                XmlDocument myXmlDocument = xmlDoc;     //取xml文件
                XmlElement root = myXmlDocument.DocumentElement; //取xml根目录
                // string[] converts to object[], so the array fills the format slots in order; for
                // example, the template //item[@id='{0}'] with {"5"} gives //item[@id='5'],
                // evaluated from the document element.
                string Command = string.Format(FieldFormat, FieldName);
                // SelectSingleNode returns the first match in document order or null; a match that
                // is not an element fails the cast and ends up in the catch.
                XmlElement xe = (XmlElement)root.SelectSingleNode(Command);
                return xe;
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
                return null;
            }

        }

        //从文件中查找某个节点
        public string FindElementFromFile(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            try
            {
               XmlDocument myXmlDocument=LoadXml(XmlFile,ref error);     //取xml文件
                XmlElement root = myXmlDocument.DocumentElement; //取xml根目录
                string Command = string.Format(FieldFormat, FieldName);
                XmlElement xe = (XmlElement)root.SelectSingleNode(Command);
                // Returns the matched element's markup; when nothing matches, the null dereference
                // is caught and "" comes back with the message in error.
                return xe.OuterXml;
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
                return "";
            }


        }

 
        /// <summary>
        /// Depth-first search for the first element, in document order, whose attributes named in
        /// FieldName all equal the values in FieldValue at the same index, both sides trimmed. An
        /// absent attribute reads as "", so it matches an expected empty value. The caller passes
        /// getXmlElement as null and error as empty; the result comes back through getXmlElement.
        /// </summary>
        public void FieldNameFindElement(XmlNode xn, string[] FieldName,string[]FieldValue, ref XmlElement getXmlElement, ref string error)
        {

            try
            {
                XmlNodeList children = xn.ChildNodes;
                //进行查找
                XmlElement xe = (XmlElement)xn;
                // The flag turns true on the first mismatched attribute; with FieldName
                // {"id","type"} and FieldValue {"3","a"}, only an element with id 3 and type a
                // keeps it false.
                bool flag = false;
                for (int i = 0; i < FieldName.Length; i++)
                {
                    string att = xe.GetAttribute(FieldName[i].Trim());
                    if (att.Trim() != FieldValue[i].Trim())
                    {
                        flag = true;
                    }
                }

                if (flag == false)
                {
                    getXmlElement = xe;
                }

                // A message left by a deeper call stops further descent, so the first exception
                // ends the whole search.
                if (error.Trim() != "")
                {
                    return;
                }
                if (getXmlElement != null)
                {
                    return;
                }
                // The loop condition also stops at the first match, so later siblings and their
                // subtrees are never visited.
                for (int i = 0; i < children.Count && getXmlElement == null; i++)
                {
                    // 文本等非元素节点没有属性,跳过
                    if (children[i] is XmlElement)
                        FieldNameFindElement(children[i], FieldName,FieldValue, ref getXmlElement, ref error);
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

        }


        /// <summary>
        /// Same depth-first pattern as FieldNameFindElement, but an element matches when its name
        /// equals key and its untrimmed InnerText equals InnerTextValue. InnerText joins all
        /// descendant text, so &lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt; matches key a with the value
        /// x.
        /// </summary>
        public void FindElementInnerText(XmlNode xn, string key, string InnerTextValue, ref XmlElement getXmlElement, ref string error)
        {

            try
            {
                XmlNodeList children = xn.ChildNodes;
                //进行查找
                XmlElement xe = (XmlElement)xn;
                if (xe.Name == key)
                {
                    if (xe.InnerText == InnerTextValue)
                    {
                        getXmlElement = xe;
                    }
                }

                if (error.Trim() != "")
                {
                    return;
                }
                if (getXmlElement != null)
                {
                    return;
                }
                for (int i = 0; i < children.Count && getXmlElement == null; i++)
                {
                    if (children[i] is XmlElement)
                        FindElementInnerText(children[i], key, InnerTextValue, ref getXmlElement, ref error);
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

        }




        //根据条件，获取文件属性的值
        public string GetattributeValue(string XmlFile, string FieldFormat, string[] FieldName, string GetFieldName, ref string error)
        {
            string ss = "";
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                // GetAttribute yields "" for a missing attribute, so an empty result means either
                // no attribute or a failure; only error tells them apart.
                ss = root.GetAttribute(GetFieldName).ToString();

            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ss;
        }

        /// <summary>
        /// Returns the text of the first direct child named Key under the matched element. Each
        /// child is cast to XmlElement, so a text child fails the cast and leaves the result ""
        /// with a message in error.
        /// </summary>
        public string GetInnerText(string XmlFile, string FieldFormat, string[] FieldName, string Key, ref string error)
        {
            string ss = "";

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlNodeList aa = root.ChildNodes;
                for (int i = 0; i < aa.Count; i++)
                {
                    XmlElement node = (XmlElement)aa[i];
                    if (node.Name == Key)
                    {
                        ss = node.InnerText;

                        break;
                    }
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ss;
        }
        public string GetInnerText(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            string ss = "";

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                // When nothing matches, this returns "" without writing to error.
                if (root == null) return ss;
                ss = root.InnerText.Trim();
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ss;
        }




        /// <summary>
        /// Collects the matched element's direct child nodes themselves, not their text, in
        /// document order.
        /// </summary>
        public ArrayList GetAllKeyInnerText(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            ArrayList arrayList = new ArrayList();

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);

                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlNodeList aa = root.ChildNodes;
                for (int i = 0; i < aa.Count; i++)
                {

                    arrayList.Add(aa[i]);

                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return arrayList;
        }


        //从xml文档中删除某个节点
        public bool DelElement(string XmlFile, string FieldFormat, string[] FieldName, ref string error)
        {
            bool ok = false;

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                // The matched element is detached from its own parent, and the whole document is
                // then written back over the file.
                root.ParentNode.RemoveChild(root);

                xmlDoc.Save(XmlFile);
                ok = true;
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ok;
        }

        /// <summary>
        /// Removes the first direct child of the matched element whose trimmed InnerText equals the
        /// trimmed InnerText argument. With children "a", " b " and "b" and the argument "b", only
        /// " b " is removed. The file is saved and true returned even when no child matched.
        /// </summary>
        public bool DelXE(string XmlFile, string FieldFormat, string[] FieldName, string InnerText, ref string error)
        {
            bool ok = false;
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlNodeList aa = root.ChildNodes;
                for (int i = 0; i < aa.Count; i++)
                {
                    XmlElement node = (XmlElement)aa[i];
                    if (node.InnerText.Trim() == InnerText.Trim())
                    {
                        node.ParentNode.RemoveChild(node);
                        break;
                    }
                }
                xmlDoc.Save(XmlFile);
                ok = true;
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ok;



        }

        public bool DelElementInnerText(string XmlFile, string FieldFormat, string[] FieldName, string key, string InnerTextValue, ref string error)
        {
            bool ok = false;

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlElement getXmlElement = null;
                FindElementInnerText(root, key, InnerTextValue, ref getXmlElement, ref error);
                // The file is saved and true returned only when the recursive search found an
                // element.
                if (getXmlElement != null)
                {
                    root.RemoveChild(getXmlElement);
                    xmlDoc.Save(XmlFile);
                    ok = true;
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }
            return ok;
        }



        //修改xml文件中某个节点的值
        public bool ModifyElement(string XmlFile, string FieldFormat, string[] FieldName, string ModifyFieldName, string ModifyFieldNewValue, ref string error)
        {

            bool ok = false;

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                // SetAttribute adds the attribute when it is absent and overwrites it when
                // present.
                root.SetAttribute(ModifyFieldName, ModifyFieldNewValue);

                xmlDoc.Save(XmlFile);
                ok = true;
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ok;
        }
        /// <summary>
        /// A blank KeyValue leaves the content alone. Otherwise setting InnerText replaces all of
        /// the element's children with one text node.
        /// </summary>
        public bool ModifyXE(string XmlFile, string FieldFormat, string[] FieldName, string KeyValue, string[] AttributeKey, string[] AttributeValue, ref string error)
        {

            bool ok = false;

            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement root = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                if (KeyValue.Trim() != "")
                    root.InnerText = KeyValue;

                // Attributes are written only when both arrays have the same non-zero length; any
                // other pairing skips them silently, and the file is still saved with true
                // returned.
                if (AttributeKey.Length == AttributeValue.Length && AttributeValue.Length > 0)
                {
                    for (int i = 0; i < AttributeKey.Length; i++)
                    {
                        root.SetAttribute(AttributeKey[i].Trim(), AttributeValue[i].Trim());
                    }
                }

                xmlDoc.Save(XmlFile);
                ok = true;
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }

            return ok;
        }

  
        /// <summary>
        /// bootNode is an XPath evaluated from the document node. Only its direct children named
        /// findNode are collected, as live XmlElement objects in document order. A non-element
        /// child fails the cast, and the list gathered so far is returned with the message in
        /// error.
        /// </summary>
        public ArrayList Ergodic(string XmlFile, string bootNode, string findNode, ref string error)
        {

            ArrayList arrayList = new ArrayList();
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                
                XmlNode root2 = xmlDoc.SelectSingleNode(bootNode);
                XmlNodeList nodes = root2.ChildNodes;

                foreach (XmlNode node in nodes)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.Name == findNode)
                    {
                        arrayList.Add(xe);
                    }
                }
            }
            catch (System.Exception ee)
            {
                error=ee.Message;
            }
            return arrayList;
        }
        /// <summary>
        /// Same walk as Ergodic, but each match is stored as its OuterXml string instead of the
        /// element object.
        /// </summary>
        public ArrayList ErgodicToString(string XmlFile, string bootNode, string findNode, ref string error)
        {

            ArrayList arrayList = new ArrayList();
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile,ref error);
                XmlNode root2 = xmlDoc.SelectSingleNode(bootNode);
                XmlNodeList nodes = root2.ChildNodes;

                foreach (XmlNode node in nodes)
                {
                    XmlElement xe = (XmlElement)node;
                    if (xe.Name == findNode)
                    {
                        arrayList.Add(xe.OuterXml);
                    }
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }
            return arrayList;
        }




        //从所有节点找
        //xmlDoc是打开的xml文件
        //xn是从第几层开始找，可以从根目录开始找
        public void _EditAttrFromAllXmlElement(XmlNode xn, string FindFiledName,string FindFiledValue,string[] ModifyFieldName, string[] ModifyFieldNewValue, ref string error)
        {
            // A null error also differs from "", so passing null makes the call do nothing.
            if (error != "")
            {
                return;
            }
            try
            {
                XmlElement xe = (XmlElement)xn;
                // The trimmed stored attribute is compared with the untrimmed FindFiledValue. When
                // the start node itself matches, it is edited and its subtree is not searched.
                if (xe.GetAttribute(FindFiledName).Trim() == FindFiledValue)
                {
                    for (int i = 0; i < ModifyFieldName.Length; i++)
                    {
                        xe.SetAttribute(ModifyFieldName[i], ModifyFieldNewValue[i]);
                    }
                    return;
                }
                

                XmlNodeList nodes = xn.ChildNodes;
                // The first matching child is edited and the loop breaks, so later siblings are
                // skipped, while each non-matching child is searched in turn. With children A
                // (no), B (yes) and C (yes), A's subtree is searched, B is edited and C stays
                // untouched.
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (!(nodes[i] is XmlElement)) continue;
                    xe = (XmlElement)nodes[i];
                    if (xe.GetAttribute(FindFiledName).Trim() == FindFiledValue)
                    {
                        for (int j = 0; j < ModifyFieldName.Length; j++)
                        {
                            xe.SetAttribute(ModifyFieldName[j], ModifyFieldNewValue[j]);
                        }
                        break;
                    }
                    else
                        _EditAttrFromAllXmlElement(nodes[i], FindFiledName, FindFiledValue, ModifyFieldName, ModifyFieldNewValue, ref error);
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }
        }


        //xmlDoc是打开的xml文件
        //xn是从第几层开始找，可以从根目录开始找
        public bool EditAttrFromAllXmlElement(string XmlFile, string bootNode, string FindFiledName, string FindFiledValue, string[] ModifyFieldName, string[] ModifyFieldNewValue, ref string error)
        {
            bool ok = false;
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlNode root2 = xmlDoc.SelectSingleNode(bootNode);
                _EditAttrFromAllXmlElement(root2, FindFiledName, FindFiledValue, ModifyFieldName, ModifyFieldNewValue, ref error);
                xmlDoc.Save(XmlFile);
                ok = true;

            }
            catch (System.Exception ee)
            {
                ok = false;
                error = ee.Message;
            }
            return ok;

        }
        //从所有节点找
        //xmlDoc是打开的xml文件
        //xn是从第几层开始找，可以从根目录开始找
        public void SearchAllXmlElement(XmlNode xn, ArrayList XmlElementList, ref string error)
        {
            if (error != "")
            {
                return;
            }
            try
            {
                // The walk is pre-order: each element's OuterXml is added before those of its
                // descendants. Each entry holds that element's full markup, so nested elements
                // appear both inside their ancestors' strings and on their own.
                XmlNodeList nodes = xn.ChildNodes;
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (!(nodes[i] is XmlElement)) continue;
                    XmlElement xe = (XmlElement)nodes[i];
                    XmlElementList.Add(xe.OuterXml);
                    SearchAllXmlElement(nodes[i], XmlElementList, ref error);
                }
            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }
        }
        //xmlDoc是打开的xml文件
        //xn是从第几层开始找，可以从根目录开始找
        public ArrayList GetAllXmlElement(string XmlFile, string bootNode, ref string error)
        {
            ArrayList XmlElementList = new ArrayList();
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlNode root2 = xmlDoc.SelectSingleNode(bootNode);
                // The start node comes first, so <r><a><b/></a><c/></r> yields the markup of r, a,
                // b and c in that order.
                XmlElementList.Add(root2.OuterXml);
                
                SearchAllXmlElement(root2, XmlElementList, ref error);

            }
            catch (System.Exception ee)
            {
                error = ee.Message;
            }
            return XmlElementList;

        }












    }




  

}
