/*
 * Models one building as a tree node that wraps a CAD object and works out its areas and report
 * entries. Area figures come from an AreaCalculator that is created on first use and then cached.
 * It is seeded with the area coefficient, the floor resolved through the parent chain, and the
 * geometry area. Occupied and building areas are summed over the node and its direct children
 * only. ReportAreaErrors reads Objects, Children and the calculator together to add a summary item
 * with one line per member under a given NodeItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using SkyGIS.Engine.CadDatOp;
using AreaFormulas;
using RalvoDor;
using ParcelLabeling;
using NodeItem = LanriNex.Engine.DatError.NodeItem;

namespace BuildingArea
{
    class BuildingNode
    {
        public BuildingNode Parent;
        AreaCalculator _MJ计算;
        public string Caption = StringTable.StringTable.GetStringByToken(3680);
        public List<BuildingNode> Members = new List<BuildingNode>();
        public List<BuildingNode> Children = new List<BuildingNode>();
        public ObjDat CadObject;
        public List<ObjDat> Objects = new List<ObjDat>();

        public string 建筑结构
        {
            get
            {
                // Read again from the CAD object's full code each time; this string is the lookup
                // key for building definitions elsewhere in this class.
                return CadObject.zd.CASS码_完整;
            }
        }

        public string 楼层
        {
            get
            {
                // A node with a parent takes its floor from the parent, recursively, so only the
                // root node's floor code is ever used.
                if (Parent != null)
                {
                    return Parent.楼层;
                }

                return CadObject.zd.CASS码楼层;
            }
        }

        public string 面积系数
        {
            get
            {
                string 面积系数;
                // The text of the first referenced object wins; any further referenced objects are
                // ignored.
                List<ObjDat> list = CadObject.body.GetObjRef(StringTable.StringTable.GetStringByToken(20556)).objs;
                
                if (list.Count > 0)
                {
                    面积系数 = list[0].zd.Text;
                }
                else
                {
                    // With no referenced object, the coefficient defaults to "1" unless a building
                    // definition found by the full code supplies one.
                    面积系数 = "1";

                    var jzw = AppHost.AppContext.jz建筑.Get取建筑物(CadObject.zd.CASS码_完整);
                    if (jzw != null)
                    {
                        面积系数 = jzw.mjxs面积系数;
                    }
                }

                return 面积系数;
            }
        }

        public bool IsHollow()
        {
            // A null formula counts as not hollow.
            var MJ = GetAreaInfo().GetFormula(1);
            if (MJ != null && MJ.是否镂空) return true;
            return false;
        }

        public AreaCalculator GetAreaInfo()
        {
            // Built only once: changes made later to the coefficient, floor or geometry are not
            // picked up by the cached calculator.
            if (_MJ计算 == null) 
            {
                _MJ计算 = new AreaCalculator(面积系数);
                _MJ计算.Load(this.楼层, this.CadObject.ver.g.Area);
            }
            
            return _MJ计算;
        }

        public string RunFieldLabelScript()
        {
            return this.CadObject.Lab.RunScript(AppHost.AppContext.zrz字段属性标签, "", true, StringTable.StringTable.GetStringByToken(1858));
        }

        public string GetGroupKey()
        {
            string ret = "";
            // When zrzType is not 2, the key is the field-label script output. Otherwise it joins
            // structure and/or floor as the switches allow; with both switches off, every node
            // gets the key "", so all nodes share one group.
            if (AppHost.AppContext.zrzType != 2)
            {
                return ret + RunFieldLabelScript();
            }
            if (AppHost.AppContext.zrz房屋建筑结构相同)
            {
                ret += 建筑结构;
            }
            if (AppHost.AppContext.zrz房屋楼层相同)
            {
                ret += 楼层;
            }
            return ret;
        }

        public double GetBuildingArea()
        {
            return this.GetAreaInfo().建筑面积;
        }

        public double 占地面积
        {
            get
            {
                double ret = 0;

                ret = this.GetAreaInfo().占地面积;
                // Only direct children are added. For example, own 100 plus children of 20 and 30
                // gives 150; grandchildren are not counted.
                foreach (BuildingNode tSG in Children)
                {
                    ret += tSG.GetAreaInfo().占地面积;
                }
                return ret;
            }
        }

        public double GetTotalBuildingArea()
        {
            double ret;
            ret = this.GetBuildingArea();

            foreach (BuildingNode tSG in Children)
            {
                ret += tSG.GetBuildingArea();
            }
            return ret;
        }

        public void ReportAreaErrors(NodeItem n, int ii, NodeItem o)
        {
            ObjDat selx = this.CadObject;

            // This fallback label is kept when no building definition matches the full code.
            string aa = "缺少建筑物和楼层";
            var jzw = AppHost.AppContext.jz建筑.Get取建筑物(selx.zd.CASS码_完整);
            if (jzw != null)
            {
                // The definition's name is used only when its annotation text is empty; the floor
                // code is appended in both cases.
                if (jzw.zjwb注记文本 == "")
                {
                    aa = string.Format("{0}{1}", jzw.mc名称, selx.zd.CASS码楼层);
                }
                else
                {
                    aa = string.Format("{0}{1}", jzw.zjwb注记文本, selx.zd.CASS码楼层);
                }
            }

            List<ObjDat> objs = this.Objects;
            // Objects with equal full codes are grouped, and each group adds its count and name to
            // the message. For example, two objects of one code and one of another give "2A1B".
            List<List<ObjDat>> fzList = DatServices.fz分组<ObjDat>(objs, new DatServices.二参数<ObjDat>((x, y) => x.zd.CASS码_完整 == y.zd.CASS码_完整)).ToList();

            string sMsg = "";
            foreach (List<ObjDat> fzxx in fzList)
            {
                string aa2 = "缺少建筑物和楼层";
                jzw = AppHost.AppContext.jz建筑.Get取建筑物(fzxx[0].zd.CASS码_完整);
                if (jzw != null)
                {
                    aa2 = jzw.mc名称;
                }
                sMsg += (fzxx.Count.ToString() + aa2);
            }

            string sTitle = string.Format(StringTable.StringTable.GetStringByToken(20684), aa, sMsg);
            // The node's own object comes first, ahead of its members, in the summary item's
            // object list.
            List<ObjDat> flyList = new List<ObjDat>() { selx };
            flyList.AddRange(objs);

            NodeItem no = new NodeItem(flyList, n, sTitle + StringTable.StringTable.GetStringByToken(21544) + BoundaryBuilder.FormatNumber(GetTotalBuildingArea()) + "平方米", true);
            no.flyObjs = o.objs;

            string str = "";
            // The ignore marker applies only when the setting is on and the area is zero or less;
            // marked lines are drawn in chocolate.
            if (AppHost.AppContext.zrz忽略不算面积的 && this.GetBuildingArea() <= 0)
            {
                str = "忽略不算面积";
            }

            NodeItem nind = new NodeItem(selx, no, "楼栋:" + str + StringTable.StringTable.GetStringByToken(21588) + aa + ";建筑面积" + BoundaryBuilder.FormatNumber(this.GetBuildingArea()) + "平方米" + ";" + this.GetAreaInfo().Text, true);

            if (str != "")
            {
                nind.SetFontColor(System.Drawing.Color.Chocolate);
            }
            nind.flyObjs = o.objs;

            foreach (List<ObjDat> fzxx in fzList)
            {
                for (int i = 0; i < fzxx.Count; i++)
                {
                    ObjDat fc = fzxx[i];

                    string aa2 = "缺少建筑物和楼层";
                    jzw = AppHost.AppContext.jz建筑.Get取建筑物(fc.zd.CASS码_完整);
                    if (jzw != null)
                    {
                        aa2 = jzw.mc名称;
                    }
                    // Numbering restarts at 1 in each group.
                    aa2 += (i + 1).ToString();

                    // Each object must belong to some child's CadObject, matched by reference;
                    // with no match, indexing the empty list throws.
                    BuildingNode zx = Children.Where(c => c.CadObject == fc).ToList()[0];

                    string str2 = "";
                    if (AppHost.AppContext.zrz忽略不算面积的 && zx.GetBuildingArea() <= 0)
                    {
                        str2 = "忽略不算面积";
                    }

                    // Member lines hang under the summary item, as siblings of the building line
                    // rather than beneath it.
                    NodeItem noo = new NodeItem(fc, no, StringTable.StringTable.GetStringByToken(21622) + str2 + StringTable.StringTable.GetStringByToken(21588) + aa2 + ";建筑面积" + BoundaryBuilder.FormatNumber(zx.GetBuildingArea()) + "平方米" + ";" + zx.GetAreaInfo().Text, true);

                    if (str2 != "")
                    {
                        noo.SetFontColor(System.Drawing.Color.Chocolate);
                    }
                    noo.flyObjs = o.objs;
                }
            }
        }
    }
}
