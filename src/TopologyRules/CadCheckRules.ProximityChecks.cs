/*
 * Finds pairs of drawing objects that sit too close together or overlap, and records each finding
 * as a NodeItem under a given parent node or into shared lists. ShortSegmentChecker looks at one
 * object's consecutive vertices. FeatureCheckContext gathers neighbouring objects from the refs
 * named in 包围盒 and compares vertices with vertices, and vertices with segments, in both
 * directions. OverlapCheckContext uses the same neighbour gathering to record overlap pieces in
 * idts, keep z无法拓扑 up to date and add free union parts to fxObj. Each context's public fields must
 * be set before its method runs, since the methods only read them.
 */
using Autodesk.AutoCAD.DatabaseServices;
using CoreSYS;
using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGe.GisVer;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;
using System;
using RalvoDor;
using SkyGIS;
using System.Collections.Generic;
using System.Linq;

namespace TopologyRules;
using StringTable = global::StringTable.StringTable;
internal static partial class CadCheckRules
{
    private sealed partial class CrossNodeMenuContext
    {
        /// <summary>
        /// Hands node to ErrorStatic.xf修复选中项目. The handler is built once, stored in
        /// DelegateCache.FixHandler and reused on every later call.
        /// </summary>
        internal void ApplyFix(object t)
        {
            ErrorStatic.xf修复选中项目(node, DelegateCache.FixHandler ?? (DelegateCache.FixHandler = new ErrorStatic.xfFunction(DelegateCache.Instance.MarkNodeSelected)), true);
        }
    }

    /// <summary>
    /// Flags segments of one object whose length lies in the window above 距离容差 and up to 最短距离,
    /// adding each one as a child of ParentNode.
    /// </summary>
    private sealed class ShortSegmentChecker
    {
        /// <summary>
        /// Lower bound, exclusive: a segment this short or shorter is not reported, so coincident
        /// consecutive points give no node here.
        /// </summary>
        public double 距离容差;
        /// <summary>
        /// Upper bound, inclusive.
        /// </summary>
        public double 最短距离;
        public NodeItem ParentNode;

        internal void CheckShortSegments(ObjDat d)
        {
            // Starts at 1 so each point pairs with the one before it. An object with fewer than
            // two points produces nothing.
            for (int i = 1; i < d.ver.ps.Count; i++)
            {
                BoundaryPoint start = d.ver.ps[i - 1];
                BoundaryPoint end = d.ver.ps[i];
                double distance = Cal.Distance(start, end);
                // Example with 距离容差 0.001 and 最短距离 0.1: a segment of 0.05 is flagged, while
                // segments of 0.1005 and 0.0005 are not.
                if (distance <= 最短距离 && distance > 距离容差)
                {
                    // The tag keeps the exact distance, and the message text shows it rounded to 6
                    // places.
                    new NodeItem(new BoundaryPoint[]
                    {
                        start,
                        end
                    }, ParentNode, StringTable.GetStringByToken(83156) + RoundOp.RoundText(distance, 6, default(RoundType)) + StringTable.GetStringByToken(1350) + AppHost.AppContext.jz建筑.Get建筑物描述(d.zd.CASS码_前缀), false, true).tag = distance;
                }
            }
        }
    }

    private sealed class FeatureCheckContext
    {
        public string[] 包围盒;
        public double 容差;
        public double 最短距离;
        public NodeItem 拐点与拐点距离太近1;
        public NodeItem 线与线距离太近1;

