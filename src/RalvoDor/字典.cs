/*
 * Holds a named dictionary of items, each with a code, a name and an explanation, and presents it
 * in several shapes. Names and Codes project the item list, the lookups scan it for the first item
 * matching a name or code, GetTable builds a three-column DataTable, GetDatsText flattens it into
 * one "@"-separated string, and GetNode wraps the dictionary in a WinForms tree node. Every
 * instance member reads dats, so it must be assigned before any of them runs; the static GetTable
 * works on whatever list it is given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace RalvoDor
{
    /// <summary>
    /// 通用字典类
    /// </summary>
    public class 字典
    {
        /// <summary>
        /// 字典唯一名称
        /// </summary>
        public string 名称;
        /// <summary>
        /// 字典字段代码,复合字段需要同时选择该代码的字段数依次与值匹配
        /// 例如：站场:线名,股道,内外方;则站名&非连接&内方，是站场这条规则
        /// </summary>
        public string 字段代码;
        /// <summary>
        /// 说明
        /// </summary>
        public string 说明;

        /// <summary>
        /// Item order here sets the order of every projection, and the lookups return the earliest
        /// match when names or codes repeat.
        /// </summary>
        public List<字典项> dats;

        /// <summary>
        /// 名称集合
        /// </summary>
        public List<string> Names
        {
            get
            {
                List<string> names = new List<string>();
                for (int i = 0; i < dats.Count; i++)
                {
                    字典项 dat= dats[i];
                    if (dat.名称 != null)
                    {
                        names.Add(dat.名称);
                    }
                }
                return names;
            }
        }

        /// <summary>
        /// 编码集合
        /// </summary>
        public List<string> Codes
        {
            get
            {
                List<string> names = new List<string>();
                for (int i = 0; i < dats.Count; i++)
                {
                    字典项 dat = dats[i];
                    // The test is on the name, the same as in Names, so both lists have the same
                    // length and order and the code at an index pairs with the name at that index.
                    if (dat.名称 != null)
                    {
                        names.Add(dat.编码);
                    }
                }
                return names;
            }
        }

        /// <summary>
        /// 通过名称查找存储字典
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public 字典项 GetObj_Name(string name)
        {
            foreach (字典项 dat in dats)
            {
                // Plain == comparison, so matching is case-sensitive, and a null name argument
                // matches the first item whose name is null.
                if (dat.名称 == name) return dat;
            }
            // Returns null when nothing matches, including for an empty list.
            return null;
        }

        /// <summary>
        /// 通过编码查找存储字典
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public 字典项 GetObj_Code(string code)
        {
            foreach (字典项 dat in dats)
            {
                if (dat.编码 == code) return dat;
            }
            return null;
        }
        /// <summary>
        /// 通过精确名称查找存储字典
        /// </summary>
        /// <returns></returns>
        public 字典项 GetObj_NameFine(string nameKey)
        {
            foreach (字典项 dat in dats)
            {
                if (dat.名称 == nameKey) return dat;
            }
            return null;
        }

        /// <summary>
        /// 转出字典数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetTable()
        {
            DataTable dt = new DataTable("");
            dt.Columns.Add("编码");
            // The dictionary's own name heads the name column, so the table shows which dictionary
            // it came from.
            dt.Columns.Add(名称);
            dt.Columns.Add("备注说明");
            for (int i = 0; i < dats.Count; i++)
            {
                dt.Rows.Add(dats[i].编码, dats[i].名称, dats[i].说明);
            }
            return dt;
        }

        /// <summary>
        /// 输出流程记录集
        /// </summary>
        /// <param name="zds"></param>
        /// <returns></returns>
        static public DataTable GetTable(List<字典项> zds,string name)
        {
            DataTable tb = new DataTable("");
            tb.Columns.Add("编码");
            // Same layout as the instance GetTable, with the header supplied by the caller.
            tb.Columns.Add(name);
            tb.Columns.Add("备注说明");
            for (int i = 0; i < zds.Count; i++)
            {
                tb.Rows.Add(zds[i].编码,zds[i].名称,zds[i].说明);
            }
            return tb;
        }

        /// <summary>
        /// 输出字典数据文本
        /// </summary>
        /// <returns></returns>
        public string GetDatsText()
        {
            StringBuilder sb = new StringBuilder();
            string text;
            for (int i = 0; i < dats.Count; i++)
            {
                字典项 dat = dats[i];
                text = "";
                // A null field formats as empty, so an item {A, 甲, null} becomes "A,甲,".
                text += string.Format("{0},{1},{2}",dat.编码,dat.名称,dat.说明);
                text = text.Trim();
                sb.Append(text);
                // The separator goes only between items, so two items give "A,甲,x@B,乙," and an
                // empty list gives "".
                if (i != dats.Count - 1) sb.Append("@");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 输出节点
        /// </summary>
        /// <returns></returns>
        public TreeNode GetNode()
        {
            // Image index 0 is used for both the normal and the selected state.
            TreeNode node = new TreeNode(this.名称, 0, 0);
            // Tag keeps the dictionary itself, so tree event handlers can get it back from the
            // node.
            node.Tag = this;
            return node;
        }
    }
}
