/*
 * Callback bodies used by the CAD topology checks: DelegateCache holds repair actions on tree
 * nodes, vertex-order fixes, and compare predicates on areas, angles and code values.
 * LayerCodeContext and CrossingCheckContext carry the state a predicate or loop body needs. The
 * two overlap scans fill one shared OverlapPairs list, so ToObjs and OverlapPairs must both be set
 * before either scan runs. CrossNodeMenuContext ties a tree node to its fly and command menu
 * handlers.
 */
using System;
using System.Collections.Generic;

using Autodesk.AutoCAD.DatabaseServices;

using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using LanriNex.Engine.DatError;
using LanriNex.CADBase.Engine.CadDatOp;

namespace TopologyRules
{
    internal static partial class CadCheckRules
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// 修复坐标级别的拓扑错误
            /// </summary>
            /// <param name="node"></param>
            internal void BuildPolygonFromNode(NodeItem node)
            {
                var t = node.tag as vsObj;
                var fwA = t.tag_qsx;
                var fwB = t.tag_fw;

                // Both objects go through XiuFu.重构 before the union, so the union uses their
                // geometry after that step.
                XiuFu.重构(new List<ObjDat> { fwA, fwB }, false, 0.01, 0.1);
                GeoAPI.Geometries.IGeometry g3 = fwA.ver.g.Union(fwB.ver.g);
                // If the union is absent or is anything other than a single Polygon (for example,
                // a MultiPolygon from two shapes that do not touch), the method returns and
                // nothing is written.
                if (g3 == null || g3.OgcGeometryType != GeoAPI.Geometries.OgcGeometryType.Polygon)
                {
                    return;
                }
                var g2 = g3 as GeoAPI.Geometries.IPolygon;
                var ps = new List<BoundaryPoint>();
                // Every coordinate of the union polygon is copied in order, and the result is then
                // simplified with the configured topology and angle tolerances.
                for (int ix = 0; ix < g2.Coordinates.Length; ix++)
                {
                    ps.Add(new BoundaryPoint(g2.Coordinates[ix].X, g2.Coordinates[ix].Y));
                }
                ps = CadCheckRules.SimplifyPolyline(ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, 3);
                // Only fwA's entity is opened for write and given the merged outline; fwB's entity
                // is not changed here.
                var ens = (Entity)SkyGIS.o.GetEn_(fwA.en.ObjectId, OpenMode.ForWrite);
                if (ens == null)
                {
                    return;
                }
                var __obj = new ObjDat(ens, true, true);
                __obj.ver.ps = ps;
                __obj.ver.SaveVer_();
                CadCheckRules.SyncLabelText(t.tag_fw, t.tag_fw, false);
                // The Contains check adds the status prefix only once, so running the repair again
                // on the same node does not stack prefixes.
                if (!node.treeNode.Text.Contains(StringTable.StringTable.GetStringByToken(83142)))
                {
                    node.treeNode.Text = String.Concat(StringTable.StringTable.GetStringByToken(83142), node.treeNode.Text);
                }
            }

            internal double GetVsObjArea(vsObj t)
            {
                return t.Area;
            }

            internal void FlyToNode(NodeItem node)
            {
                node.fly(80, true, false);
            }

            internal void ProcessNode(NodeItem node)
            {
                CadCheckRules.ResolveTreeNode(node);
            }

            /// <summary>
            /// Both tags must hold boxed doubles, because the unboxing cast throws
            /// InvalidCastException for any other type.
            /// </summary>
            internal bool IsTagGreater(NodeItem a, NodeItem b)
            {
                return (double)a.tag > (double)b.tag;
            }

            internal bool HasObject(ObjDat t)
            {
                return t != null;
            }

            internal bool IsSmallerArea(ObjDat a, ObjDat b)
            {
                return a.ver.g.Area < b.ver.g.Area;
            }

            internal bool TagAngleDescending(BoundaryPoint a, BoundaryPoint b)
            {
                return a.tagAngle > b.tagAngle;
            }

