/*
 * Holds one building-type record: its code, name, short name, boundary category, structure, area
 * coefficient, floor flag and label text, plus switches for boundary computation, boundary-line
 * computation and logical-building grouping. Areas come from an ObjDat geometry's area, scaled by
 * the coefficient and, when the floor flag is "是", by the floor count. The boundary category is
 * ranked by its position in deffz2. Records are duplicated field by field through SetCopy and
 * shown in a WinForms tree whose nodes carry the record in their Tag. Both constructors set the
 * same defaults and then call 清除临住房.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;
using System.Xml.Serialization;

namespace RalvoDor
{
    [Serializable]
    public partial class jzw建筑物
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string lx类型;

        /// <summary>
        /// 代码
        /// </summary>
        public string dm代码;
        /// <summary>
        /// 名称
        /// </summary>
        public string mc名称;
        /// <summary>
        /// 简称;
        /// </summary>
        public string jc简称;
        /// <summary>
        /// 从哪些类型建筑物里面取，从逗号隔开
        /// </summary>
        public string 四至类别;
        /// <summary>
        /// 优先级
        /// </summary>
        public static string[] deffz = { jzwOp.jzwMode.M_四至_墙壁内侧, jzwOp.jzwMode.M_四至_墙壁外侧,jzwOp.jzwMode.M_四至_中心线, jzwOp.jzwMode.M_四至_其它, jzwOp.jzwMode.M_四至_共有建筑, jzwOp.jzwMode.M_四至_自有建筑, 
            "界址线（墙壁外侧）","界址线（墙壁内侧）"};
        /// <summary>
        /// 房屋结构
        /// </summary>
        public string 建筑结构;
       
        /// <summary>
        /// 优先级 and both is四至类别key properties search this array, so an entry's index is its priority
        /// and reordering the entries changes the ranking.
        /// </summary>
        public static string[] deffz2 = { jzwOp.jzwMode.M_四至_墙壁内侧, jzwOp.jzwMode.M_四至_墙壁外侧, jzwOp.jzwMode.M_四至_中心线, jzwOp.jzwMode.M_四至_其它, jzwOp.jzwMode.M_四至_共有建筑, jzwOp.jzwMode.M_四至_自有建筑,
            "界址线（墙壁外侧）","界址线（墙壁内侧）"};
        /// <summary>
        /// 是否开启四至运算，否之则开启简略
        /// </summary>
        public bool 开启四至运算;
        /// <summary>
        /// 是否开启界址线类别运算
        /// </summary>
        public bool 开启界址线类别运算;
        /// <summary>
        /// 是否参与归属逻辑幢；
        /// </summary>
        public bool 参与归属逻辑幢;
        /// <summary>
        /// 运算面积系数，如果没有则不处理
        /// </summary>
        public string mjxs面积系数;
        /// <summary>
        /// 考虑楼层
        /// </summary>
        public string kllc考虑楼层;
        /// <summary>
        /// 注记文本
        /// </summary>
        public string zjwb注记文本;
        /// <summary>
        /// 注记文本
        /// </summary>
        public string text
        {
            get
            {
                // Only an empty string falls back to mc名称; any other value, null included, is
                // returned unchanged.
                if (zjwb注记文本 != "") return zjwb注记文本;
                return mc名称;
            }
        }
        /// <summary>
        /// 计算四至类别关键字优先级
        /// </summary>
        /// <param name="j"></param>
        /// <returns></returns>
        public static int 优先级(jzw建筑物 j)
        {
            // Linear search using exact string equality against 四至类别, so the first matching entry
            // wins; for example, a category equal to the entry at index 2 returns 2.
            for (int i = 0; i < deffz2.Length; i++)
            {
                if (deffz2[i] == j.四至类别) return i;
            }
            // A category that matches no entry, including an empty one, gets deffz2.Length (8),
            // which ranks it after every listed keyword.
            return deffz2.Length;
        }
        /// <summary>
        /// 计算占地面积
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public double q占地面积(ObjDat obj)
        {
            // Footprint is the raw geometry area, with no coefficient and no floor count applied.
            return obj.ver.g.Area;
        }
        public double q建筑面积(ObjDat obj, int lc)
        {
            double v = 0;
          

            // The coefficient string is parsed on every call; for example, area 100, coefficient
            // "0.5", lc 3 and 考虑楼层 "是" give 100 × 0.5 × 3 = 150, and any other floor flag gives
            // 50.
            v = obj.ver.g.Area * DatServices.toDouble(mjxs面积系数);
            if (kllc考虑楼层 == "是") v *= lc;

            return v;
        }
        /// <summary>
        /// 是否有四至类别关键字
        /// </summary>
        public bool is四至类别key
        {
            get
            {
                // The property is true when 四至类别 equals at least one entry of deffz2.
                if (deffz2.Where(a => a == 四至类别).Count() == 0) return false;
                return true;
            }
        }
        /// <summary>
        /// 是否有四至类别关键字
        /// </summary>
        public bool is四至类别key_不含墙壁
        {
            get
            {
                // Besides requiring a deffz2 match, this also rejects the literal text "中心线",
                // which is compared separately from the array entries.
                if (deffz2.Where(a => a == 四至类别).Count() == 0 || 四至类别== "中心线") return false;
                return true;
            }
        }
        /// <summary>
        /// 获取所有树节点
        /// </summary>
        /// <param name="jzws"></param>
        /// <returns></returns>
        public static List<TreeNode> GetNodes(List<jzw建筑物> jzws, int img, ContextMenuStrip men)
        {
            var reb = new List<TreeNode>();
            foreach (var jzw in jzws)
            {
                reb.Add(jzw.GetTreeNode(img,men));
            }
            return reb;
        }
        /// <summary>
        /// 是否计算面积
        /// </summary>
        public bool sfjsmj是否计算面积
        {
            get
            {
                // Only an empty string or the literal "不计算面积" turns area calculation off; any
                // other value, null included, reports true.
                if (mjxs面积系数 == "" || mjxs面积系数 == "不计算面积") return false;
                return true;
            }
        }
        public void Set未知()
        {
        }
        /// <summary>
        /// 拷贝属性
        /// </summary>
        /// <returns></returns>
        public jzw建筑物 copy()
        {
            // The parameterless constructor sets the defaults first, and SetCopy then overwrites
            // each field it lists.
            jzw建筑物 ok = new jzw建筑物();
            SetCopy(ok);
            return ok;
        }
        /// <summary>
        /// 把属性拷到某个建筑物
        /// </summary>
        /// <param name="ok"></param>
        public void SetCopy(jzw建筑物 ok)
        {
            // All twelve instance fields declared in this file are copied here; a new field must
            // be added here too, or copies will keep its default.
            ok.lx类型 = lx类型;
            ok.dm代码 = dm代码;
            ok.mc名称 = mc名称;
            ok.jc简称 = jc简称;
            ok.四至类别 = 四至类别;
            ok.建筑结构 = 建筑结构;
            ok.开启四至运算 = 开启四至运算;
            ok.开启界址线类别运算 = 开启界址线类别运算;
            ok.参与归属逻辑幢 = 参与归属逻辑幢;
            ok.mjxs面积系数 = mjxs面积系数;
            ok.kllc考虑楼层 = kllc考虑楼层;
            ok.zjwb注记文本 = zjwb注记文本;
        }
        /// <summary>
        /// 获取节点
        /// </summary>
        /// <returns></returns>

        public TreeNode GetTreeNode(int img=0, ContextMenuStrip menu = null,bool isBody=true)
        {
            TreeNode reb;

            // This check mutates the record: when the short name equals the name, it is blanked,
            // so ToString and later reads see an empty jc简称.
            if (jc简称 == mc名称) jc简称 = "";

            reb = new System.Windows.Forms.TreeNode(ToString(), img, img);
            // The Tag holds a list containing only this record.
            reb.Tag = new List<jzw建筑物> { this };
            // With isBody false, the node has no child detail nodes and no context menu.
            if (isBody)
            {
                reb.Nodes.Add(new TreeNode("代码：" + dm代码, 2, 2));
                reb.Nodes.Add(new TreeNode("名称：" + mc名称, 2, 2));
                reb.Nodes.Add(new TreeNode("注记文本：" + zjwb注记文本, 2, 2));
                reb.Nodes.Add(new TreeNode("面积系数：" + mjxs面积系数, 2, 2));
                reb.Nodes.Add(new TreeNode(string.Format("大类：{0}", 四至类别), 2, 2));

                reb.Nodes.Add(new TreeNode(string.Format("用地边界：{0}", 开启四至运算 ? "是" : "否"), 2, 2));
                reb.Nodes.Add(new TreeNode(string.Format("界址线：{0}", 开启界址线类别运算 ? "是" : "否"), 2, 2));
                reb.ContextMenuStrip = menu;
            }
            return reb;
        }
        /// <summary>
        /// 转字符串
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("编号：{0}；名称：{1}； 简称：{2}； 修正系数：{3}；开启楼层：{4}；注记文本：{5} {6} {7}",
                dm代码,mc名称, jc简称, mjxs面积系数, kllc考虑楼层,zjwb注记文本, 开启四至运算?"(开启四至运算)":"",
                开启界址线类别运算?"(开启界址线类别运算)":"");
        }
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="isVoid">是否是空白构筑物</param>
        public jzw建筑物(bool isVoid)
        {
            // Calling ToString on the string just returns the same value as jzwType.非建筑物, which is
            // "非建筑物".
            lx类型 = jzwType.非建筑物.ToString();

            dm代码 = "";
            mc名称 = "";
            jc简称 = "";
            四至类别 = "";

            建筑结构 = "";
            开启四至运算 = true;
            开启界址线类别运算 = true;
            参与归属逻辑幢 = true;
            mjxs面积系数 = jzwOp.jzwMode.默认面积系数;
            kllc考虑楼层 = "是";
            zjwb注记文本 = "";
            jzw建筑物.清除临住房(this);
            if (isVoid)
            {
                Set未知();
            }
        }
        /// <summary>
        /// 内置
        /// </summary>
        public jzw建筑物()
        {
            // Sets the same defaults as the bool constructor but skips the isVoid branch; copy()
            // creates its new records through this constructor.
            lx类型 = jzwType.非建筑物.ToString();
            dm代码 = "";
            mc名称 = "";
            jc简称 = "";
            zjwb注记文本 = "";
            四至类别 = "";

            建筑结构 = "";
            开启四至运算 = true;
            开启界址线类别运算 = true;
            参与归属逻辑幢 = true;
            mjxs面积系数 = jzwOp.jzwMode.默认面积系数;
            kllc考虑楼层 = "是";
            清除临住房(this);
        }
    }
}
