/*
 * Turns grouped building records into numbered summary items and draws their parcel outlines into
 * the drawing. Callers first fill Groups, usually through CollectGroups, and may set OtherGroup.
 * BuildNodeItems then sorts the groups and summarizes them, while DrawBoundaries walks the same
 * groups' area summaries. Every drawing path does the same steps: it cleans vertex lists twice
 * with the topology and angle tolerances from the app context, merges them with PolsOp.ForBJ2, and
 * writes one polyline per merged ring whose area is above .001. DrawArea draws new entities
 * through callback writers, while BuildPolylinesFromObjects copies a template entity for each
 * ring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using SkyGIS;
using Autodesk.AutoCAD.DatabaseServices;
using OSGeo.OGR;
using LanriNex.Engine.CadDatOp;
using LanriNex;
using SkyGe.GisBase;
using LanriNex.Engine;
using RalvoDor;
using Grouping;
using AreaReport2;
using BuildingArea;
using CadBuildingGrouping;
using PromptHelper;
using TopologyRules;

namespace CadTopologyTools
{
    using Geometry = OSGeo.OGR.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide OGR's type
    /// <summary>
    /// Holds the grouping state that is filled by CollectGroups and read by BuildNodeItems and
    /// DrawBoundaries; nothing in this class clears Groups between runs.
    /// </summary>
    class PolylineGrouper
    {
        /// <summary>
        /// 自然幢记录
        /// </summary>
        public List<NodeGrouper> Groups = new List<NodeGrouper>();
        /// <summary>
        /// 裙楼记录
        /// </summary>
        public NodeGrouper OtherGroup;
        /// <summary>
        /// Returns one item per group, numbered from 1 in sorted order, followed by the OtherGroup
        /// items with their status forced to OK.
        /// </summary>
        public List<LanriNex.Engine.DatError.NodeItem> BuildNodeItems()
        {
            // The sort runs first so that the running index k matches the sorted order.
            SortGroups();//排序
            var r = new List<LanriNex.Engine.DatError.NodeItem>();
            int k = 1;
            foreach (NodeGrouper o in Groups)
            {
                // BuildGroups is called before reading o.Groups, so the area sum and floor count
                // below come from its result.
                o.BuildGroups();//有效性
                var hh1 = o.RootObject.zd.GetZDvalue("3012", "", CADCode.ExtendedDataAsciiString);
                var hh2 = o.RootObject.zd.GetZDvalue("3030", "", CADCode.ExtendedDataAsciiString);
                // The entity's OldId is the fallback label, used when both extended-data values
                // are blank.
                string ff = o.RootObject.en.ObjectId.OldId.ToString();
                // With both values present, e.g. hh2 "2" and hh1 "3", the label becomes "2栋3".
                // With only one present, the two strings are concatenated, so hh1 "5" alone gives
                // "5".
                if (hh1.Trim() != "" || hh2.Trim() != "")
                {
                    if (hh1.Trim() != "" && hh2.Trim() != "")
                    {
                        ff = string.Format("{0}栋{1}", hh2, hh1);//2栋2号楼
                    }
                    else
                    {
                        ff = hh2 + hh1;//2栋2号楼
                    }
                }
                // The text holds the summed 建筑面积 of the group's AreaSummary entries and a floor
                // count taken from o.Groups.Count. It also holds a unit count taken from
                // o.Nodes.Count and a household count summed from each node's Objects.
                var t = new LanriNex.Engine.DatError.NodeItem(
                    k.ToString() + "号幢，地上"
                    + o.Groups.Sum(t2 => t2.建筑面积) + "平方米,楼层" + o.Groups.Count.ToString() + "层," + "单元" + o.Nodes.Count.ToString()
                    + "个,户" + o.Nodes.Sum(t1 => t1.Objects.Count).ToString() + "个,对象" + ff,
                    o.RootObject);
                k++;
                // CreateNodeItems receives the parent item; for OtherGroup below it is called with
                // null and its returned list is used instead.
                o.CreateNodeItems(t);
                r.Add(t);
            }
            if (OtherGroup != null)
            {
                OtherGroup.BuildGroups();
                var e = OtherGroup.CreateNodeItems(null);
                foreach (var t1 in e)
                {
                    // OtherGroup items are never reported as errors, whatever CreateNodeItems set.
                    t1.isOK = true;
                    t1.isError = false;
                }
                r.AddRange(e);
            }
            return r;
        }
        /// <summary>
        /// Draws every AreaSummary of every group and then of OtherGroup. hy receives how many
        /// summaries were drawn, which equals r.Count because an entry is added even when DrawArea
        /// returns an empty list.
        /// </summary>
        public List<List<ObjDat>> DrawBoundaries(out int hy)
        {
            int i = 0;
            string layer = RalvoDor.AppHost.AppContext.zrz绘制图层;
            // Both the outline layer and the "_面上轮廓" connector layer are created before any
            // optional clearing, so GetLayer can find them.
            SkyGIS.o.d.layer.CreateLayer_(layer);
            SkyGIS.o.d.layer.CreateLayer_(layer + "_面上轮廓");
            if (RalvoDor.AppHost.AppContext.zrz绘制前清空)
            {
                SkyGIS.o.d.layer.GetLayer(layer).Clear_();
                SkyGIS.o.d.layer.GetLayer(layer + "_面上轮廓").Clear_();
            }
            var r = new List<List<SkyGIS.Engine.CadDatOp.ObjDat>>();
            for (int hh = 0; hh < Groups.Count; hh++)
            {
                // A progress message is sent after every 100th group, at group 100, 200 and so on.
                if ((hh + 1) % 100 == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(
                        string.Format("绘制中,已完成{0}/共{1}栋...{2}", hh + 1, Groups.Count, (ToString())));
                }
                foreach (var om in Groups[hh].Groups)
                {
                    i++;
                    // Each call gets a new list, so entities gathered in fullCads are only grouped
                    // inside DrawArea and go no further.
                    var t1 = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                    r.Add(DrawArea(om, ref t1));
                }
            }
            if (OtherGroup != null)
            {
                foreach (var om in OtherGroup.Groups)
                {
                    var t1 = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                    i++;
                    r.Add(DrawArea(om, ref t1));
                }
            }
            hy = i;
            return r;
        }
        /// <summary>
        /// Returns only the polylines drawn for multi-part results. It also links each object that
        /// SplitObjectsByArea did not select to a centroid of the split objects with a two-point
        /// segment.
        /// </summary>
        private List<SkyGIS.Engine.CadDatOp.ObjDat> DrawArea(AreaSummary om10,
            ref List<SkyGIS.Engine.CadDatOp.ObjDat> fullCads)
        {
            var t = new GeometryHolder(); var t1 = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            List<SkyGIS.Engine.CadDatOp.ObjDat> noselects0;
            var t3 = om10.SplitObjectsByArea(out noselects0);
            // If there are no split objects, nothing is drawn, including the connector segments
            // for noselects0.
            if (t3.Count == 0) return t1;
            foreach (var doc in t3)
            {
                var ver = doc.ver;
                List<BoundaryPoint> removedPoints;
                // The vertices are deduplicated and their sharp angles removed twice. The second
                // pass catches points that the first angle removal brought within the tolerance.
                ver.ps = CadCheckRules.CleanPolyline(ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,out removedPoints);//去重复点
                List<List<BoundaryPoint>> errorRings;
                ver.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                    ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差,out errorRings);
                ver.ps = CadCheckRules.CleanPolyline(ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,out removedPoints);//去重复点
                ver.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                    ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差,out errorRings);
            }
            // The holder is shared with every PolylineWriter created below, so each callback can
            // see how many merged geometries exist.
            t.Geometries = MergeTopology(t3);
            foreach (var ou1 in t.Geometries)
            {
                SkyGe.GisVer.VerGe v = new SkyGe.GisVer.VerGe(ou1);
                var t2 = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                // VerGe splits a merged geometry into its rings, and each ring becomes its own
                // polyline.
                for (int j = 0; j < v.vs.v.Count; j++)
                {
                    var t11 = new PolylineWriter();
                    t11.Owner = t;
                    var ver = v.vs.v[j];
                    t11.over = new
                        SkyGIS.Engine.CadDatOp.ObjVer(ver.vs, null);
                    // Rings with an area of .001 or less are skipped, so no entity is created for
                    // them.
                    if (t11.over.g.Area <= .001) continue;
                    var obj2 = SkyGIS.Engine.CadDatOp.ObjDat.CreatePolyline_(t11.ApplyPolyline);

                    // A polyline is marked as multi-part when the merge gave several geometries or
                    // this geometry has several rings.
                    if (t11.Owner.Geometries.Count > 1 || v.vs.v.Count > 1)
                    {
                        t1.Add(obj2);//多面情况下另外记录下多面的地块线
                    }
                    t2.Add(obj2);
                }
                fullCads.AddRange(t2);
            }
            // fullCads builds up across all geometries of this call, so the "地块" group joins every
            // part drawn here when the multi-part setting is on.
            if (fullCads.Count > 1 && RalvoDor.AppHost.AppContext.zrz绘制多面)
            {
                SkyGIS.o.d.gop.CreateGroup("地块", true, null).Add(fullCads);
            }
            SkyGIS.o.d.layer.CreateLayer_(RalvoDor.AppHost.AppContext.zrz绘制图层 + "_面上轮廓");
            foreach (var obj in noselects0)
            {
                var t12 = new SegmentWriter();
                t12.obj = obj;
                t12.Start = obj.ver.z质心最佳点;
                t12.End = null;
                // The end point is the centroid of the first split object whose "分类" reference
                // holds obj exactly once. Until such a match is found, it is the nearest centroid
                // seen so far by Cal.Distance2. For example, with A at distance 5 and B at 2 and
                // no match, the segment ends at B. If A matches, it ends at A at once.
                foreach (var item in t3)
                {
                    if (item.body.GetObjRef("分类").objs.Where(t11 => t11 == t12.obj).Count() == 1)
                    {
                        t12.End = item.ver.z质心最佳点; break;
                    }
                    if (t12.End == null) { t12.End = item.ver.z质心最佳点; }
                    else
                    {
                        BoundaryPoint t13 = item.ver.z质心最佳点;
                        if (Cal.Distance2(t12.Start, t13) < Cal.Distance2(t12.Start, t12.End)) { t12.End = t13; }
                    }

                }
                SkyGIS.Engine.CadDatOp.ObjDat.CreatePolyline_(t12.ApplySegment);
            }
            return t1;
        }
        /*切换绘制地块线*/
        public static List<SkyGIS.Engine.CadDatOp.ObjDat> BuildPolylinesFromObjects(List<SkyGIS.Engine.CadDatOp.ObjDat> objects, ref List<SkyGIS.Engine.CadDatOp.ObjDat> fullCads)
        {
            if (objects.Count == 0) return null;
            foreach (var item in objects)
            {
                var ver = item.ver;
                List<BoundaryPoint> removedPoints;
                ver.ps = CadCheckRules.CleanPolyline(ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    out removedPoints);//去重复点
                List<List<BoundaryPoint>> errorRings;
                ver.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                    ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差,out errorRings);
                ver.ps = CadCheckRules.CleanPolyline(ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    out removedPoints);//去重复点
                ver.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                    ver.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差,out errorRings);
            }
            // The first object's entity is the default template.
            var whdl = (objects[0].en).ObjectId;
            var mm = false;
            String zdname = "";
            // The first object whose "_名称" script result equals its "_面积信息" result becomes the
            // template. If none matches, zdname keeps the last object's name for the lookup below.
            foreach (var obj in objects)
            {
                zdname = obj.Lab.RunScript("_名称", "", true);
                var zdname1 = obj.Lab.RunScript("_面积信息", "", true);
                if (zdname == zdname1)
                {
                    whdl = obj.en.ObjectId;
                    mm = true; break;
                }
            }

            // Without a match, the object of the same name in the topology results is used, but
            // only if its entity can be opened for writing.
            if (!mm && TopologyCheckForm.Instance.Results.ObjectCollector.ObjectsByName.TryGetValue(zdname, out ObjDat admx) &&
                (SkyGIS.o.GetEn_(admx.en.ObjectId, OpenMode.ForWrite) != null))
            {
                //先找匹配的模型线取
                whdl = admx.en.ObjectId;
            }
            var t8 = MergeTopology(objects);//合并拓扑结果
            var linesall = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            foreach (var item in t8)
            {
                var line = CreateFromGeometry(item, whdl, ref fullCads);
                if (line != null)
                {
                    linesall.Add(line);
                }
            }
            return linesall;
        }
        /// <summary>
        /// Copies the template once per ring of the geometry and writes the cleaned ring into each
        /// copy. It returns the first copy, or null when every ring is too small.
        /// </summary>
        private static ObjDat CreateFromGeometry(Geometry polTemp0, ObjectId whdl, ref List<ObjDat> fullCads)
        {

            SkyGe.GisVer.VerGe v = new SkyGe.GisVer.VerGe(polTemp0);//线转器
            var r = new List<ObjDat>();
            for (int j = 0; j < v.vs.v.Count; j++)
            {
                var over = new ObjVer(v.vs.v[j].vs, null);
                if (over.g.Area <= .001) continue;
                {
                    List<BoundaryPoint> printDel;
                    List<List<BoundaryPoint>> showError;

                    over.ps = CadCheckRules.CleanPolyline(over.ps,
                        RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                        out printDel);//去重复点
                    over.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                                over.ps,
                                RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                                RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, out showError);
                    over.ps = CadCheckRules.CleanPolyline(over.ps,
                        RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                        out printDel);//去重复点
                    over.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                                over.ps,
                                RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                                RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, out showError);
                }
                // The template's entity is copied, so the new polyline keeps its properties and
                // only the vertices are replaced and saved.
                var obj2 = new ObjDat(SkyGIS.o.CopyEntity_(whdl), true, true);
                obj2.ver.ps = over.ps;
                obj2.ver.SaveVer_();
                r.Add(obj2);
            }
            fullCads.AddRange(r.ToList());
            // The rings of a multi-part result are grouped together, and each later ring is linked
            // to the first under "分类".
            if (r.Count() > 1)//多面情况下，地块线另外组一组
            {
                SkyGIS.o.d.gop.CreateGroup("地块", true, null).Add(r);
            }
            for (int i = 1; i < r.Count(); i++)
            {
                r[0].body.Add("分类", r[i]);
            }
            return r.FirstOrDefault();

        }
        /// <summary>
        /// All merging goes through PolsOp.ForBJ2, so both drawing paths get the same topology
        /// result.
        /// </summary>
        private static List<Geometry> MergeTopology(List<SkyGIS.Engine.CadDatOp.ObjDat> objects)
        {
            return PolsOp.ForBJ2(objects);
        }
        /// <summary>
        /// Each point is compared with the point before it in the input, not with the last kept
        /// point. With points at x = 0, 0.5, 1.0 and 1.5 and tolerance 1, every step is 0.5, so
        /// only x = 0 is kept. The first point is always kept, and an empty input gives two empty
        /// lists.
        /// </summary>
        public static List<BoundaryPoint> SplitByDistance(List<BoundaryPoint> points, double tolerance, out List<BoundaryPoint> removed)
        {
            var t2 = new List<BoundaryPoint>();
            removed = new List<BoundaryPoint>();
            if (points.Count > 0)
                t2.Add(points[0]);
            for (int j = 1; j < points.Count; j++)
            {
                var t1 = points[j - 1]; var t = points[j];
                if (Cal.Distance(t1, t) < tolerance)
                {
                    removed.Add(t);
                }
                else
                {
                    t2.Add(t);
                }
            }
            return t2;
        }
        /*记录填注的关系*/
        public void CollectGroups(SkyGIS.Engine.CadDatOp.ObjDat ab, ObjDatClassifier br)
        {
            var group = new NodeGrouper();
            group.RootObject = ab;
            foreach (var obj in ab.body.GetObjRef("匹配").objs)
            {
                group.AddNode(obj);
            }
            Groups.Add(group);
        }
        /*给地块排序*/
        public void SortGroups()
        {
            // The key is the total object count over a group's nodes, or -1 when RootObject is
            // null. The predicate is true when a's key is below b's; for example, a with nodes of
            // 3 and 2 objects has key 5, which is not below b's -1.
            CoreSYS.LinqExp.SortSky(Groups, (a, b) =>
            {
                var kzx = -1;
                if (b.RootObject != null)
                {
                    kzx = b.Nodes.Sum(t1 => t1.Objects.Count);
                }
                var jfme = -1;
                if (a.RootObject != null)
                {
                    jfme = a.Nodes.Sum(t1 => t1.Objects.Count);
                }
                return jfme < kzx;
            });
        }
        /// <summary>
        /// Shares the merged geometry list from one DrawArea call with all its writers.
        /// </summary>
        class GeometryHolder
        {
            public List<Geometry> Geometries;
        }
        /// <summary>
        /// Sets up each new outline polyline as a callback given to ObjDat.CreatePolyline_.
        /// </summary>
        class PolylineWriter
        {
            public ObjVer over;//无拓扑的地块
            public GeometryHolder Owner;
            public void ApplyPolyline(Polyline tt)
            {
                tt.Layer = RalvoDor.AppHost.AppContext.zrz绘制图层;
                tt.ColorIndex = LanriNex.CADColorIndex.黄;
                // When several geometries were merged, the layer is created here before it is
                // assigned again, so it exists even if it was cleared or never made.
                if (Owner.Geometries.Count > 1)
                {
                    var layer = RalvoDor.AppHost.AppContext.zrz绘制图层;
                    SkyGIS.o.d.layer.CreateLayer_(layer);
                    tt.ColorIndex = LanriNex.CADColorIndex.黄;
                    tt.Layer = layer;
                }
                List<BoundaryPoint> removedPoints;
                // The ring's vertices are cleaned again just before they are written, with the
                // same two-pass order used elsewhere.
                over.ps = CadCheckRules.CleanPolyline(over.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, out removedPoints);//去重复点
                List<List<BoundaryPoint>> errorRings;
                over.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                    over.ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, out errorRings);
                over.ps = CadCheckRules.CleanPolyline(over.ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, out removedPoints);//去重复点
                over.ps = CadCheckRules.RemoveSelfIntersections(//夹角容差去角
                    over.ps,
                    RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                    RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, out errorRings);

                SkyGIS.Engine.CadDatOp.ObjVer.SetPolyline(tt, over.ps, true);//设置图形
            }
        }
        /// <summary>
        /// Draws the two-point connector from an unselected object's centroid to the chosen End on
        /// the "_面上轮廓" layer.
        /// </summary>
        class SegmentWriter
        {
            public ObjDat obj;
            public BoundaryPoint Start;
            public BoundaryPoint End;
            public void ApplySegment(Polyline bb)
            {
                bb.Layer = RalvoDor.AppHost.AppContext.zrz绘制图层 + "_面上轮廓";
                bb.ColorIndex = CADColorIndex.黄;
                // End is always set by DrawArea, because the loop runs over a non-empty t3.
                SkyGIS.Engine.CadDatOp.ObjVer.SetPolyline(bb, new List<BoundaryPoint>() { Start, End }, false);
            }
        }
    }
}
