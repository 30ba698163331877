/*
 * Normalizes the winding of boundary point lists, tests whether a point list is nearly closed, and
 * holds small classes that fix endpoint problems. Many methods here are object-typed wrappers that
 * cast their arguments and forward to host, CAD, GIS or geometry calls. NodeRefresher splits its
 * Polyline at a point and keeps the shorter piece. ConnectionPairBuilder turns its Points into
 * tree nodes and drops repeated object pairs. IntersectionTag moves one endpoint of SourceObj and
 * carries that move to every topology-referenced object with a vertex on the old position.
 */
namespace TopologyRules
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using CoreSYS;
    using LanriNex.Engine.DatError;
    using SkyGe.GisBase;
    using SkyGIS.Engine.CadDatOp;

    static partial class CadCheckRules
    {
        /// <summary>
        /// The list is changed only when GisCalc.ClockWise returns -1 for the points around cen;
        /// any other result returns the same list instance untouched with isBianXian false.
        /// isBianXian tells the caller whether a new list was built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<BoundaryPoint> OrientClockwise(List<BoundaryPoint> ps, BoundaryPoint cen, out bool isBianXian)
        {
            isBianXian = false;
            if (GisMath.GisCalc.ClockWise(ps, cen) == -1)
            {
                isBianXian = true;
                // When the first and last points coincide (Cal.Distance2 below 1e-8), the Invertj
                // result is returned as it is.
                if (Cal.Distance2(ps[0], ps[ps.Count - 1]) < 1e-8)
                {
                    return ListHelper.Invertj(ps);
                }
                // For an open list, the last element of the Invertj result is moved to the front,
                // so a result [D,C,B,A] becomes [A,D,C,B].
                var ps2 = ListHelper.Invertj(ps);
                ps2.Insert(0, ps2[ps2.Count - 1]);
                ps2.RemoveAt(ps2.Count - 1);
                return ps2;
            }
            return ps;
        }

        /// <summary>
        /// Mirror of OrientClockwise: it rebuilds the list only when ClockWise returns 1, with the
        /// same closed and open handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<BoundaryPoint> OrientCounterClockwise(List<BoundaryPoint> ps, BoundaryPoint cen, out bool isBianXian)
        {
            isBianXian = false;
            if (GisMath.GisCalc.ClockWise(ps, cen) == 1)
            {
                isBianXian = true;
                if (Cal.Distance2(ps[0], ps[ps.Count - 1]) < 1e-8)
                {
                    return ListHelper.Invertj(ps);
                }
                var ps2 = ListHelper.Invertj(ps);
                ps2.Insert(0, ps2[ps2.Count - 1]);
                ps2.RemoveAt(ps2.Count - 1);
                return ps2;
            }
            return ps;
        }


        /// <summary>
        /// The tolerance 闭合 is inclusive. With 闭合 = 0.05, a gap of 0.03 or exactly 0.05 between the
        /// first and last points returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNearlyClosed(List<BoundaryPoint> ps, double 闭合)
        {
            // Fewer than four points always counts as not closed, whatever the gap.
            if (ps.Count < 4)
            {
                return false;
            }
            if (Cal.Distance(ps[0], ps[ps.Count - 1]) <= 闭合)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each wrapper below casts its object arguments to the concrete type and forwards the
        /// call. A wrong runtime type throws InvalidCastException at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LookupNameByCode(object building, object code)
        {
            return ((RalvoDor.jz建筑)building).Get代码转名称((string)code);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppContext()
        {
            return RalvoDor.AppHost.AppContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVersionData(object ver)
        {
            return ((ObjVer)ver).g;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IntersectGeometries(object first, object second)
        {
            return ((GeoAPI.Geometries.IGeometry)first).Intersection((GeoAPI.Geometries.IGeometry)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetGeometryArea(object geometry)
        {
            return ((GeoAPI.Geometries.IGeometry)geometry).Area;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntityLayer(object entity)
        {
            return ((Entity)entity).Layer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntity(object obj)
        {
            return ((ObjDat)obj).en;
        }

        /// <summary>
        /// Returns the same AppHost.AppContext value as GetAppContext.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMemoryStore()
        {
            return RalvoDor.AppHost.AppContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeObject(object node)
        {
            return ((NodeItem)node).obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CopyEntity(object entity)
        {
            return SkyGIS.o.CopyEntity_((Entity)entity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SaveVersion(object ver)
        {
            return ((ObjVer)ver).SaveVer_();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteEntity(object entity)
        {
            SkyGIS.o.DelEn_((Entity)entity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowSteepMessage(object message)
        {
            Steep.SteepShow((string)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsIntegerString(object text)
        {
            return RalvoDor.DatServices.sf是否整数((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteEntityById(ObjectId id)
        {
            SkyGIS.o.DelEn_(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetObjectCount(object objs)
        {
            return ((List<ObjDat>)objs).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ObjectId GetObjectId(object dbObject)
        {
            return ((DBObject)dbObject).ObjectId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeText(object node)
        {
            return ((System.Windows.Forms.TreeNode)node).Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// The casts make != resolve at DisposableWrapper rather than at object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNotSameWrapper(object first, object second)
        {
            return (Autodesk.AutoCAD.Runtime.DisposableWrapper)first != (Autodesk.AutoCAD.Runtime.DisposableWrapper)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDbText(object obj)
        {
            return ((ObjDat)obj).DBText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntityById(ObjectId id, OpenMode mode)
        {
            return SkyGIS.o.GetEn_(id, mode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBoxCenter(object box)
        {
            return ((SortBox)box).CenV3d;
        }

        public partial class NodeRefresher
        {
            public int Position;
            public ObjDat Source;
            /// <summary>
            /// Vertices at indices 0..MaxIndex go to the first piece in SplitPolyline; all later
            /// vertices go to the second.
            /// </summary>
            public int MaxIndex;
            /// <summary>
            /// Used by ConnectionPairBuilder.BuildNodeItems as the number shown in the node label.
            /// </summary>
            public double MeasuredLength;
            /// <summary>
            /// Polyline must be set before the call. Example with five vertices and MaxIndex 1:
            /// piece 1 is v0,v1,p1 and piece 2 is p1,v2,v3,v4. The piece whose Cal.Distances is not
            /// greater is returned, so a tie returns piece 1.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public List<BoundaryPoint> SplitPolyline(BoundaryPoint p1)
            {
                var line = Polyline;
                var 组1 = new List<BoundaryPoint>();
                var 组2 = new List<BoundaryPoint>();
                for (var i = 0; i < line.ver.ps.Count; i++)
                {
                    if (i <= MaxIndex)
                    {
                        组1.Add(line.ver.ps[i]);
                        continue;
                    }
                    else
                    {
                        组2.Add(line.ver.ps[i]);
                    }
                }
                // p1 closes piece 1 and opens piece 2, so both pieces meet at the split point. If
                // MaxIndex is at least the last index, piece 2 holds only p1.
                组1.Add(p1);
                组2.Insert(0, p1);
                var 长度1 = Cal.Distances(组1);
                var 长度2 = Cal.Distances(组2);
                List<BoundaryPoint> sps = null;
                if (长度1 > 长度2)
                {
                    sps = 组2;
                    var p2 = line.ver.ps[line.ver.ps.Count - 1];
                }
                else
                {
                    sps = 组1;
                    var p2 = line.ver.ps[0];
                }
                return sps;
            }
            public ObjDat Polyline;
        }

        public class ConnectionPairBuilder
        {
            /// <summary>
            /// Makes one child node of root for each point in Points. Each point's tag is read as a
            /// NodeRefresher, and its MeasuredLength goes into the label text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public List<NodeItem> BuildNodeItems(NodeItem root)
            {
                var r = new List<NodeItem>();
                foreach (var p in Points)
                {
                    var d = p.tag as NodeRefresher;
                    var node = new NodeItem(p, root,
                            string.Format(@"第:{0}段 超过闭合距离,应处理成【{1}】", d.MeasuredLength, "单声线") , false, true);
                    // Tagging each node with this builder lets a handler for that node reach
                    // StartObj, EndObj and Points.
                    node.tag = this;
                    r.Add(node);
                }
                return r;
            }
            /// <summary>
            /// Keeps the first occurrence of each pair and ignores direction, so
            /// (A,B),(B,A),(A,B),(A,C) gives (A,B),(A,C). Each candidate is checked against every
            /// kept pair, and an empty input gives an empty list.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static List<ConnectionPairBuilder> RemoveDuplicatePairs(List<ConnectionPairBuilder> rs)
            {
                var lst = new List<ConnectionPairBuilder>();
                foreach (var r in rs)
                {
                    var isNew = true;
                    foreach (var t in lst)
                    {
                        // The objects are compared with ObjDat's == operator, either swapped or in
                        // the same order.
                        if (r.StartObj == t.EndObj && r.EndObj == t.StartObj)
                        {
                            isNew = false;
                            break;
                        }
                        else if (r.StartObj == t.StartObj && r.EndObj == t.EndObj)
                        {
                            isNew = false;
                            break;
                        }
                    }
                    if (isNew)
                    {
                        lst.Add(r);
                    }
                }
                return lst;
            }
            public ObjDat StartObj;
            public ObjDat EndObj;
            /// <summary>
            /// Each point's tag is expected to hold a NodeRefresher, as BuildNodeItems reads it.
            /// </summary>
            public List<BoundaryPoint> Points;
        }
        /// <summary>
        /// 处理错误对象的类
        /// </summary>
        public class IntersectionTag
        {
            /// <summary>
            /// Chooses which end of SourceObj ApplyVertexEdit replaces: the first vertex when true,
            /// the last when false.
            /// </summary>
            public bool AtStart;
            /// <summary>
            /// p3 and p5 come from Cal.RotateExtend on Origin and np, at 0.3 times Cal.Distance2
            /// between them and at +135 and -135 degrees.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public List<BoundaryPoint> BuildGuidePoints(BoundaryPoint np)
            {
                var 终点1 = Origin;
                var e9 = np;
                var len2 = Cal.Distance2(终点1, e9);
                var p3 = Cal.RotateExtend(终点1, e9, len2 * 0.3, Angle.FromDegrees(180 - 45));
                var p4 = e9;
                var p5 = Cal.RotateExtend(终点1, e9, len2 * 0.3, Angle.FromDegrees(-180 + 45));
                // np appears twice, so the list read in order runs Origin, np, p3, back to np,
                // then p5.
                List<BoundaryPoint> 端点av = new List<BoundaryPoint> { 终点1, e9, p3, p4, p5 };
                return 端点av;
            }

            /// <summary>
            /// Opens SourceObj for write and returns with nothing changed if no entity comes back.
            /// The source's endpoint is replaced by index, but referenced objects are matched by
            /// position, so Origin must still hold the old endpoint location when this runs.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ApplyVertexEdit(BoundaryPoint np)
            {
                Entity en = SkyGIS.o.GetEn_(SourceObj.en.ObjectId, OpenMode.ForWrite);
                if (en == null)
                {
                    return;
                }

                SkyGIS.Engine.CadDatOp.ObjDat obj = new SkyGIS.Engine.CadDatOp.ObjDat(en, true, true);
                if (AtStart)
                {
                    obj.ver.ps[0] = np;
                }
                else
                {
                    obj.ver.ps[obj.ver.ps.Count - 1] = np;
                }
                obj.ver.SaveVer_();

                // ToList iterates over a copy of the "拓扑引用" reference list.
                foreach (var p in SourceObj.body.GetObjRef(@"拓扑引用").objs.ToList())
                {
                    var en9 = SkyGIS.o.GetEn_(p.en.ObjectId, OpenMode.ForWrite);
                    if (en9 != null)
                    {
                        var d = new SkyGIS.Engine.CadDatOp.ObjDat(en9, true, true);
                        var tp = 0;
                        for (var i = 0; i < d.ver.ps.Count;)
                        {
                            // Each vertex within 1e-4 of Origin is moved to np and the version
                            // saved at once, so several matching vertices in one object are all
                            // moved.
                            if (Cal.Distance(d.ver.ps[i], Origin) < 1e-4)
                            {
                                d.ver.ps[i] = np;
                                d.ver.SaveVer_();
                            }
                            i += 1;
                            tp += 1;
                            if (tp >= d.ver.ps.Count)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The endpoint position before the edit, which ApplyVertexEdit uses to find matching
            /// vertices.
            /// </summary>
            public BoundaryPoint Origin;
            public SkyGIS.Engine.CadDatOp.ObjDat SourceObj;
            public SkyGIS.Engine.CadDatOp.ObjDat TargetObj;
            public double SnapDistance;
        }

    }
}