            internal bool TagAngleAscending(BoundaryPoint a, BoundaryPoint b)
            {
                return a.tagAngle < b.tagAngle;
            }

            internal bool TagAngleDescendingOrder(BoundaryPoint a, BoundaryPoint b)
            {
                return a.tagAngle > b.tagAngle;
            }

            internal bool TagAngleAscendingOrder(BoundaryPoint a, BoundaryPoint b)
            {
                return a.tagAngle < b.tagAngle;
            }

            /// <summary>
            /// The global flag picks the direction, and the ring is reoriented around its
            /// centroid-based point. The changed result is not read afterwards.
            /// </summary>
            internal void EnsureClockwiseOrder(ObjDat obj)
            {
                bool changed;
                if (RalvoDor.AppHost.AppContext.fw重构为顺时针)
                {
                    obj.ver.ps = CadCheckRules.OrientClockwise(obj.ver.ps, obj.ver.z质心最佳点, out changed);
                }
                else
                {
                    obj.ver.ps = CadCheckRules.OrientCounterClockwise(obj.ver.ps, obj.ver.z质心最佳点, out changed);
                }
            }

            /// <summary>
            /// Open outlines and outlines with fewer than three points are left alone. Otherwise,
            /// the start point moves to the corner chosen by the top-left sort.
            /// </summary>
            internal void NormalizeVertexOrder(ObjDat obj)
            {
                if (!obj.ver.isClosed || obj.ver.ps.Count < 3)
                {
                    return;
                }
                var sorted = obj.ver.Get四至方位2(35).四至坐标_按左上角排序();
                // An empty sort result falls back to the current points, so the comparison below
                // finds no difference.
                if (sorted.Count == 0)
                {
                    sorted = obj.ver.ps;
                }
                // The outline is replaced only when the start points differ by more than 0.001.
                // For example, sorted[0] at (10,20) and ps[0] at (10,20.5) differ, so the sorted
                // list is used.
                if (SkyGe.GisBase.Cal.Distance2(sorted[0], obj.ver.ps[0]) > 0.001)
                {
                    obj.ver.ps = sorted;
                }
            }

            internal void SimplifyPoints(ObjDat obj)
            {
                List<BoundaryPoint> removed;
                // The points removed by CleanPolyline come back through the out parameter, but
                // only the cleaned outline is stored.
                obj.ver.ps = CadCheckRules.CleanPolyline(obj.ver.ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, out removed);
            }

            internal void SplitByAngle(ObjDat obj)
            {
                List<List<BoundaryPoint>> pssList;
                // The outline becomes the output of RemoveSelfIntersections, using the topology
                // and angle tolerances. The piece lists in pssList are not stored.
                obj.ver.ps = CadCheckRules.RemoveSelfIntersections(obj.ver.ps, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, out pssList);
            }

            internal bool HasSameCassCode(ObjDat a, ObjDat b)
            {
                // This compares the code strings as they are, while the list comparers below
                // compare them as integers.
                return a.zd.CASS码_完整 == b.zd.CASS码_完整;
            }

            /// <summary>
            /// This reads each group's first element, so both lists must be non-empty, and the code
            /// strings are converted with toInt before comparing.
            /// </summary>
            internal bool CompareCassCodeGreater(List<ObjDat> a, List<ObjDat> b)
            {
                return RalvoDor.DatServices.toInt(a[0].zd.CASS码_完整) > RalvoDor.DatServices.toInt(b[0].zd.CASS码_完整);
            }

            internal bool SameCassCodeEntry(BuildingFloors2.BuildingFloorModel a, BuildingFloors2.BuildingFloorModel b)
            {
                return a.BuildingObject.zd.CASS码_完整 == b.BuildingObject.zd.CASS码_完整;
            }