        /// <summary>
        /// For every deduplicated neighbour, tests a's points against the neighbour's points and
        /// segments, then the neighbour's points against a's. Hits go under 拐点与拐点距离太近1 or 线与线距离太近1.
        /// </summary>
        internal void CheckProximity(ObjDat a)
        {
            List<ObjDat> list = new List<ObjDat>();
            string[] array = 包围盒;
            for (int i = 0; i < array.Length; i++)
            {
                list.AddRange(a.body.GetObjRef(array[i]).objs);
            }
            // An object listed under more than one ref in 包围盒 would otherwise be compared several
            // times and reported more than once.
            list = DatServices.sc删除重复<ObjDat>(list, DelegateCache.ObjectFilter ?? (DelegateCache.ObjectFilter = new DatServices.一参数<ObjDat>(DelegateCache.Instance.ObjectAsObject)));
            // Foot points are declared once and overwritten through ref by each GetPointXJ call.
            BoundaryPoint foot = default(BoundaryPoint);
            BoundaryPoint foot2 = default(BoundaryPoint);
            foreach (ObjDat item in list)
            {
                List<BoundaryPoint> ownPoints = a.ver.ps;
                List<BoundaryPoint> otherPoints = item.ver.ps;
                foreach (BoundaryPoint point in ownPoints)
                {
                    for (int n = 0; n < otherPoints.Count; n++)
                    {
                        BoundaryPoint vertex = otherPoints[n];
                        double distance = Cal.Distance(point, vertex);
                        // A vertex-to-vertex hit skips the segment test that ends at that vertex.
                        // The same closeness is then not reported a second time against the
                        // segment.
                        if (distance > 容差 && distance <= 最短距离)
                        {
                            new NodeItem(new BoundaryPoint[]
                            {
                                point,
                                vertex
                            }, 拐点与拐点距离太近1, string.Format(StringTable.GetStringByToken(83166), distance, AppHost.AppContext.jz建筑.Get建筑物描述(a.zd.CASS码_前缀)), false, true).tag = distance;
                            continue;
                        }
                        // Index 0 has no previous vertex, so no segment can be formed yet.
                        if (n == 0)
                        {
                            continue;
                        }
                        // GetPointXJ returns a distance from point to the segment from n-1 to n
                        // and writes the matching foot point. Only that returned value is tested
                        // against the same window.
                        distance = LineMath.GetPointXJ(otherPoints[n - 1], otherPoints[n], point, ref foot);
                        if (distance > 容差 && distance <= 最短距离)
                        {
                            new NodeItem(new BoundaryPoint[]
                            {
                                point,
                                foot
                            }, 线与线距离太近1, string.Format(StringTable.GetStringByToken(83166), distance, AppHost.AppContext.jz建筑.Get建筑物描述(a.zd.CASS码_前缀)), false, true).tag = distance;
                        }
                    }
                }
                // Second pass with the roles swapped, so the neighbour's vertices are measured
                // against a's vertices and segments. The message still describes a's CASS code.
                ownPoints = item.ver.ps;
                otherPoints = a.ver.ps;
                foreach (BoundaryPoint point in ownPoints)
                {
                    for (int v = 0; v < otherPoints.Count; v++)
                    {
                        BoundaryPoint vertex = otherPoints[v];
                        double distance = Cal.Distance(point, vertex);
                        if (distance > 容差 && distance <= 最短距离)
                        {
                            new NodeItem(new BoundaryPoint[]
                            {
                                point,
                                vertex
                            }, 拐点与拐点距离太近1, string.Format(StringTable.GetStringByToken(83166), distance, AppHost.AppContext.jz建筑.Get建筑物描述(a.zd.CASS码_前缀)), false, true).tag = distance;
                            continue;
                        }
                        if (v == 0)
                        {
                            continue;
                        }
                        distance = LineMath.GetPointXJ(otherPoints[v - 1], otherPoints[v], point, ref foot2);
                        if (distance > 容差 && distance <= 最短距离)
                        {
                            new NodeItem(new BoundaryPoint[]
                            {
                                point,
                                foot2
                            }, 线与线距离太近1, string.Format(StringTable.GetStringByToken(83166), distance, AppHost.AppContext.jz建筑.Get建筑物描述(a.zd.CASS码_前缀)), false, true).tag = distance;
                        }
                    }
                }
            }
        }
    }

    private sealed class OverlapCheckContext
    {
        public List<ObjDat> z无法拓扑;
        public string[] 包围盒;
        public List<vsObj> idts;
        public List<ObjDat> fxObj;

        /// <summary>
        /// Objects without built geometry (ver.g null) cannot take part in topology, so they are
        /// queued in z无法拓扑.
        /// </summary>
        internal void CollectUntopologized(ObjDat a)
        {
            if (a.ver.g == null)
            {
                z无法拓扑.Add(a);
            }
        }

