/*
 * Keeps a catalogue of building and facility entries built from a code table, and answers lookups
 * and tree-menu requests against it. 默认 reads My\code.txt from the plugin directory into the
 * static code list. 初始化 turns each code into an entry typed as house, attachment or other
 * facility, and initZD indexes the entries by code. Name, description and Is checks go through
 * Get取建筑物, which builds that index on demand. GetNode filters a category by keyword and groups it
 * into TreeNode menus by annotation text and area flag.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace RalvoDor
{
    [System.Serializable]
    public class jz建筑
    {
        public string zj_fw_fontName;
        public string zj_fw_fontSize;
        /// <summary>
        /// Master list of entries. The category methods below filter it on every call and return
        /// new lists that hold the same entry objects.
        /// </summary>
        public List<jzw建筑物> qb全部 = new List<jzw建筑物>();
        /// <summary>
        /// Code index filled by initZD. If qb全部 changes after the index is built, the index is not
        /// rebuilt automatically, because Get取建筑物 rebuilds it only while it is empty.
        /// </summary>
        Dictionary<string, jzw建筑物> dic2 = new Dictionary<string, jzw建筑物>();
        /// <summary>
        /// Static, so it is shared by every instance. ReadCode and 默认 replace it, and 初始化 reads it.
        /// </summary>
        public static List<Code> code = new List<Code>(); //初始化代码表
        #region  自定义【必须】 
        // 是否包含
        public  bool 是否包含(string code1, string code2)
        {
            //依据具体情况二次开发
            return code1 == code2;
        }

        public  List<jzw建筑物> fw房屋()
        {
            return qb全部.Where(t => t.lx类型 == jzwType.房屋).ToList();
        }
        public  List<jzw建筑物> fs附属()
        {
            return qb全部.Where(t => t.lx类型 == jzwType.房屋附属).ToList();
        }

        public  List<jzw建筑物> qt其他()
        {
            return qb全部.Where(t => t.lx类型==jzwType.其他设施).ToList();
        }
        public  List<jzw建筑物> qt非建筑物()
        {
            return qb全部.Where(t => t.lx类型 == jzwType.非建筑物).ToList();
        }
        /// <summary>
        /// Returns the first entry, in list order, whose annotation text equals 注记 exactly, or null
        /// if no entry matches.
        /// </summary>
        public jzw建筑物 zjqdx注记取对象(string 注记)
        {
            foreach (jzw建筑物 c in qb全部)
            {
                if (c.zjwb注记文本 == 注记)
                {
                    jzw建筑物 t = c.copy();
                    // Keeps only the part before the first comma, so "141111,141112" becomes
                    // "141111". A code without a comma stays whole.
                    t.dm代码 = t.dm代码.Split(',')[0];
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts from an empty dictionary. When codes repeat, the first entry in qb全部 wins and
        /// later ones are skipped. A null code makes Add throw.
        /// </summary>
        public void initZD()
        {
            dic2 = new Dictionary<string, jzw建筑物>();
            foreach (jzw建筑物 c in qb全部)
            {
                if (!dic2.ContainsKey(c.dm代码))
                {
                    dic2.Add(c.dm代码, c);
                }
            }
        }
        public jzw建筑物 Get取建筑物(string code)
        {
            // Covers a catalogue whose entries are present but whose index was never built.
            if (dic2.Count == 0 && qb全部.Count > 0)
            {
                initZD(); // 读回的库还没有建索引
            }
            jzw建筑物 temp = null;
            // An unknown code leaves temp null. A null code makes TryGetValue throw
            // ArgumentNullException.
            dic2.TryGetValue(code, out temp);
            return temp;
        }

        /// <summary>
        /// For code "141101" whose entry is named X, this returns "X(141101)".
        /// </summary>
        public string Get建筑物描述(string code)
        {
            string name = Get代码转名称(code);
            // An empty code returns only the name, which is "未知名称" unless some entry is indexed
            // under the empty code.
            if (code == "")
            {
                return name;
            }
            return string.Format("{0}({1})", name, code);
        }

        public  string Get代码转名称(string code)
        {
            jzw建筑物 wi = Get取建筑物(code);
            if (wi != null)
            {
                return wi.mc名称;
            }
            return "未知名称";
        }
        public  bool Is是否房屋(string code)
        {
            jzw建筑物 wi = null;
            // wi is fetched only when i is 0, and every pass tests that same object, so the answer
            // comes from one lookup. The same pattern appears in the Is methods below.
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    wi = Get取建筑物(code);
                }
                if (wi == null)
                {
                    return false;
                }
                if (wi.lx类型 == jzwType.房屋)
                {
                    return true;
                }
            }
            return false;
        }
        public  bool Is是否附属(string code)
        {
            jzw建筑物 wi = null;
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    wi = Get取建筑物(code);
                }
                if (wi == null)
                {
                    return false;
                }
                if (wi.lx类型 == jzwType.房屋附属)
                {
                    return true;
                }
            }
            return false;
        }
        public  bool Is是否其他(string code)
        {
            jzw建筑物 wi = null;
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    wi = Get取建筑物(code);
                }
                if (wi == null)
                {
                    return false;
                }
                if (wi.lx类型 == jzwType.其他设施)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Houses and attachments report their own area flag. Other types and unknown codes give
        /// false.
        /// </summary>
        public  bool Is是否计算面积(string code)
        {
            jzw建筑物 wi = null;
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    wi = Get取建筑物(code);
                }
                if (wi == null)
                {
                    return false;
                }
                if (wi.lx类型 == jzwType.房屋)
                {
                    return wi.sfjsmj是否计算面积;
                }
                if (wi.lx类型 == jzwType.房屋附属)
                {
                    return wi.sfjsmj是否计算面积;
                }
            }
            return false;
        }
        /// <summary>
        /// Works like Get代码转名称, but an unknown code gives "" so callers can test for it.
        /// </summary>
        public  string Get代码转名称SX(string code)
        {
            jzw建筑物 wi = Get取建筑物(code);
            if (wi != null)
            {
                return wi.mc名称;
            }
            return "";
        }

        public  List<TreeNode> GetNode非建筑物(int img, ContextMenuStrip menu, string key = "")
        {

            // The title replaces the text of the first group node GetNode returns. That node is 按码
            // when no entry carries annotation text.
            return GetNode(qt非建筑物(), img, menu, "其它", key);
        }

        public  List<TreeNode> GetNode房屋(int img, ContextMenuStrip menu, string key = "")
        {

            return GetNode(fw房屋(), img, menu, "", key);
        }
        public  List<TreeNode> GetNode附属(int img, ContextMenuStrip menu, string key = "")
        {

            return GetNode(fs附属(), img, menu, "", key);
        }
        public  List<TreeNode> GetNode其他(int img, ContextMenuStrip menu, string key = "")
        {

            return GetNode(qt其他(), img, menu, "附属物", key);
        }
        /// <summary>
        /// 【20210430】
        /// 09:57  这样会导致菜单分类；
        /// </summary>
        /// <param name="dats"></param>
        /// <param name="img"></param>
        /// <param name="menu"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public  List<TreeNode> GetNode(List<jzw建筑物> dats, int img, ContextMenuStrip menu, string title = "", string key = "")
        {
            // Two top groups: 按注 holds entries with annotation text, 按码 holds entries without it.
            // Each group can split further into counted and not-counted area.
            var tn按注 = new TreeNode("按注", 0, 0);

            var tn计入_isZh = new TreeNode("按注_计入面积", 0, 0);
            var tn不计入_isZh = new TreeNode("按注_不计入面积", 0, 0);
            var tn按码 = new TreeNode("按码", 0, 0);
            var tn计入 = new TreeNode("按码_计入面积", 0, 0);
            var tn不计入 = new TreeNode("按码_不计入面积", 0, 0);
            //有两个条件：
            List<jzw建筑物> isJ_isZh = new List<jzw建筑物>();
            List<jzw建筑物> notJ_isZh = new List<jzw建筑物>();
            List<jzw建筑物> isJ_code = new List<jzw建筑物>();
            List<jzw建筑物> notJ_code = new List<jzw建筑物>();

            foreach (var item in dats)
            {
                bool isFind = false;
                // A blank or whitespace-only key accepts every entry. Otherwise the key must
                // occur, case-sensitively, in the code, name, short name or annotation text.
                if (key.Trim() != "")
                {
                    if (item.dm代码.Contains(key) ||
                        item.mc名称.Contains(key) ||
                        item.jc简称.Contains(key) ||
                        item.zjwb注记文本.Contains(key))
                    {
                        isFind = true;
                    }
                }
                else
                {
                    isFind = true;
                }
                if (isFind)
                {
                    if (item.sfjsmj是否计算面积 == true)
                    {
                        //按注
                        if (item.zjwb注记文本 != "")
                        {
                            isJ_isZh.Add(item);
                        }
                        else //按码  
                        {
                            isJ_code.Add(item);
                        }

                    }
                    else
                    {
                        //按注
                        if (item.zjwb注记文本 != "")
                        {
                            notJ_isZh.Add(item);
                        }
                        else //按码
                        {
                            notJ_code.Add(item);
                        }
                    }
                }

            }

            var xoo1 = jzw建筑物.GetNodes(isJ_isZh, img, menu);
            var xoo2 = jzw建筑物.GetNodes(notJ_isZh, img, menu);
            var xoo3 = jzw建筑物.GetNodes(isJ_code, img, menu);
            var xoo4 = jzw建筑物.GetNodes(notJ_code, img, menu);
            //1000. 四种层级目录

            if (xoo1.Count > 0 && xoo2.Count > 0)
            {
                tn计入_isZh.Nodes.AddRange(xoo1.ToArray());
                tn不计入_isZh.Nodes.AddRange(xoo2.ToArray());
                tn按注.Nodes.Add(tn计入_isZh);
                tn按注.Nodes.Add(tn不计入_isZh);

            }
            else
            {
                if (xoo1.Count > 0)
                {
                    tn按注.Nodes.AddRange(xoo1.ToArray());
                }
                if (xoo2.Count > 0)

                {
                    tn按注.Nodes.AddRange(xoo2.ToArray());
                }
            }

            if (xoo3.Count > 0 && xoo4.Count > 0)
            {
                tn计入.Nodes.AddRange(xoo3.ToArray());
                tn不计入.Nodes.AddRange(xoo4.ToArray());
                tn按码.Nodes.Add(tn计入);
                tn按码.Nodes.Add(tn不计入);
            }
            else
            {
                if (xoo3.Count > 0)
                {
                    tn按码.Nodes.AddRange(xoo3.ToArray());
                }
                if (xoo4.Count > 0)
                {
                    tn按码.Nodes.AddRange(xoo4.ToArray());
                }
            }

            // Groups with no children are left out, so the result holds zero, one or two nodes.
            var yn = new List<TreeNode>();
            if (tn按注.Nodes.Count > 0)
            {
                yn.Add(tn按注);
            }
            if (tn按码.Nodes.Count > 0)
            {
                yn.Add(tn按码);
            }
            if (title != "" && yn.Count > 0)
            {
                yn[0].Text = title;
            }
            return yn;
        }
        public  void ReadCode()
        {
            // Carriage returns are removed before splitting on newlines, so CRLF and LF files give
            // the same lines.
            string[] list = File.ReadAllText(Path.Combine(AppHost.PluginPaths.插件目录, "My", "code.txt"), Encoding.UTF8)
                  .Replace("\r", "")
                  .Split('\n');
            code = new List<Code>();
            for (int i = 0; i < list.Length; i++)
            {
                Code tp = new Code(list[i]);
                // Lines whose parsed code comes out empty are skipped.
                if (tp.code != "")
                {
                    code.Add(tp);
                }
            }
        }
        /// <summary>
        /// 默认的库：有插件目录下的 My\code.txt（CASS 码表）时读它，再由码表初始化，建好索引。
        /// </summary>
        public static jz建筑 默认()
        {
            var jz = new jz建筑();
            if (File.Exists(Path.Combine(AppHost.PluginPaths.插件目录, "My", "code.txt")))
            {
                jz.ReadCode();
            }
            else
            {
                // Without the file, the shared list is emptied, so 初始化 adds nothing and the
                // catalogue stays empty.
                code = new List<Code>();
            }
            // initZD must run after 初始化 so that the index covers the new entries.
            jz.初始化();
            jz.initZD();
            return jz;
        }
        public  void 导入默认()
        {


        }

        /// <summary>
        /// Appends to qb全部 without clearing it, so a second call adds duplicates. initZD then keeps
        /// the first copy of each code.
        /// </summary>
        public  void 初始化()
        {
            foreach (Code cd in code)
            {
                jzw建筑物 jc = new jzw建筑物();
                jc.dm代码 = cd.code;
                jc.mc名称 = cd.name;
                jc.jc简称 = cd.name;
                // Every entry starts as single-storey with coefficient "0.4" and annotation text
                // taken from the name. Only houses keep these defaults.
                jc.zjwb注记文本 = DatServices.jq取文本左边(cd.name, 1);
                jc.kllc考虑楼层 = "单层";
                jc.mjxs面积系数 = "0.4";

                // Codes containing this table string get no entry at all.
                if (jc.dm代码.Contains(StringTable.StringTable.GetStringByToken(17544)))
                {
                    continue;
                }

                // The house test runs first, so a code matching "32000" or the table prefix
                // becomes a house whatever later rules say.
                if (DatServices.jq取文本左边(jc.dm代码, 5) == "32000" ||
                    DatServices.jq取文本左边(jc.dm代码, 3) == StringTable.StringTable.GetStringByToken(17560))
                {
                    jc.lx类型 = jzwType.房屋.ToString();
                    qb全部.Add(jc);
                    continue;
                }

                // Prefixes 270, 362 and 260 become attachments unless the name contains "电信信号灯".
                // Every other code becomes an other facility.
                if (!jc.mc名称.Contains("电信信号灯") &&
                    (DatServices.jq取文本左边(jc.dm代码, 3) == "270" ||
                     DatServices.jq取文本左边(jc.dm代码, 3) == "362" ||
                     DatServices.jq取文本左边(jc.dm代码, 3) == "260"))
                {
                    jc.mjxs面积系数 = "1";
                    jc.kllc考虑楼层 = "单层";
                    // Clearing the annotation text puts attachments and other facilities in
                    // GetNode's 按码 group.
                    jc.zjwb注记文本 = "";
                    jc.lx类型 = jzwType.房屋附属.ToString();
                }
                else
                {
                    jc.mjxs面积系数 = "1";
                    jc.kllc考虑楼层 = "单层";

                    jc.zjwb注记文本 = "";
                    jc.lx类型 = jzwType.其他设施.ToString();
                }

                qb全部.Add(jc);
            }
        }
        #endregion
    }
}