            /// <summary>
            /// This works like CompareCassCodeGreater, but reads the code through each floor
            /// model's BuildingObject, and both lists again need at least one element.
            /// </summary>
            internal bool CompareCassCodeGreaterEntries(List<BuildingFloors2.BuildingFloorModel> a, List<BuildingFloors2.BuildingFloorModel> b)
            {
                return RalvoDor.DatServices.toInt(a[0].BuildingObject.zd.CASS码_完整) > RalvoDor.DatServices.toInt(b[0].BuildingObject.zd.CASS码_完整);
            }
        }

        private sealed class LayerCodeContext
        {
            public ObjDat obj;

            /// <summary>
            /// This is true when the given layer name matches the layer of the captured obj's
            /// entity, so obj must be set first.
            /// </summary>
            internal bool IsOnSameLayer(string t)
            {
                return t == ((Entity)obj.en).Layer;
            }
        }

        private sealed class CrossingCheckContext
        {
            public List<ObjDat> ToObjs;
            public List<ConnectionPairBuilder> OverlapPairs;
            public bool check2;

            /// <summary>
            /// For every item in ToObjs whose box overlaps fw's box within 0.2, the two objects are
            /// linked in each other's body. An intersection pair is recorded only when the outlines
            /// actually cross, using a 0.001 tolerance.
            /// </summary>
            internal void FindOverlapsForward(ObjDat fw)
            {
                foreach (var t in ToObjs)
                {
                    if (!fw.ver.box.包围盒是否重叠(t.ver.box, 0.2))
                    {
                        continue;
                    }
                    t.body.Add(StringTable.StringTable.GetStringByToken(83046), fw);
                    fw.body.Add(StringTable.StringTable.GetStringByToken(83046), t);
                    var points = CadCheckRules.FindPolylineIntersections(t.ver.ps, fw.ver.ps, t, fw, 0.001);
                    if (points.Count == 0)
                    {
                        continue;
                    }

                    // In this scan the list item is the start and fw is the end, which is the
                    // reverse of the order used in FindOverlapsBackward.
                    var t2 = new ConnectionPairBuilder();
                    t2.Points = points;
                    t2.StartObj = t;
                    t2.EndObj = fw;
                    OverlapPairs.Add(t2);
                }
            }

            /// <summary>
            /// This scan skips objA itself, and it always links box-overlapping objects but only
            /// searches for intersections when check2 is true.
            /// </summary>
            internal void FindOverlapsBackward(ObjDat objA)
            {
                foreach (var t in ToObjs)
                {
                    if (ReferenceEquals(objA, t))
                    {
                        continue;
                    }
                    if (!objA.ver.box.包围盒是否重叠(t.ver.box, 0.2))
                    {
                        continue;
                    }
                    objA.body.Add(StringTable.StringTable.GetStringByToken(83046), t);
                    t.body.Add(StringTable.StringTable.GetStringByToken(83046), objA);
                    if (!check2)
                    {
                        continue;
                    }
                    var xbx = CadCheckRules.FindPolylineIntersections(objA.ver.ps, t.ver.ps, objA, t, 0.001);
                    if (xbx.Count == 0)
                    {
                        continue;
                    }
                    var pjwx = new ConnectionPairBuilder();
                    pjwx.Points = xbx;
                    pjwx.StartObj = objA;
                    pjwx.EndObj = t;
                    OverlapPairs.Add(pjwx);
                }
            }
        }

        private sealed partial class CrossNodeMenuContext
        {
            public NodeItem node;
            public LanriNex.CmdFun Command;

            internal void OnFlyRequested(object sender, EventArgs e)
            {
                node.fly(80, true, false);
            }

            /// <summary>
            /// The command is created on the first click and reused on later clicks, and it runs
            /// ApplyFix through RunCmdT.
            /// </summary>
            internal void OnRunCommand(object sender, EventArgs e)
            {
                if (Command == null)
                {
                    Command = new LanriNex.CmdFun(ApplyFix);
                }
                SkyGIS.o.RunCmdT(Command, "", true, true);
            }
        }
    }
}
