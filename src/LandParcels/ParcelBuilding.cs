/*
 * Groups a parcel record with the building models made from the objects referenced by its body,
 * and sums or maximises their floors and areas. Static helpers turn a boundary point or line into
 * a labelled ObjDat record: they write back tags, attach an AreaReport3 filled with named
 * DataLabel entries, add parent sections and return the entry names in order. LinkNeighborLabels
 * then gives each point record sections taken from its previous and next point, treating the list
 * as a closed ring. AddBuildingNodes sorts the buildings before numbering them into a check tree.
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using RalvoDor;
using SkyGe;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LandParcels
{
    /// <summary>
    /// 表征离散数据模型的“户”
    /// </summary>
    class ParcelBuilding
    {
        /// <summary>
        /// 该“户”所在的jdbz
        /// </summary>
        public LandParcels2.Parcel2 Parcel;

        /// <summary>
        /// 该“户”的窗体界面
        /// </summary>
        public PropertyAreas.BuildingAreaCalculator HouseholdPanel;
        /// <summary>
        /// 表征该“户”专享的离散数据模型库
        /// </summary>
        public List<ObjDat> ParcelObjects;

        /// <summary>
        /// 表征该“户”内的离散数据模型库
        /// </summary>
        public List<ObjDat> LinkedObjects;

        /// <summary>
        /// 表征“户”的宗地数据
        /// </summary>
        public ObjDat ParcelObject;

        /// <summary>
        /// “户”拥有的Building队列
        /// </summary>
        public List<BuildingFloors.BuildingModel2> Buildings;

        /// <summary>
        /// 表征“户”的检测列表
        /// </summary>
        public List<string> LabelTexts;

        /// <summary>
        /// “户”的地址
        /// </summary>
        public string SummaryText;
        /// <summary>
        /// “户”的通知书编号
        /// </summary>
        public string AuxText;
        /// <summary>
        /// “户”的产权证号
        /// </summary>
        public string ExtraInfo;
        /// <summary>
        /// “户”登簿日期
        /// </summary>
        public string DetailText;


        /// <summary>
        /// Building队列的最大地上层数
        /// </summary>
        public int 地上层数
        {
            get
            {
                // Starts at 0 and keeps the largest value, so floors of 3 and 5 give 5, and an
                // empty list gives 0; Buildings must already be set, because the parameterless
                // constructor leaves it null.
                int x = 0;

                foreach (var t in this.Buildings)
                {
                    if (t.地上层数 > x)
                    {
                        x = t.地上层数;
                    }
                }

                return x;
            }
        }
        /// <summary>
        /// Building队列的最大地下层数
        /// </summary>
        public int 地下层数
        {
            get
            {
                // Same maximum search as the above-ground count, over the underground floors;
                // buildings with no underground floors leave it at 0.
                int x = 0;

                foreach (var t in this.Buildings)
                {
                    if (t.地下层数 > x)
                    {
                        x = t.地下层数;
                    }
                }

                return x;
            }
        }

        /// <summary>
        /// 创建本“户”的窗体界面信息
        /// </summary>
        public void OpenHouseholdPanel()
        {
            //创建窗体
            this.HouseholdPanel = new PropertyAreas.BuildingAreaCalculator(AppHost.zd字段.户信息, this);

            //进行窗体初始化工作
            HouseholdPanel.RebuildTable();
        }

        /// <summary>
        /// 虚拟转实体
        /// </summary>
        /// <param name="household"></param>
        /// <param name="realDat"></param>
        /// <param name="nLine"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public static List<string> CreatePointLabelData(ParcelBuilding household, ObjDat realDat, V3dLine nLine, int i)
        {
            //回写tag
            realDat.tag = nLine.p1;
            // Together with the tag written just above, this ties point and record in both
            // directions; only p1 of the line is used, so the line argument stands for its start
            // point.
            nLine.p1.jzd = realDat;
            // Every point record points back to the household's parcel object, which the ID and 四至
            // entries below also read.
            realDat.tagObjDat = household.ParcelObject;

            CoreSYS2.AreaReport3 r = new CoreSYS2.AreaReport3();

            // The report is attached to the record before any entries are added to it below.
            realDat.DatLab = r;

            // A point record's geometry is a one-vertex list holding the same p1.
            realDat.ver = new ObjVer(new List<BoundaryPoint> { nLine.p1 }, null);

            //设置系统属性
            r.dats.Add(new CoreSYS2.DataLabel("ID", household.ParcelObject.en.ObjectId.OldId.ToString()));

            // The "X" entry takes the point's y and the "Y" entry takes its x; CreateLineLabelData
            // uses the same swap, so keep the two in step.
            r.dats.Add(new CoreSYS2.DataLabel("X", nLine.p1.y.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("Y", nLine.p1.x.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("JZDH", nLine.p1.JZDnum.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("Index", nLine.p1.index.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("四至顶点数", household.ParcelObject.ver.四至.lines.Count.ToString()));

            // The caller's i is stored as text under 单位层数 with no range check.
            r.dats.Add(new CoreSYS2.DataLabel("单位层数", i.ToString()));

            string s1 = "单界址点";
            // A point shared by more than one entry in tem共点队列 is labelled 双界址点; one entry or none
            // keeps 单界址点.
            if (nLine.p1.tem共点队列.Count > 1)
            {
                s1 = "双界址点";
            }
            r.dats.Add(new CoreSYS2.DataLabel("界址点类型", s1));
            List<string> k1 = new List<string>();
            List<string> k3 = new List<string>();
            // Each shared entry's tag is read as an ObjDat, and its 界标 and JZDH script results are
            // collected in the order of tem共点队列.
            foreach (var t in nLine.p1.tem共点队列)
            {
                ObjDat jzd1 = t.tag as ObjDat;
                k1.Add(jzd1.Lab.RunScript("界标", "", true, "，"));
                k3.Add(jzd1.Lab.RunScript("JZDH", "", true, "，"));
            }

            r.dats.Add(new CoreSYS2.DataLabel("界标", CoreSYS.ListHelper.ListToText(k1, "，", "", new int[0])));

            // This is a second JZDH entry holding the joined numbers, so r.dats, and the returned
            // name list, contain JZDH twice.
            r.dats.Add(new CoreSYS2.DataLabel("JZDH", CoreSYS.ListHelper.ListToText(k3, "，", "", new int[0])));

            //挂接父体
            r.parbodys.Add(household.ParcelObject.Lab);

            // The returned names follow the order in which entries were added, duplicates
            // included.
            var k2 = new List<string>();
            //添加基本的属性页面索引
            foreach (var t in r.dats)
            {
                k2.Add(t.name);
            }

            return k2;

        }

        /// <summary>
        /// 虚拟转实体
        /// </summary>
        /// <param name="household"></param>
        /// <param name="realDat"></param>
        /// <param name="nLine"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public static List<string> CreateLineLabelData(ParcelBuilding household, ObjDat realDat, V3dLine nLine, int i)
        {
            //回写tag
            realDat.tag = nLine;
            // Unlike the point version, the tag is the whole line and the line is not written back
            // to either endpoint.
            realDat.tagObjDat = household.ParcelObject;

            CoreSYS2.AreaReport3 r = new CoreSYS2.AreaReport3();

            realDat.DatLab = r;

            // The line record's geometry is the two-vertex list p1, p2.
            realDat.ver = new ObjVer(new List<BoundaryPoint> { nLine.p1, nLine.p2 }, null);

            //设置系统属性
            r.dats.Add(new CoreSYS2.DataLabel("ID", household.ParcelObject.en.ObjectId.OldId.ToString()));

            // Start and end coordinates use the same x/y swap as the point labels.
            r.dats.Add(new CoreSYS2.DataLabel("起点X", nLine.p1.y.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("起点Y", nLine.p1.x.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("终点X", nLine.p2.y.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("终点Y", nLine.p2.x.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("起点Index", nLine.p1.index.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("终点Index", nLine.p2.index.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("起点JZDH", nLine.p1.JZDnum.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("终点JZDH", nLine.p2.JZDnum.ToString()));

            // When the line carries no LineTag, every wall entry is skipped, so the returned name
            // list is shorter for such lines.
            ParcelLabeling.BoundaryBuilder.LineTag f1 = nLine.tagObj as ParcelLabeling.BoundaryBuilder.LineTag;
            if (f1 != null)
            {
                r.dats.Add(new CoreSYS2.DataLabel("边标题", f1.TargetCode));

                r.dats.Add(new CoreSYS2.DataLabel("墙体", f1.SourceCode));

                // This rewrites the LineTag itself, so after this call the tag keeps 墙体相接 and
                // later readers of LayerName see the new value.
                if (f1.LayerName == "不相邻")
                {
                    f1.LayerName = "墙体相接";
                }
                r.dats.Add(new CoreSYS2.DataLabel("墙体说明", f1.LayerName));

                // The width is rounded to one decimal, e.g. 0.24 becomes "0.2".
                r.dats.Add(new CoreSYS2.DataLabel("墙体宽", f1.Distance.ToString("0.0")));

                r.dats.Add(new CoreSYS2.DataLabel("位置关系", f1.BlockName));

                // With a target object, its 界标 text is stored and a section built from its dats
                // and bodys is added; without one, Remark fills the entry and no section is added.
                if (f1.TargetObject != null)
                {
                    var s1 = f1.TargetObject.Lab.RunScript("界标", "", true, "，");
                    r.dats.Add(new CoreSYS2.DataLabel("支持墙体界标", s1));
                    var c1 = new CoreSYS2.AreaReport3(f1.TargetObject.Lab.dats);
                    c1.name = "4) 支持墙体几何";
                    c1.bodys = f1.TargetObject.Lab.bodys;
                    r.parbodys.Add(c1);
                }
                else
                {
                    r.dats.Add(new CoreSYS2.DataLabel("支持墙体界标", f1.Remark));
                }
            }

            // Distance and direction entries come straight from the line's own properties, after
            // any wall entries.
            r.dats.Add(new CoreSYS2.DataLabel("距离", nLine.Dis.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("朝向度", nLine.朝向角度.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("朝向名称", nLine.朝向角度名称));

            r.dats.Add(new CoreSYS2.DataLabel("四至", nLine.所属四至));

            r.dats.Add(new CoreSYS2.DataLabel("四至朝向", nLine.sz四至朝向名称));

            r.dats.Add(new CoreSYS2.DataLabel("走向度", nLine.走向角度.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("走向", nLine.走向方位));

            r.dats.Add(new CoreSYS2.DataLabel("四至顶点数", household.ParcelObject.ver.四至.lines.Count.ToString()));

            r.dats.Add(new CoreSYS2.DataLabel("单位层数", i.ToString()));
            //挂接父体
            var c = new CoreSYS2.AreaReport3(household.ParcelObject.Lab.dats);
            // Every line record gets the parcel's dats and bodys as a parent section under this
            // name.
            c.name = "3) 四至宗地关系";
            c.bodys = household.ParcelObject.Lab.bodys;
            r.parbodys.Add(c);

            var k1 = new List<string>();
            //添加基本的属性页面索引
            foreach (var t in r.dats)
            {
                k1.Add(t.name);
            }

            return k1;
        }

        /// <summary>
        /// 挂接前后界址点几何
        /// </summary>
        /// <param name="points"></param>
        public static void LinkNeighborLabels(List<ObjDat> points)
        {
            // The list is a ring: for 3 points, point 0 gets 2 and 1 as previous and next, and
            // point 2 gets 1 and 0; one point is its own neighbour both ways, and an empty list
            // does nothing.
            for (int i = 0; i < points.Count; i++)
            {
                //本jzd
                ObjDat current = null,
                    //前jzd
                    prev = null,
                    //后jzd
                    next = null;

                if (i == 0)
                {
                    prev = points[points.Count - 1];
                }
                else
                {
                    prev = points[i - 1];
                }

                if (i == points.Count - 1)
                {
                    next = points[0];
                }
                else
                {
                    next = points[i + 1];
                }

                current = points[i];

                // Neighbour sections are copied from whatever each neighbour's Lab holds when this
                // runs, and each call appends two more sections to every point.
                CoreSYS2.AreaReport3 c2 = prev.Lab.Copy();

                c2.name = "4) 前界址点几何";

                CoreSYS2.AreaReport3 c3 = next.Lab.Copy();

                c3.name = "5) 后界址点几何";

                current.Lab.parbodys.Add(c2);

                current.Lab.parbodys.Add(c3);

            }
        }



        /// <summary>
        /// 所有建筑物数据组成的列表
        /// </summary>
        public List<ObjDat> GetBuildingObjects()
        {
            // One entry per building, in the list's current order.
            var result = new List<ObjDat>();
            foreach (var t in Buildings)
            {
                result.Add(t.ObjData);
            }

            return result;
        }

        /// <summary>
        /// “户”的建筑面积
        /// </summary>
        public double 建筑面积
        {
            get
            {
                // Sums over all buildings; an empty list gives 0.
                return this.Buildings.Sum(t => t.建筑面积);
            }
        }

        /// <summary>
        /// “户”的内建筑面积
        /// </summary>
        public double TotalParcelMetric()
        {
            // Adds each building's TotalEntryArea, which 宗地面积 below compares with the parcel
            // geometry.
            return this.Buildings.Sum(t => t.TotalEntryArea());
        }

        /// <summary>
        /// “户”的共用建筑面积
        /// </summary>
        public double TotalTagValue()
        {
            // Reads tagDouble2 from each building's ObjData; cuoUnit below counts the buildings
            // with a positive value there.
            return this.Buildings.Sum(t => t.ObjData.tagDouble2);
        }

        /// <summary>
        /// “户”的宗地的面积（包含共用的情况）
        /// </summary>
        public double 宗地面积
        {
            get
            {
                //原始面积
                double m = this.ParcelObject.ver.g.Area;

                // If the parcel area matches the summed entry area within 0.001, the building area
                // is returned instead; e.g. geometry 120.0 with entries 120.0005 gives 建筑面积, while
                // entries 119.9 give 120.0.
                if (Math.Abs(m - this.TotalParcelMetric()) < 0.001)
                {
                    return this.建筑面积;
                }
                else
                {
                    return m;
                }
            }
        }

        /// <summary>
        /// 建筑占地面积
        /// </summary>
        public double 建筑占地面积
        {
            get
            {
                // Sums each building's footprint; an empty list gives 0.
                return this.Buildings.Sum(t => t.建筑占地面积);
            }
        }

        /// <summary>
        /// 按建筑物拥有的界址点数量排序
        /// </summary>
        public void SortBuildings()
        {
            // The comparer answers whether left has fewer collected objects than right, calling
            // CollectObjects twice per comparison.
            this.Buildings.SortSky(
                delegate(BuildingFloors.BuildingModel2 left, BuildingFloors.BuildingModel2 right)
                {
                    //用建筑物拥有的建筑界址点的数量作为基本顺序
                    return left.CollectObjects().Count < right.CollectObjects().Count;
                });
        }



        /// <summary>
        /// 获取“户”的实测点队列
        /// </summary>
        public List<ObjDat> GetAllNestedObjects()
        {
            List<ObjDat> result = new List<ObjDat>();
            foreach (var t in Buildings)
            {
                // Objects are concatenated building by building; nothing is removed if two
                // buildings return the same object.
                result.AddRange(t.CollectObjects());
            }
            return result;
        }

        /// <summary>
        /// 返回“户”的其他信息
        /// </summary>
        /// <returns></returns>
        public string BuildCountSummary()
        {

            // Yields the certificate text, a line break, then the count, e.g. "…\r\n建筑个数3幢".
            return ParcelObject.Lab.RunScript("证书编号", "", true, "，") + "\r\n" 
                + "建筑个数" + Buildings.Count.ToString() + "幢";

        }

        /// <summary>
        /// 返回建筑物的其他信息
        /// </summary>
        /// <returns></returns>
        public string BuildCountText()
        {
            // Same layout as BuildCountSummary but led by the 楼盘表编号 script result;
            // AddBuildingNodes uses this one for the node title.
            return ParcelObject.Lab.RunScript("楼盘表编号", "", true, "，") + "\r\n" + "建筑个数" + Buildings.Count.ToString() + "幢";
        }

        /// <summary>
        /// 针对该“户”进行检测；跟一个nodeitem作为错误格式保存的容器
        /// level为层次级别
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="level"></param>
        public void AddBuildingNodes(LanriNex.Engine.DatError.NodeItem parent, int level)
        {
            // Sorting first makes the numbers given below follow the sorted order.
            SortBuildings();
            LanriNex.Engine.DatError.NodeItem node = null;
            // The node holds PolDat's dats when PolDat exists, otherwise the parcel object itself.
            if (this.ParcelObject.PolDat != null)
            {
                // The level number is written before 户, so level 2 gives a title starting "2户".
                node = new LanriNex.Engine.DatError.NodeItem(this.ParcelObject.PolDat.dats, parent, level + "户" + BuildCountText(), true);
            }
            else
            {
                node = new LanriNex.Engine.DatError.NodeItem(this.ParcelObject, parent, level + "户" + BuildCountText(), true);
            }
            // Buildings are numbered from 1 under the node.
            int i = 1;
            foreach (var t in this.Buildings)
            {
                t.ApplyNodeLabels(node, i);
                i++;
            }
        }

        /// <summary>
        /// 重新设置地址和权利证书编号
        /// </summary>
        public void LoadDisplayTexts()
        {
            // The four texts are read from the parcel's Lab on each call, so they only change when
            // this runs again.
            this.SummaryText = this.ParcelObject.Lab.RunScript("地址", "", true, "，");
            this.ExtraInfo = this.ParcelObject.Lab.RunScript("证书编号", "", true, "，");
            this.AuxText = this.ParcelObject.Lab.RunScript("通知书编号", "", true, "，");
            this.DetailText = this.ParcelObject.Lab.RunScript("关联登记日期", "", true, "，");
        }

        /// <summary>
        /// Leaves every field null; the aggregate members need Buildings and ParcelObject set
        /// before use.
        /// </summary>
        public ParcelBuilding()
        {
        }

        /// <summary>
        /// 由宗地对象建“户”：宗地下挂的自然幢（面积检查时挂上，见 CadAreaCheck.ParcelAreaChecker）各为一幢
        /// </summary>
        public ParcelBuilding(ObjDat parcelObject)
        {
            this.ParcelObject = parcelObject;
            this.Buildings = new List<BuildingFloors.BuildingModel2>();
            // Each object in the body's reference list for this table string becomes one building
            // model, which is handed this household as its owner.
            foreach (ObjDat zone in parcelObject.body.GetObjRef(StringTable.StringTable.GetStringByToken(27930)).objs)
            {
                this.Buildings.Add(new BuildingFloors.BuildingModel2(zone, this));
            }
        }

        /// <summary>
        /// 超出宗地的自然幢数（tagDouble2 为超出的面积）
        /// </summary>
        public int cuoUnit
        {
            get
            {
                // Only a strictly positive tagDouble2 counts; zero or negative values are not
                // counted.
                return this.Buildings.Count(t => t.ObjData.tagDouble2 > 0);
            }
        }

        /// <summary>
        /// 超出宗地的房屋数
        /// </summary>
        public int checkunusual
        {
            get
            {
                // Counts over the nested objects of all buildings, each object's own tagDouble2
                // being tested.
                return this.GetAllNestedObjects().Count(t => t.tagDouble2 > 0);
            }
        }
    }
}
