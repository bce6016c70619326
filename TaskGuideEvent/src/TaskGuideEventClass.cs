/*
 * Event handlers for a task-setup form. Each public method receives a funInterfPara whose
 * Para.HtObject is a Hashtable mapping control names to live WinForms controls, and whose
 * Para.Para string names the controls to act on. GetCtlValue reads the listed controls into
 * parallel name and value lists, writes them as one element's attributes into a per-user task file
 * through a remoting proxy, and then closes the form stored under "mainform". The other handlers
 * move values between text boxes and list boxes, open folder pickers, or open a RemoteDirForm to
 * pick paths on a host whose address may itself be read from another control through GetCtlText.
 * Every public handler catches its own exceptions and shows the message instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using ParaStruct;
using TreeControl;

namespace TaskGuideEvent
{
    public class TaskGuideEventClass
    {

        XmlOpClass xmlop = new XmlOpClass();

        /// <summary>
        /// Para.Para is a comma-separated list of control names, ArrayObject holds host, port and
        /// server root separated by "[2*sp*2]", and FunID, Userid and TaskID choose the target file
        /// and the Id attribute value.
        /// </summary>
        public void GetCtlValue(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                Hashtable ht = (Hashtable)subpara.HtObject;
                string funid = subpara.FunID.ToString().Trim();
                string userid = subpara.Userid.ToString().Trim();
                string taskid = subpara.TaskID.ToString().Trim();

                // pathlist[0] is the host, [1] the port and [2] the server root; fewer than three
                // parts make the indexing further down throw into the outer catch.
                string[] pathlist = subpara.ArrayObject.ToString().Trim().Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);

                MessageBox.Show("ArrayObject=" + subpara.ArrayObject.ToString().Trim());

                string[] ctllist = subpara.Para.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                MessageBox.Show("subpara.Para.ToString()=" + subpara.Para.ToString());
                
                // KeyList and KeyValueList grow in step as separator-terminated lists, starting
                // with the pair Id = FunID. Before the remote call the trailing 8-character
                // "[*1sp1*]" is cut and the rest is split keeping empty entries: with funid "F1"
                // and one empty text box txtA, the values "F1[*1sp1*][*1sp1*]" become "F1[*1sp1*]"
                // and then {"F1", ""}, matching the names {"Id", "txtA"}.
                string KeyList = "Id[*1sp1*]";
                string KeyValueList = funid + "[*1sp1*]";

                for (int i = 0; i < ctllist.Length; i++)
                {
                    // A control's ToString begins with its full type name, and some controls
                    // append more after a comma, so the first comma part identifies the type. A
                    // name missing from ht yields null and throws into the outer catch; a type not
                    // handled below, derived control types included, adds nothing to either list,
                    // so the lists stay aligned.
                    string[] ctlinfo = ht[ctllist[i].Trim()].ToString().Trim().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    
                    string ctltype = "";
                    if (ctlinfo.Length > 0)
                    {
                        ctltype = ctlinfo[0].Trim().ToLower();
                        MessageBox.Show("ctltype=" + ctltype);
                        switch (ctltype)
                        {
                            case "system.windows.forms.textbox":
                                TextBox ctl = (TextBox)ht[ctllist[i].Trim()];
                                KeyList += ctl.Name + "[*1sp1*]";
                                // An empty Text adds an empty value, which the split below keeps,
                                // so names and values stay aligned.
                                KeyValueList += ctl.Text + "[*1sp1*]";
                                break;
                            case "system.windows.forms.combobox":
                                ComboBox combtl = (ComboBox)ht[ctllist[i].Trim()];
                                MessageBox.Show("combox=" + combtl.Name);
                                KeyList += combtl.Name + "[*1sp1*]";
                                KeyValueList += combtl.Text + "[*1sp1*]";
                                break;
                            case "system.windows.forms.listbox":
                                ListBox listbox = (ListBox)ht[ctllist[i].Trim()];
                                string itemvalue = "";
                                // Every item is joined, not just the selected one, each followed
                                // by "[1*sp*1]": items "a" and "b" give "a[1*sp*1]b[1*sp*1]". That
                                // separator differs from "[*1sp1*]", so the whole list stays one
                                // value when the lists are split for the remote call.
                                for (int k = 0; k < listbox.Items.Count; k++)
                                {
                                    itemvalue += listbox.Items[k].ToString() + "[1*sp*1]";
                                }
                                KeyList += listbox.Name + "[*1sp1*]";
                                KeyValueList += itemvalue + "[*1sp1*]";
                                break;
                            case "system.windows.forms.checkbox":
                                CheckBox checkbool = (CheckBox)ht[ctllist[i].Trim()];
                                KeyList += checkbool.Name + "[*1sp1*]";
                                // Stored as the bool's text, "True" or "False".
                                KeyValueList += checkbool.Checked.ToString() + "[*1sp1*]";
                                break;
                            case "system.windows.forms.label":
                                Label label =  (Label)ht[ctllist[i].Trim()];
                                KeyList += label.Name + "[*1sp1*]";
                                KeyValueList += label.Text + "[*1sp1*]";
                                break;
                            case "system.windows.forms.checkedlistbox":
                                CheckedListBox chklistbox = (CheckedListBox)ht[ctllist[i].Trim()];
                                string checkvalue = "";
                                for (int k = 0; k < chklistbox.Items.Count; k++)
                                {
                                    // Only checked items are stored; with none checked the value
                                    // is empty, as for an empty text box.
                                    if (chklistbox.GetItemChecked(k))
                                        checkvalue += chklistbox.Items[k].ToString() + "[1*sp*1]";
                                }
                                KeyList += chklistbox.Name + "[*1sp1*]";
                                KeyValueList += checkvalue + "[*1sp1*]";
                                break;

                        }
                    }

                }

                string error = "";

                brasaRia.RemoteService remoteservice = (brasaRia.RemoteService)Activator.GetObject(typeof(brasaRia.RemoteService), "tcp://" + pathlist[0].Trim() + ":" + pathlist[1].Trim() + "/RemoteService");
                string serverpath = pathlist[2].Trim();
            
                MessageBox.Show(System.IO.Path.Combine(serverpath, "Data\\User\\" + userid + "\\Task\\" + taskid + ".zaltaTo.Task.Para"), "信息提示");

                // The new "fun" element is added under the root "para" of the file
                // Data\User\<userid>\Task\<taskid>.zaltaTo.Task.Para inside the server root; each
                // control becomes one attribute.
                remoteservice.CreateNodeValue(System.IO.Path.Combine(serverpath, "Data\\User\\" + userid + "\\Task\\" + taskid + ".zaltaTo.Task.Para"), "/para", new string[] { }, "fun", "", KeyList.Remove(KeyList.Length - 8).Split(new string[] { "[*1sp1*]" }, StringSplitOptions.None), KeyValueList.Remove(KeyValueList.Length - 8).Split(new string[] { "[*1sp1*]" }, StringSplitOptions.None), ref error);

                // error is filled by the remote call; when it is non-empty the main form is left
                // open and nothing more happens.
                if (error.Trim() != "")
                {
                    MessageBox.Show(error, "信息提示");
                    return;
                }
                MessageBox.Show("1");
                Console.Write("complete");

                try
                {
                    MessageBox.Show("2");
                    // The form is closed only after a successful write; a missing "mainform" entry
                    // gives null, so Close throws and is reported by this inner catch.
                    Form access = (Form)ht["mainform"];
                    access.Close();
                }
                catch (Exception e)
                {
                    MessageBox.Show("3");
                    MessageBox.Show(e.Message, "信息提示");
                    return;
                }


            }
            catch (Exception e)
            {
                MessageBox.Show("4");
                MessageBox.Show(e.ToString(), "信息提示");
            }

        }

        /// <summary>
        /// Closes each form named in the comma-separated Para.Para, in the listed order; the first
        /// failure (an unknown name or a non-Form entry) stops the remaining closes and is shown.
        /// </summary>
        public void AppClose(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                string[] formlist = subpara.Para.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Hashtable ht = (Hashtable)subpara.HtObject;
                for (int i = 0; i < formlist.Length; i++)
                {
                    Form form = (Form)ht[formlist[i].Trim()];
                    form.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "信息提示");
            }

        }

        /// <summary>
        /// Reads one control's value by name, identifying the type as GetCtlValue does, but text is
        /// trimmed and a list box gives only its selected item, or "" when none is selected. A
        /// CheckedListBox gives all checked items, each followed by "[1*sp*1]". An unhandled type
        /// returns ""; a name missing from the table throws to the caller.
        /// </summary>
        private string GetCtlText(Hashtable ctlht, string ctlName)
        {
            string ctlvalue = "";

            string[] ctlinfo = ctlht[ctlName].ToString().Trim().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (ctlinfo.Length > 0)
            {
                string ctltype = ctlinfo[0].Trim().ToLower();
                switch (ctltype)
                {
                    case "system.windows.forms.textbox":
                        TextBox textbox = (TextBox)ctlht[ctlName];
                        ctlvalue = textbox.Text.Trim();
                        break;
                    case "system.windows.forms.combobox":
                        ComboBox comboxbox = (ComboBox)ctlht[ctlName];
                        ctlvalue = comboxbox.Text.Trim();
                        break;
                    case "system.windows.forms.listbox":
                        ListBox listbox = (ListBox)ctlht[ctlName];
                        if (listbox.SelectedIndex >= 0)
                        {
                            ctlvalue = listbox.Items[listbox.SelectedIndex].ToString();
                        }
                        break;
                    case "system.windows.forms.checkbox":
                        CheckBox checkbox = (CheckBox)ctlht[ctlName];
                        ctlvalue = checkbox.Checked.ToString();
                        break;
                    case "system.windows.forms.label":
                        Label label = (Label)ctlht[ctlName];
                        ctlvalue = label.Text.Trim();
                        break;
                    case "system.windows.forms.checkedlistbox":
                        CheckedListBox chklistbox = (CheckedListBox)ctlht[ctlName];
                        string checkval = "";
                        for (int k = 0; k < chklistbox.Items.Count; k++)
                        {
                            if (chklistbox.GetItemChecked(k))
                                checkval += chklistbox.Items[k].ToString() + "[1*sp*1]";
                        }
                        ctlvalue = checkval;
                        break;
                }
            }

            return ctlvalue;
        }


        /// <summary>
        /// 添加TextBox中的值到ListBox中
        /// </summary>
        /// <param name="objpara"></param>
        public void TextBoxToListBox(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                // Each entry is "textboxName#listboxName": "txtA#lstA,txtB#lstB" appends txtA's
                // trimmed text to lstA, then txtB's to lstB. Entries without exactly two parts are
                // skipped, and an empty text is still added as an empty item.
                string[] ctlnames = subpara.Para.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Hashtable ht = (Hashtable)subpara.HtObject;
                for (int i = 0; i < ctlnames.Length; i++)
                {
                    string[] textandlistname = ctlnames[i].Trim().Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
                    if (textandlistname.Length == 2)
                    {
                        TextBox textbox = (TextBox)ht[textandlistname[0].Trim()];
                        ListBox listbox = (ListBox)ht[textandlistname[1].Trim()];
                        listbox.Items.Add(textbox.Text.Trim());
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "信息提示");
            }
        }

        /// <summary>
        /// 删除ListBox中选项
        /// </summary>
        /// <param name="objpara"></param>
        public void DelListBoxSelectItem(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                string[] ctlnames = subpara.Para.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Hashtable ht = (Hashtable)subpara.HtObject;
                for (int i = 0; i < ctlnames.Length; i++)
                {
                    ListBox listbox = (ListBox)ht[ctlnames[i].Trim()];
                    // SelectedIndex is -1 when nothing is selected, so such boxes are left alone;
                    // in a multi-select box only the one item at SelectedIndex is removed.
                    if (listbox.SelectedIndex >= 0)
                    {
                        listbox.Items.RemoveAt(listbox.SelectedIndex);
                    }

                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "信息提示");
            }
        }



        /// <summary>
        /// 获取本地的路径
        /// </summary>
        /// <param name="objpara"></param>
        public void GetLocalPathToTextBox(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                string[] ctlnames = subpara.Para.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Hashtable ht = (Hashtable)subpara.HtObject;
                for (int i = 0; i < ctlnames.Length; i++)
                {
                    TextBox textbox = (TextBox)ht[ctlnames[i].Trim()];

                    // One folder dialog opens per listed text box, in order; Cancel leaves that
                    // box's text unchanged.
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        textbox.Text = folderBrowserDialog.SelectedPath.Trim();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "信息提示");
            }
        }


        /// <summary>
        /// 将远程服务器上单个路径添加到TextBox中
        /// </summary>
        /// <param name="objpara"></param>
        public void GetRemotePathToTextBox(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                // Para.Para has the form "<from>[2*sp*2]<to>[1*sp*1]<names>", where to is
                // "host,port". For "x[2*sp*2]$txtIp,9000[1*sp*1]txtPath" the dialog gets txtIp's
                // trimmed text as ip and "9000" as port, and its result fills txtPath. A missing
                // part makes an index throw, which the catch shows.
                string[] paraparts = subpara.Para.ToString().Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
                string[] parasource = paraparts[0].Trim().Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                string srctxt = paraparts[1].Trim();
                string[] srclist = srctxt.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries); ;

                string fromstr = parasource[0].Trim();
                string[] fromlist = fromstr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                string tostr = parasource[1].Trim();
                string[] tolist = tostr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries); ;

                Hashtable ht = (Hashtable)subpara.HtObject;
                for (int i = 0; i < srclist.Length; i++)
                {
                    TextBox textbox = (TextBox)ht[srclist[i].Trim()];
                    RemoteDirForm remote = new RemoteDirForm();
                    string ipstr = "";
                    // A leading "$" marks an indirect host: the rest is a control name resolved
                    // through GetCtlText when the handler runs, so the host comes from whatever
                    // that control holds at that moment.
                    if (tolist[0].Trim().Substring(0, 1) == "$")
                        ipstr = GetCtlText(ht, tolist[0].Trim().Substring(1).Trim());
                    else
                        ipstr = tolist[0].Trim();
                    remote.ip = ipstr;
                    remote.port = tolist[1].Trim();
                    // ShowDialog blocks until the RemoteDirForm closes; its pathlist is read
                    // afterwards, and only the first path is used here.
                    remote.ShowDialog();
                    // An empty pathlist clears the box rather than keeping its old text.
                    if (remote.pathlist.Count > 0)
                    {
                        textbox.Text =remote.pathlist[0].ToString().Trim();
                    }
                    else
                        textbox.Text = "";
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "信息提示");
            }
        }

        /// <summary>
        /// 将远程服务器上路径列表添加到listBox中
        /// </summary>
        /// <param name="objpara"></param>
        public void GetRemotePathListToListBox(funInterfPara objpara)
        {
            try
            {
                funInterfSubPara subpara = objpara.Para;//通用输入参数定义
                // Same parameter format as GetRemotePathToTextBox, but every returned path goes
                // into the target list box.
                string[] paraparts = subpara.Para.ToString().Split(new string[] { "[1*sp*1]" }, StringSplitOptions.RemoveEmptyEntries);
                string[] parasource = paraparts[0].Trim().Split(new string[] { "[2*sp*2]" }, StringSplitOptions.RemoveEmptyEntries);
                string srctxt = paraparts[1].Trim();
                string[] srclist = srctxt.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries); ;

                string fromstr = parasource[0].Trim();
                string[] fromlist = fromstr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                string tostr = parasource[1].Trim();
                string[] tolist = tostr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries); ;

                Hashtable ht = (Hashtable)subpara.HtObject;
                for (int i = 0; i < srclist.Length; i++)
                {
                    ListBox listbox = (ListBox)ht[srclist[i].Trim()];
                    RemoteDirForm remote = new RemoteDirForm();
                    string ipstr = "";
                    if (tolist[0].Trim().Substring(0,1)=="$")
                        ipstr = GetCtlText(ht, tolist[0].Trim().Substring(1).Trim());
                    else
                        ipstr=tolist[0].Trim();
                    remote.ip = ipstr;
                    remote.port = tolist[1].Trim();
                    remote.ShowDialog();
                    // The list is cleared after the dialog in every case, so an empty result
                    // leaves it empty rather than keeping earlier paths.
                    listbox.Items.Clear();
                    if (remote.pathlist.Count > 0)
                    {
                        for (int j = 0; j < remote.pathlist.Count; j++)
                        {
                            listbox.Items.Add(remote.pathlist[j].ToString().Trim());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "信息提示");
            }
        }

    }
}