        /// <summary>
        /// Compares a with each neighbour once per pair. It gathers overlap pieces from the
        /// intersection check, updates z无法拓扑, and adds union parts that no neighbour covers to
        /// fxObj.
        /// </summary>
        internal void ProcessOverlaps(ObjDat a)
        {
            List<ObjDat> list = new List<ObjDat>();
            string[] array = 包围盒;
            for (int i = 0; i < array.Length; i++)
            {
                list.AddRange(a.body.GetObjRef(array[i]).objs);
            }
            list = DatServices.sc删除重复<ObjDat>(list, DelegateCache.ObjectSingleFilter ?? (DelegateCache.ObjectSingleFilter = new DatServices.一参数<ObjDat>(DelegateCache.Instance.ObjectAsObjectBoxed)));
            foreach (ObjDat current in list)
            {
                EntityMatcher matcher = new EntityMatcher();
                matcher.Item = current;
                // Neighbours that already appear in a.PolDat.dats are skipped.
                if (a.PolDat != null && a.PolDat.dats.Where(matcher.IsSameObject).Count() > 0)
                {
                    continue;
                }
                if (matcher.Item.en.ObjectId.OldId == a.en.ObjectId.OldId || a.body.GetObjRef(StringTable.GetStringByToken(83196)).objs.Where(matcher.IsSameObject2).Count() == 1)
                {
                    continue;
                }
                matcher.Item.body.Add(StringTable.GetStringByToken(83196), a);
                // A null result means the pair could not be intersected. Both objects then go to
                // z无法拓扑 in the else branch.
                List<InterDat> intersections = a.ver.qjj交集检查(matcher.Item.ver);
                if (intersections != null)
                {
                    foreach (InterDat inter in intersections)
                    {
                        // Only intersections with typeInt of 3 or more contribute overlap pieces.
                        // Each piece is stamped with both layers and both objects.
                        if (inter != null && inter.typeInt >= 3)
                        {
                            foreach (vsObj overlap in inter.vs)
                            {
                                overlap.layer1 = a.en.Layer;
                                overlap.layer2 = matcher.Item.en.Layer;
                                overlap.重叠判断对象1 = a;
                                overlap.重叠判断对象2 = matcher.Item;
                                idts.Add(overlap);
                            }
                        }
                    }
                    // List.Remove drops only the first occurrence, so an object added more than
                    // once can stay in the list.
                    z无法拓扑.Remove(a);
                    z无法拓扑.Remove(matcher.Item);
                }
                else
                {
                    z无法拓扑.Add(a);
                    z无法拓扑.Add(matcher.Item);
                }
                // Any exception from the union or the part tests is swallowed, and processing
                // moves on to the next neighbour.
                try
                {
                    VerGe union = new VerGe(a.ver.ggdal.Union(matcher.Item.ver.ggdal));
                    // Starts at index 1, so the first part of the union is never examined.
                    for (int s = 1; s < union.vs.v.Count; s++)
                    {
                        ObjDat part = new ObjDat(union.vs.v[s].vs);
                        List<ObjDat> neighbours = new List<ObjDat>();
                        foreach (string layer in 包围盒)
                        {
                            neighbours.AddRange(a.body.GetObjRef(layer).objs);
                            neighbours.AddRange(matcher.Item.body.GetObjRef(layer).objs);
                        }
                        neighbours = DatServices.sc删除重复<ObjDat>(neighbours, DelegateCache.ObjectFilterByVer ?? (DelegateCache.ObjectFilterByVer = new DatServices.一参数<ObjDat>(DelegateCache.Instance.ObjectAsObjectAlt)));
                        bool isFree = true;
                        foreach (ObjDat neighbour in neighbours)
                        {
                            // A part counts as not free if its own geometry is null or if any
                            // neighbour of either object overlaps it by more than 0.01 area.
                            if (part.ver.g == null || neighbour.ver.g.Intersection(part.ver.g).Area > 0.01)
                            {
                                isFree = false;
                                break;
                            }
                        }
                        if (isFree)
                        {
                            // A new ObjDat is built from the same vertex list rather than reusing
                            // part.
                            fxObj.Add(new ObjDat(union.vs.v[s].vs));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    private sealed partial class EntityMatcher
    {
        public ObjDat Item;

        /// <summary>
        /// Matches by the OldId of the entity that GetEntity returns for t against Item's OldId.
        /// </summary>
        internal bool IsSameObject(ObjDat t)
        {
            return ((DBObject)GetEntity(t)).ObjectId.OldId == Item.en.ObjectId.OldId;
        }
    }
}
