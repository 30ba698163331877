/*
 * Wraps a DataRow so its columns can be read as strings, turned into label entries, or turned into
 * ZDdat field lists carrying CADCode.XdataValue. Every accessor walks row.Table.Columns in table
 * order and reads each value through GetNameValue, which returns an empty string for a column the
 * table lacks. The label data behind Lab is built once, on first read, from every column.
 * RowBundle pairs a list of these rows with an ObjDat.
 */
using CoreSYS2;
using SkyGIS.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace RowData.Export
{
    /// <summary>
    /// 地类图斑类
    /// </summary>
    public class RowBundle
    {
        public List<RowObj> refObjs;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned from outside.
        /// </summary>
        public ObjDat cadObj;
        public RowBundle(List<RowObj> refObjs)
        {
            this.refObjs = new List<RowObj>();
            this.refObjs = refObjs;
        }
    }
    /// <summary>
    /// 可以代表一行数据,与对应一批图形实体
    /// </summary>
    public class RowObj
    {
        //参考数据
        public DataRow row;
        public int index;

        //输出标注相关
        private AreaReport3 _lab;
        public string temText;
        public string temText2;
        //本行的标注信息
        public AreaReport3 Lab
        {
            get
            {
                // Lazy build: the first read fills _lab and later reads reuse it; if row data
                // changes afterwards, ReadDatLab must be called again to refresh it.
                if (_lab == null)
                {
                    ReadDatLab();
                }
                return _lab;
            }
        }
        /// <summary>
        /// Read-only lookup by column name; a missing column yields "" rather than throwing.
        /// </summary>
        public string this[string name]
        {
            get
            {
                return GetNameValue(name);
            }
        }
        /// <summary>
        /// 是否存在某个字段名称
        /// </summary>
        public bool HasColumn(string name)
        {
            if (row.Table.Columns.Contains(name))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 从行中读取标注信息
        /// </summary>
        public void ReadDatLab()
        {
            _lab = new AreaReport3();
            List<string> names = GetZDnames();
            List<string> values = GetZDvalues();
            // names[i] and values[i] line up because both lists walk the same columns in the same
            // order.
            for (int i = 0; i < names.Count; i++)
            {
                _lab.dats.Add(new DataLabel(names[i], values[i], false));
            }
        }
        /// <summary>
        /// 返回行的所有字段名称
        /// </summary>
        public List<string> GetZDnames()
        {
            List<string> result = new List<string>();
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                result.Add(row.Table.Columns[i].ColumnName);
            }
            return result;
        }
        /// <summary>
        /// 返回行的所有字段值
        /// </summary>
        public List<string> GetZDvalues()
        {
            List<string> result = new List<string>();
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                result.Add(GetNameValue(row.Table.Columns[i].ColumnName)) ;
            }
            return result;
        }
        /// <summary>
        /// 返回图斑字段集合
        /// </summary>
        /// <param name="NoZD">不要的字段名称</param>
        /// <returns></returns>
        public List<ZDdat> GetZdDats( params string[] NoZD)
        {
            List<ZDdat> result = new List<ZDdat>();
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                string name = row.Table.Columns[i].ColumnName;
                // Exact match against the excluded names; with no arguments every column is kept.
                if (NoZD.Where(t => t == name).Count() == 0)
                {
                    string value = GetNameValue(name);
                    result.Add(new ZDdat(name, CADCode.XdataValue, value, 0));
                }
            }
            return result;
        }
        //将一个字段名称转换为数据库中带下划线的格式名称
        public string ResolveColumnName(string name)
        {
            string newName = name;
            //获取所有需要转换的字段
            List<string> names=new List<string>();
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
               string zdname= row.Table.Columns[i].ColumnName;
               names.Add(zdname);
            }
            // Appends an underscore only when the name already exists as a column, e.g. an
            // existing column "A" gives "A_" while an unknown "B" comes back unchanged.
            if(names.Where(t=>t==name).Count()!=0)
            {
                newName =name+"_";
            }
            return newName;
        }
     
        /// <summary>
        /// 返回图斑字段集合
        /// </summary>
        /// <param name="names">需要的字段名称</param>
        /// <returns></returns>
        public List<ZDdat> GetZdDatsForZD(params string[] names)
        {
            List<ZDdat> result = new List<ZDdat>();
            // Output follows table column order, not the order of names; requested names with no
            // matching column are skipped, and a name passed twice still gives one entry.
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                string name = row.Table.Columns[i].ColumnName;
                if (names.Where(t => t == name).Count() != 0)
                {
                    string value = GetNameValue(name);
                    result.Add(new ZDdat(name, CADCode.XdataValue, value, 0));
                }
            }
            return result;
        }
        /// <summary>
        /// 获取行的单个字段名
        /// </summary>
        public string GetNameValue(string name)
        {
            if (HasColumn(name))
            {
                // A DBNull value turns into an empty string here, so null and missing fields look
                // the same to callers.
                return row[name].ToString();
            }
            return "";
        }
        /// <summary>
        /// 代表表中的一行
        /// </summary>
        public RowObj(DataRow row)
        {
            // Every member dereferences row.Table, so the row passed here must be non-null and
            // attached to a table.
            this.row = row;
        }
    }
}
