/*
 * Reads and edits XML files by path, loading the whole file on each call. Each public file method
 * loads the file through LoadXml and picks one element through FindElement, whose XPath comes from
 * filling a format string's placeholders with the given values. It then reads from that element or
 * changes it and saves the document back over the same path. No state is kept between calls, and
 * failures never throw to the caller: the message goes into the ref error string and the method
 * returns null, "", false or the list gathered so far. The two recursive finders search a subtree
 * depth-first for the first element matching either attributes or a name and text.
 */
using System;
using System.Collections;
using System.Xml;
 
namespace zaltaTo.LicenseM
{
    public class XmlOpClass
    {
       
        public XmlDocument LoadXml(String xmlFile, ref String error)
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {

                XmlReaderSettings xmlrs = new XmlReaderSettings();
                // Comments are dropped at load, so they never show up among the child nodes that
                // GetInnerText, DelXE and Ergodic cast to XmlElement.
                xmlrs.IgnoreComments = true;
                XmlReader xr = XmlReader.Create(xmlFile.Trim(), xmlrs);
                xmlDoc.Load(xr);
                xr.Close();
            }
            catch (Exception ex)
            {
                error = ex.Message + " " + ex.StackTrace;
                return null;
            }
            return xmlDoc;
        }

        public bool CreateNodeValue(String XmlFile, String FieldFormat, String[] FieldName, String Key, String KeyValue, String[] AttributeKey, String[] AttributeValue, ref String error)
        {
            bool result;
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                XmlElement newXE = xmlDoc.CreateElement(Key);
                newXE.InnerText = KeyValue;
                // AttributeValue must hold at least as many entries as AttributeKey; attribute
                // names and values are trimmed, while the element name and text are not.
                for (int i = 0; i < AttributeKey.Length; i++)
                {
                    XmlAttribute newXA = xmlDoc.CreateAttribute(AttributeKey[i].Trim());
                    newXA.InnerText = AttributeValue[i].Trim();
                    newXE.SetAttributeNode(newXA);
                }
                // The new element goes in as the last child of the found element, and the whole
                // document is then written back to the same path.
                FindElementV.AppendChild(newXE);
                xmlDoc.Save(XmlFile);
                result = true;
                return result;
            }
            catch (Exception ex)
            {
                // LoadXml and FindElement may already have set error; this keeps that text after
                // the new message, so the earlier cause is not lost.
                error = ex.Message + " " + ex.StackTrace + " " + error;
            }
            result = false;
            return result;
        }


        public XmlElement FindElement(XmlDocument xmlDoc, String FieldFormat, String[] FieldName, ref String error)
        {
            try
            {

                //创建XmlDocument工具  
                XmlDocument doc = xmlDoc;
                //得到根节点  
                XmlElement root = doc.DocumentElement;
                // FieldName fills the format's placeholders in order: "/module/mod[@Id=\"{0}\"]"
                // with { "m1" } gives /module/mod[@Id="m1"], while "/config" with an empty array
                // stays "/config".
                String  FieldFormatV =String.Format(FieldFormat, FieldName);  
                //通过XPath查询子节点  
                XmlElement XEl = (XmlElement)root.SelectSingleNode(FieldFormatV);
                // No match gives null with error left as it was; a matched node that is not an
                // element, or a bad format or XPath, goes to the catch and also gives null.
                return XEl;
                
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return null;
        }

        /// <summary>
        /// Pre-order depth-first search from xn, which must itself be an element. xn is tested
        /// first, then its element children in order, and the first element whose every named
        /// attribute, trimmed, equals the paired trimmed value is stored in getXmlElement. error
        /// must be non-null and empty for the search to descend, and FieldValue needs at least
        /// FieldName.Length entries.
        /// </summary>
        public void FieldNameFindElement(XmlNode xn, String[] FieldName, String[] FieldValue, ref XmlElement getXmlElement, ref String error)
        {

            try
            {

                XmlNodeList nodelist = xn.ChildNodes;
                XmlElement XEl = (XmlElement)xn;
                bool flag = false;
                for (int i = 0; i < FieldName.Length; i++)
                {

                    // GetAttribute gives "" for a missing attribute, so a missing attribute
                    // matches an empty expected value; an empty FieldName array makes xn itself
                    // match.
                    String value = XEl.GetAttribute(FieldName[i].Trim());
                    if (value.Trim() != FieldValue[i].Trim())
                    {
                        flag = true;
                    }

                }
                if (!flag)
                    getXmlElement = XEl;
                // A non-empty error, set here or by an earlier call, keeps this call from
                // descending into its children.
                if (error.Trim() != "")
                {
                    return;
                }
                if (getXmlElement != null)
                {
                    return;

                }

                // The getXmlElement test ends the scan of siblings as soon as a deeper call has
                // found a match, so the first match in document order wins.
                for (int i = 0; i < nodelist.Count && getXmlElement == null; i++)
                {
                    // 文本等非元素节点没有属性,跳过
                    if (nodelist[i] is XmlElement)
                        FieldNameFindElement(nodelist[i], FieldName, FieldValue, ref getXmlElement, ref error);

                }

            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }


        /// <summary>
        /// Same search order and stop rules as FieldNameFindElement, but matching on the element
        /// name and its InnerText.
        /// </summary>
        public void FindElementInnerText(XmlNode xn, String key, String InnerTextValue, ref XmlElement getXmlElement, ref String error)
        {

            try
            {

                XmlNodeList nodelist = xn.ChildNodes;
                XmlElement XEl = (XmlElement)xn;
                  

                // InnerText joins the text of all descendants and is compared untrimmed, so
                // <a>x<b>y</b></a> has the text "xy".
                if (XEl.Name == key && XEl.InnerText == InnerTextValue)
                {
                    getXmlElement = XEl;

                }
                if (error.Trim() != "")
                {
                    return;
                }
                if (getXmlElement != null)
                {
                    return;

                }

                for (int i = 0; i < nodelist.Count && getXmlElement == null; i++)
                {
                    if (nodelist[i] is XmlElement)
                        FindElementInnerText(nodelist[i], key, InnerTextValue, ref getXmlElement, ref error);

                }

            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// GetAttribute returns "" for a missing attribute, so an absent attribute and a failed
        /// lookup both give ""; only error tells them apart.
        /// </summary>
        public string GetattributeValue(String XmlFile, String FieldFormat, String[] FieldName, String GetFieldName, ref String error)
        {
            String result = "";
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                result = FindElementV.GetAttribute(GetFieldName).ToString();
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;

        }

        public string GetInnerText(String XmlFile, String FieldFormat, String[] FieldName, String Key, ref String error)
        {
            String result = "";
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                // Every child up to the match is cast to XmlElement; a text child before it
                // throws, which leaves the result "" with error set.
                XmlNodeList KeyList = FindElementV.ChildNodes;
                for (int i = 0; i < KeyList.Count; i++)
                {
                    XmlElement self = (XmlElement)KeyList[i];
                    if (self.Name == Key)
                    {
                        result = self.InnerText;
                        break;
                    }
                }


            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;

        }

        public string GetInnerText(String XmlFile, String FieldFormat, String[] FieldName, ref String error)
        {
            String result = "";
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                // InnerText joins all descendant text, so this returns every nested value run
                // together, trimmed only at the ends.
                result = FindElementV.InnerText.Trim();


            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;

        }


        public ArrayList GetAllKeyInnerText(String XmlFile, String FieldFormat, String[] FieldName, ref String error)
        {
            ArrayList keysj = new ArrayList();
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlNodeList KeyList = FindElementV.ChildNodes;
                for (int i = 0; i < KeyList.Count; i++)
                {
                    // The child nodes themselves are added, of any node type, rather than their
                    // text.
                    keysj.Add(KeyList[i]);
                }


            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;

            }
            return keysj;

        }

        public bool DelElement(String XmlFile, String FieldFormat, String[] FieldName, ref String error)
        {
            bool result = false;
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                // The found element leaves its parent together with its whole subtree.
                FindElementV.ParentNode.RemoveChild(FindElementV);
                xmlDoc.Save(XmlFile);

                result = true;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        public bool DelXE(String XmlFile, String FieldFormat, String[] FieldName, String InnerText, ref String error)
        {
            bool result = false;
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);
                XmlNodeList KeyList = FindElementV.ChildNodes;
                // Only the first child whose trimmed text matches is removed; the file is saved
                // and true returned even when none matches.
                for (int i = 0; i < KeyList.Count; i++)
                {
                    XmlElement self = (XmlElement)KeyList[i];
                    if (self.InnerText.Trim() == InnerText.Trim())
                    {
                        self.ParentNode.RemoveChild(self);
                        break;
                    }
                }


                xmlDoc.Save(XmlFile);

                result = true;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        public bool DelElementInnerText(String XmlFile, String FieldFormat, String[] FieldName, String key, String InnerTextValue, ref String error)
        {
            bool result = false;
            try
            {

                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                XmlElement ModifyExml = null;
                // The search starts at the found element itself and goes down through all its
                // descendants.
                FindElementInnerText(FindElementV, key, InnerTextValue, ref ModifyExml, ref error);
                if (ModifyExml != null)
                {
                    // RemoveChild accepts only a direct child of the found element; a deeper
                    // match, or the found element itself, makes it throw, and the method returns
                    // false.
                    FindElementV.RemoveChild(ModifyExml);
                    xmlDoc.Save(XmlFile);

                    result = true;
                }
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        public bool ModifyElement(String XmlFile, String FieldFormat, String[] FieldName, String ModifyFieldName, String ModifyFieldNewValue, ref String error)
        {
            bool result = false;
            try
            {

                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                // SetAttribute adds the attribute if it is absent or overwrites its value.
                FindElementV.SetAttribute(ModifyFieldName, ModifyFieldNewValue);
                xmlDoc.Save(XmlFile);
                result = true;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        public bool ModifyXE(String XmlFile, String FieldFormat, String[] FieldName, String KeyValue, String[] AttributeKey, String[] AttributeValue, ref String error)
        {
            bool result = false;
            try
            {

                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);
                XmlElement FindElementV = FindElement(xmlDoc, FieldFormat, FieldName, ref error);

                // A blank KeyValue leaves the text alone; a non-blank one replaces all children of
                // the element with that text.
                if (KeyValue.Trim() != "")
                    FindElementV.InnerText = KeyValue;
                // Attributes are set only when both arrays have the same non-zero length;
                // otherwise they are skipped without an error and the file is still saved.
                if (AttributeKey.Length == AttributeValue.Length && AttributeValue.Length != 0)
                {
                    for (int i = 0; i < AttributeKey.Length; i++)
                    {

                        FindElementV.SetAttribute(AttributeKey[i].Trim(), AttributeValue[i].Trim());
                    }
                }
                xmlDoc.Save(XmlFile);
                result = true;
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return result;
        }

        public ArrayList Ergodic(String XmlFile, String bootNode, String findNode, ref String error)
        {
            ArrayList al = new ArrayList();
            try
            {
                XmlDocument xmlDoc = LoadXml(XmlFile, ref error);

                //首先获得根节点
                XmlNode node = xmlDoc.SelectSingleNode(bootNode);
                // bootNode is an XPath from the document, and only its direct children are
                // scanned. Each child is cast to XmlElement, so a non-element child throws and the
                // list holds only the elements matched before it.
                XmlNodeList xn = node.ChildNodes;

                foreach (XmlNode xc in xn)
                {

                    XmlElement xe = (XmlElement)xc;

                    if (xe.Name == findNode)
                    {
                        al.Add(xe);

                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message + " " + e.StackTrace;
            }
            return al;
        }

    }
}
