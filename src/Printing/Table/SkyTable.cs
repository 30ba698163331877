/*
 * Holds a table of string rows whose columns are named by Fields, and offers ways to build it,
 * read it and show it. Rows are SkyList objects made against this table's Fields. They are created
 * blank by GetNewList, filled by caller callbacks in the delegate-based constructor, or copied
 * from a DataTable by ForDataTable. Indexers read a whole column, a whole row or one cell, and
 * give null or an empty string when the row number is past the end. GetTree turns the rows into a
 * WinForms TreeNode hierarchy, GeTables splits the rows into one-row tables, and ClearBodyTable
 * empties nested bodyTable lists recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
namespace Printing.Table
{
    //表格
    public class SkyTable 
    {
        public string Name;
        /// <summary>
        /// 索引字段名称
        /// </summary>
        public string indexFieldName;
        /// <summary>
        /// 标题
        /// </summary>
        public SkyList Fields;
        /// <summary>
        /// Last dot-separated segment of Name, so "a.b.c" gives "c"; a name without dots is
        /// returned whole.
        /// </summary>
        public string Name简 { get { return Name.Split('.')[Name.Split('.').Length - 1]; } }
        /// <summary>
        /// 实表具体数据
        /// </summary>
        public List<SkyList> Rows;

        /// <summary>
        /// Field names whose values GetTree joins to label each row node.
        /// </summary>
        public List<string> titleFields;
        /// <summary>
        /// 返回指定字段名称的值
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public SkyList this[string name]
        {
            get
            {
                // Builds a new column list on each call by reading the named field from every row
                // in order; with no rows, the list holds only its name.
                SkyList list = new SkyList();
                list.name = name;
                for (int i = 0; i < Rows.Count; i++)
                {
                    list.dats.Add(Rows[i][name]);
                }
                return list;

            }
        }
        public SkyList this[int p]
        {
            get
            {
                // A row number at or past Rows.Count yields null.
                if (p < Rows.Count)
                    return Rows[p];
                else
                    return null;
            }
        }
        public string this[string name, int p]
        {
            get
            {
                // Same cell lookup as the [int, string] indexer with the arguments swapped; a row
                // number at or past Rows.Count yields an empty string.
                if (p < Rows.Count)
                    return Rows[p][name];
                 else
                     return "";
            }
        }
        public string this[int p, string name]
        {
            get
            {
                if (p < Rows.Count)
                    return Rows[p][name];
                else
                    return "";

            }
        }
        /// <summary>
        /// Search text: GetTree paints row nodes red when their label contains it, and passes it to
        /// each row for its child nodes.
        /// </summary>
        public string keyText;

        /// <summary>
        /// Recursive: each entry in each row's bodyTable clears its own nested lists first, then
        /// the row's bodyTable list is emptied.
        /// </summary>
        public void ClearBodyTable()
        {
            foreach (var item in Rows)
            {
                foreach (var item2 in item.bodyTable)
                {
                    item2.ClearBodyTable();
                }
                item.bodyTable.Clear();
            }
        }
        /// <summary>
        /// 返回强类型表格
        /// </summary>
        /// <returns></returns>
        public List<SkyTable> GeTables(){
            // Makes one table per row, each with this table's Name, Fields and indexFieldName;
            // titleFields and keyText start fresh in the new tables.
            List<SkyTable> tabs = new List<SkyTable>();
            foreach (var item in Rows)
            {
                SkyTable tab = new SkyTable (Name);
                tab.Fields = Fields;
                tab.indexFieldName = indexFieldName;
                tab.Rows.Add(item);
                tabs.Add(tab);
            }
            return tabs;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SkyTable()
        {

            Fields = new SkyList();
            Rows = new List<SkyList>();
            titleFields = new List<string>();
        }
        public SkyTable(string name){
            Name = name;
            Fields = new SkyList(); 
            Rows = new List<SkyList>();
            titleFields = new List<string>();
        }
        public delegate List<string> FieldsFun();
        public delegate void ValuesFun(int p, SkyList list);
        public delegate void ValuesFun2(int p, SkyList list,List<SkyList> list2);
        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="rowCout">几行数据</param>
        /// <param name="fielFun">几个列字段</param>
        /// <param name="valFun">字段对应的值函数</param>
        public SkyTable(int rowCout, FieldsFun fielFun, ValuesFun2 valFun,string tableName="",int pageSize=-1)
        {
            Fields = new SkyList();
            Rows = new List<SkyList>();
            titleFields = new List<string>();
            Name = tableName;
            // Fields must be set before any row is made, because GetNewList sizes each blank row
            // by Fields.Count.
            Fields.dats = fielFun();
            SkyList title = new SkyList();
            title.Fields = Fields;
            title.table = this;
            for (int i = 0; i < rowCout; i++)
            {
                SkyList list = GetNewList();
                List<SkyList> list2 = new List<SkyList>();
                // The callback fills row i in place and may add extra rows to list2, which are
                // stored right after it, so Rows.Count can exceed rowCout.
                valFun(i, list, list2);
                Rows.Add(list);
                Rows.AddRange(list2);
            }

            // Pads with blank rows up to pageSize. For example, rowCout 3 with no extra rows and
            // pageSize 10 adds 7 blank rows; a table already at or above pageSize is left
            // unchanged.
            if(pageSize>0){
                if (pageSize > Rows.Count)
                {
                    for (int i = Rows.Count; i < pageSize; i++)
                    {
                        SkyList list = GetNewList();
                            Rows.Add(list);
                       
                    }
                }
             
            }
            
        }
        /// <summary>
        /// Creates a row holding one empty string per field, tied to this table's Fields and to
        /// this table.
        /// </summary>
        public SkyList GetNewList()
        {
            List<string> s = new List<string>();
            for (int i = 0; i < Fields.Count; i++)
            {
                s.Add("");
            }
            return new SkyList(Fields, s, this);
        }
        /// <summary>
        /// 创建treeNode
        /// </summary>
        /// <param name="img"></param>
        /// <param name="img1"></param>
        /// <param name="img2"></param>
        /// <returns></returns>
        public TreeNode GetTree(int img, int img1, int img2)
        {
            TreeNode tree = new TreeNode(Name简,img,img);
            for (int i = 0; i < Rows.Count; i++)
            {
                string name = "";
                for (int a = 0; a < titleFields.Count; a++)
                {
                    // Each title value is followed by " - ", so titleFields Code and Title with
                    // values 01 and Pen give the label "01 - Pen - "; with no titleFields, the
                    // label is empty.
                    name += Rows[i][titleFields[a]] +@" - ";
                }
                TreeNode node = new TreeNode(name, img1,img1);
                if(keyText!=null&&keyText!=""&& node.Text.Contains(keyText)){
                    node.ForeColor= System.Drawing.Color.Red;
                }
                // img is used for the root and img1 for row nodes, while img2 is handed to each
                // row for its own child nodes.
                node.Nodes.AddRange(Rows[i].GetTreeNode(img2, keyText, true).ToArray());
                tree.Nodes.Add(node);

            }
            return tree;
        }

   

        #region 静态构造
        /// <summary>
        /// 根据datatable创建表格
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static SkyTable ForDataTable(DataTable ds)
        {
            SkyTable table;
            // Whitespace-only names use the parameterless constructor, but the raw TableName is
            // stored as Name in either case.
            if (ds.TableName.Trim() == "")
            {
                table = new SkyTable();
            }
            else
            {
                table = new SkyTable(ds.TableName);
            }

            table.Name = ds.TableName;
            for (int i = 0; i < ds.Columns.Count; i++)
            {
                string[] s = ds.Columns[i].ColumnName.Split(new char[] { '.' });
                // Keeps only the part after the last dot, so a column "Orders.Date" becomes the
                // field "Date".
                string name = s[s.Length - 1];
                table.Fields.dats.Add(name);


            }
            table.Fields.table = table;
            for (int i = 0; i < ds.Rows.Count; i++)
            {
                List<string> s = new List<string>();
                // Cells are read by column position j, which lines up because one field was added
                // per column above.
                for (int j = 0; j < table.Fields.Count; j++)
                {
                    string st;
                    if (ds.Rows[i][j] is DateTime)
                    {
                        DateTime t = (DateTime)ds.Rows[i][j];
                        if (t.Hour == 0 && t.Minute == 0)
                        {
                            // A value at exactly midnight is treated as a plain date and written
                            // as year.month.day, with month and day padded to two digits; any
                            // other time uses DateTime.ToString, whose format follows the current
                            // culture.
                            if (t.Second == 0 && t.Millisecond == 0)
                                st = string.Format("{0}.{1:00}.{2:00}", t.Year, t.Month,t.Day);
                            else
                                st = t.ToString();
                        }
                        else
                        { st = t.ToString(); }
                    }
                    else
                        st = ds.Rows[i][j].ToString();
                    // Non-date cells are converted with ToString, so a DBNull cell becomes an
                    // empty string.
                    s.Add(st);
                }
                // Each row shares table.Fields and points back to the new table.
                table.Rows.Add(new SkyList(table.Fields, s, table));
            }

            return table;
        }
        #endregion
    }
}
