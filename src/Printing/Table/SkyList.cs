/*
 * Holds a row of string values that can be reached by position or by field name. The names come
 * from a second SkyList, Fields, whose values are the field names in the same order. A name lookup
 * asks Fields.GetIndex for the position and then reads or writes dats at that position. Unknown
 * fields read as "", and setters pad dats with "". A row can be rendered as a ';'-joined string, a
 * tooltip, TreeView nodes, a flat name/value parameter list, or a T object filled by reflection.
 * SkyIndex gives the same position and name lookups over a plain string list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Printing.Table
{
    /// <summary>
    /// 索引类，就像一对值。
    /// 例如缺省有编号，代码，名称， 如果获取对于的名称，那么必须 有名称的位置。
    /// </summary>
    public class SkyIndex
    {
        /// <summary>
        /// The constructor replaces this list with the caller's list, so both refer to the same
        /// list object.
        /// </summary>
        public List<string> dats = new List<string>();
        public SkyIndex(List<string> dats)
        {
            this.dats = dats;
        }
        public string this[int index]
        {
            get
            {
                // Both bounds are checked, so any index outside 0..Count-1 reads as "" instead of
                // throwing.
                if (index < dats.Count && index >= 0)
                {
                    return dats[index];
                }
                return "";
            }
        }
        public int this[string name]
        {
            get
            {
                // Linear scan from the front: with duplicates the first position wins and a
                // missing name gives -1, e.g. ["ID","Name"] with "Name" gives 1.
                int i = 0;
                while (true)
                {
                    if (i < dats.Count)
                    {
                        if (dats[i]==name)
                        {
                            return i;
                        }
                        i++;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 列表单类
    /// </summary>
    public partial class SkyList
    {
        public string name = "";                //表的名称
        /// <summary>
        /// Used as a row of field names: the string at position i names the value at position i of
        /// dats, which is how the name indexer, ToolTipText, GetTreeNode and GetSQL pair names with
        /// values.
        /// </summary>
        public SkyList Fields;                  //数据类型
        public List<string> dats = new List<string>();
        public List<SkyTable> bodyTable = new List<SkyTable>();          //表体

        public object tag;   //创建对象时，需要提供一个参数，如PBoxRect的NRect
        public object tag2;

        public SkyTable table;  //用于存放属于哪个表的，不是必须的。

        /// <summary>
        /// Appends one "" per field without clearing, so it sizes an empty row to match Fields; on
        /// a row that already has values, Count grows past the field count. Fields must be set.
        /// </summary>
        public void 根据字段重定义存储空间()
        {
            for (int i = 0; i < Fields.Count; i++)
            {
                dats.Add("");
            }
        }

        public int Count
        {
            get { return dats.Count; }
        }

        public string this[int index]
        {
            get
            {
                if (index < dats.Count)
                {
                    return dats[index];
                }
                return "";
            }
            set
            {
                if (index < dats.Count)
                {
                    dats[index] = value;
                    return;
                }
                else
                {
                    //若索引太大则自动扩展空间。
                    while (index >= dats.Count)
                    {
                        dats.Add("");
                    }
                    // After the loop Count is index+1, e.g. Count 2 and index 4 appends three ""
                    // entries so the assignment lands on position 4.
                    dats[index] = value;
                }
            }
        }

        public string this[string name]
        {
            get
            {
                int index;
                // Without Fields no name can be resolved, so reads give "" and writes are dropped.
                if (Fields == null)
                {
                    return "";
                }
                index = Fields.GetIndex(name);
                if (index == -1)
                {
                    return "";
                }
                if (index < dats.Count)
                {
                    return dats[index];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                int index;
                if (Fields == null)
                {
                    return;
                }
                index = Fields.GetIndex(name);
                if (index == -1)
                {
                    return;
                }
                // An unknown name is ignored above; a known name past the end of dats pads with ""
                // the same way as the integer setter.
                if (index < dats.Count)
                {
                    dats[index] = value;
                    return;
                }
                else
                {
                    while (index >= dats.Count)
                    {
                        dats.Add("");
                    }
                }
                dats[index] = value;
            }
        }
        /// <summary>
        ///  要求Count属性已经修正。
        /// </summary>
        public int GetIndex(string value)
        {
            // Returns the first position whose value equals the string, or -1; called on a Fields
            // list, this maps a field name to its column.
            int index = 0;
            for (index = 0; index <= dats.Count - 1; index++)
            {
                if (dats[index] == value)
                {
                    return index;
                }
            }
            return -1;

        }
        public SkyList()
        {
        }

        /// <summary>
        /// Shares the passed list as dats and leaves tag2 unset; Count is whatever that list holds,
        /// not Fields.Count.
        /// </summary>
        public SkyList(SkyList Fields, List<String> dats, SkyTable table = null, object tag = null)
        {
            this.Fields = Fields;
            this.dats = dats;
            this.tag = tag;
            this.table = table;
        }

        public SkyList Copy(SkyList Fields = null)
        {
            SkyList s = new SkyList();
            // The copy shares this row's dats list, so a write through either row is seen by both;
            // name, tag, tag2 and table are not carried over.
            s.dats = this.dats;
            s.Fields = Fields;
            return s;
        }
        public override string ToString()
        {
            string text = "";
            foreach (var item in dats)
            {
                //检查是否存在空值
                if (item == null)
                {
                    // Null entries print as "Null" so they stay distinct from empty strings.
                    text += "Null;";
                }
                else
                {
                    text += item + ";";
                }
            }
            if (text != "")
            {
                // Drops the trailing ';', e.g. ["a", null, ""] builds "a;Null;;" and returns
                // "a;Null;".
                text = text.Substring(0, text.Length - 1);
            }
            return text;
        }

        public string ToolTipText
        {
            get
            {
                string text = "";
                // One "name:value" line per field; fields past the end of dats show an empty value
                // through the integer indexer.
                for (int index = 0; index < Fields.Count; index++)
                {
                    text = text + string.Format("{0}:", Fields[index]) + this[index] + "\r\n";
                }
                return text;
            }
        }


        public List<TreeNode> GetTreeNode(int img = 0, string key = "", bool isName = true)
        {
            List<TreeNode> ns = new List<TreeNode>();
            for (int i = 0; i < dats.Count; i++)
            {
                string text = dats[i];  //字段值
                // With isName false the node text is the raw value, so a key search matches values
                // only; with it true the field-name prefix is searched too.
                if (Fields[i] != "" & isName)//isName=False为了让code能够索引ID
                {
                    text = Fields[i] + ":" + text;
                }
                TreeNode node = new TreeNode(text, img, img);
                node.ForeColor = System.Drawing.Color.Green;
                // Each node carries the field name as Name, the row as Tag and the whole row's
                // tooltip, so a selected node leads back to its row and column.
                node.Name = Fields[i];

                node.Tag = this;
                node.ToolTipText = ToolTipText;
                //需要检索的字段
                //key 为 ""时，则不进行查找。
                //空值时，text.Contains总是True 
                if (key != null && key != "")
                {
                    // Filtering runs on the final text, e.g. "Name:Tom" matches key "Na" through
                    // the prefix even though the value does not.
                    if (text.Contains(key))
                    {
                        ns.Add(node);
                    }
                }
                else
                {
                    ns.Add(node);
                }
            }
            return ns;
        }

        /// <summary>
        /// 返回一个参数集合，可与(SQL)函数配合，作将它的参数。
        /// </summary>
        public List<object> GetSQL(params string[] noText)
        {
            List<object> objs = new List<object>();
            for (int i = 0; i < Fields.Count; i++)
            {
                // Fields named in noText are skipped; naming one several times has the same
                // effect.
                int count = noText.Where(t => t == Fields[i]).Count();
                if (count == 0)
                {
                    // Adds a flat name, value pair per field, e.g. Fields [ID, Name], values [7,
                    // Tom] and noText "ID" give ["Name", "Tom"].
                    objs.Add(Fields[i]);
                    objs.Add(this[i]);
                }
            }
            return objs;
        }

        /// <summary>
        /// 用于扩展性，必须先从字符串中反射出当中类型，再将它投换为特定的类型。
        /// </summary>
        public T GetObj<T>() where T : new()
        {
            T t = new T();
            // Each public property of T is looked up by name through the string indexer, so a
            // property with no matching field reads as "".
            var pros = t.GetType().GetProperties();
            foreach (var item in pros)
            {
                string name = item.Name;
                string text = this[name];
                string typestr = item.PropertyType.ToString();
                object v = text;
                // Non-empty text is parsed to the property type, and a parse failure throws, e.g.
                // "abc" for an int property.
                if (text != "")
                {
                    if (typestr == "System.Int32")
                    {
                        v = int.Parse(text);
                    }
                    else if (typestr == "System.String")
                    {
                        v = text;
                    }
                    else if (typestr == "System.DateTime")
                    {
                        v = DateTime.Parse(text);
                    }
                    else
                    {
                        v = Convert.ChangeType(text, item.PropertyType);
                    }
                    item.SetValue(t, v);
                }
                else if (typestr == "System.String")
                {
                    // Empty text leaves non-string properties at their default and sets string
                    // properties to "".
                    item.SetValue(t, text);
                }
            }
            return t;
        }
    }
}
