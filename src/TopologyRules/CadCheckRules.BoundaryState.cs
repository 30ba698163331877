/*
 * Works out how a closed object relates to the objects near it and wires menu actions for the
 * error nodes this produces. ResolveOverlaps first builds a candidate list from the object's
 * references and from Candidates. It then tests each candidate for containment or intersection.
 * Contained or fully overlapping candidates are linked both ways and counted in OverlapCount,
 * while larger partial overlaps produce remainder regions. Those regions go into idts and into the
 * candidate's tag list, and geometry failures add the object to error. The handler classes lazily
 * create and cache delegates that feed ErrorStatic.xf修复选中项目. AreaFilterState and AngleSplitter are
 * per-item collectors that append into lists owned by their caller.
 */
using System;
using RalvoDor;
using SkyGIS;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Geometries;
using LanriNex;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace TopologyRules;
using StringTable = global::StringTable.StringTable;
static partial class CadCheckRules
{
    private sealed partial class BoundaryState
    {
        internal void ResolveOverlaps(ObjDat obj)
        {
            // Starts from the objects referenced under 包围盒. For multi-part objects, Candidates
            // whose extents overlap any part are appended below.
            List<ObjDat> related = obj.body.GetObjRefObjDats(包围盒);
            // An object without geometry is skipped entirely: nothing is compared and nothing is
            // added to error.
            if (obj.ver.g == null)
            {
                return;
            }
            if (obj.PolsObjDats != null)
            {
                obj.ver.UpGe();
                foreach (ObjDat part in obj.PolsObjDats)
                {
                    foreach (ObjDat candidate in Candidates)
                    {
                        // The extent test uses a tolerance of 0.0001. Duplicates are not removed,
                        // so a candidate whose extent overlaps two parts is added twice and later
                        // processed twice.
                        if (part.ver.包围盒是否重叠(candidate.ver, 0.0001))
                        {
                            related.Add(candidate);
                        }
                    }
                }
            }
            foreach (ObjDat item in related)
            {
                // Candidates without geometry cannot be compared, so they are skipped silently.
                if (item.ver.g == null)
                {
                    continue;
                }
                bool contained = false;
                try
                {
                    // When either side has parts, every inner geometry must lie inside at least
                    // one outer geometry. Example: inner parts A and B, outer parts X and Y. If A
                    // is inside Y, contained becomes true and the loop moves on to B. If B is in
                    // neither, contained ends false and the outer loop stops.
                    if (item.PolDat != null || obj.PolDat != null)
                    {
                        List<IGeometry> outerGeometries = new List<IGeometry>() { obj.ver.GetGe(true) };
                        if (obj.PolDat != null)
                        {
                            outerGeometries = obj.PolDat.GetGeometrys();
                        }
                        List<IGeometry> innerGeometries = new List<IGeometry>() { item.ver.g };
                        if (item.PolDat != null)
                        {
                            innerGeometries = item.PolDat.GetGeometrys();
                        }
                        // If innerGeometries is empty, contained stays false and the candidate
                        // falls through to the intersection test.
                        foreach (IGeometry inner in innerGeometries)
                        {
                            foreach (IGeometry outer in outerGeometries)
                            {
                                contained = outer.Contains(inner);
                                if (contained)
                                {
                                    break;
                                }
                            }
                            if (!contained)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        IGeometry outerGeometry = obj.ver.GetGe(true);
                        IGeometry innerGeometry = item.ver.g;
                        contained = outerGeometry.Contains(innerGeometry);
                    }
                }
                catch (Exception)
                {
                    // A geometry exception records obj as an error, but processing goes on:
                    // contained stays false, so the intersection path below still runs.
                    error.Add(obj);
                }

                // Full containment links the pair under the two token strings, counts it, and
                // skips intersection analysis for this candidate.
                if (contained)
                {
                    obj.body.Add(StringTable.GetStringByToken(7012), item);
                    item.par.Add(StringTable.GetStringByToken(15522), obj);
                    OverlapCount++;
                    continue;
                }

                List<InterDat> intersections = obj.ver.qjj交集检查(item.ver);
                if (intersections == null)
                {
                    // A null intersection result is treated as a failure; the object is flagged
                    // and the next candidate is tried.
                    error.Add(obj);
                    continue;
                }
                foreach (InterDat inter in intersections)
                {
                    // Intersections with typeInt below 3 are ignored. Only the remaining ones are
                    // examined piece by piece.
                    if (inter.typeInt < 3)
                    {
                        continue;
                    }
                    foreach (vsObj piece in inter.vs)
                    {
                        if (item.ver.sfcd是否完全重叠(piece.vs))
                        {
                            // This continue moves to the next piece, not the next intersection.
                            // Several pieces can therefore each link the same pair and raise
                            // OverlapCount more than once.
                            obj.body.Add(StringTable.GetStringByToken(7012), item);
                            item.par.Add(StringTable.GetStringByToken(15522), obj);
                            OverlapCount++;
                            continue;
                        }
                        double interArea = inter.Arge;
                        double itemArea = item.ver.g.Area;
                        // If the overlap area matches the candidate's whole area within 1e-07, the
                        // candidate is treated as lying inside obj. Example: item area 25.0 and
                        // Arge 25.00000005 differ by 5e-8, so they are linked.
                        if (Math.Abs(interArea - itemArea) < 1e-07)
                        {
                            obj.body.Add(StringTable.GetStringByToken(7012), item);
                            item.par.Add(StringTable.GetStringByToken(15522), obj);
                            OverlapCount++;
                        }
                        else if (piece.Area > AppHost.AppContext.tp拓扑.tprc拓扑容差)
                        {
                            // Partial overlaps larger than the topology tolerance record both
                            // layers on the piece before the remainder is computed.
                            piece.layer1 = obj.en.Layer;
                            piece.layer2 = item.en.Layer;
                            try
                            {
                                // The remainder is the candidate's geometry minus the intersection
                                // geometry, i.e. the part of the candidate outside obj.
                                IGeometry remainder = item.ver.g.Difference(inter.g);
                                if (remainder != null)
                                {
                                    List<InterDat> results = new List<InterDat>();
                                    ObjVer.取图形结果集(obj.ver, remainder, results, obj.ver, item.ver);
                                    if (results != null)
                                    {
                                        foreach (InterDat result in results)
                                        {
                                            foreach (vsObj region in result.vs)
                                            {
                                                // Zero-area regions are dropped. The negated
                                                // comparison also drops a NaN area.
                                                if (!(region.Area > 0d))
                                                {
                                                    continue;
                                                }
                                                // Each kept region is simplified with the topology
                                                // and angle tolerances, then tagged with the
                                                // candidate, obj, the current piece and the full
                                                // intersection list.
                                                region.vs = CadCheckRules.SimplifyPolyline(region.vs, AppHost.AppContext.tp拓扑.tprc拓扑容差, AppHost.AppContext.tp拓扑.jjrc夹角容差, 3);
                                                region.tag_fw = item;
                                                region.tag_qsx = obj;
                                                region.tag_fw重叠区域_当前 = piece;
                                                region.tag_fw重叠区域_全部 = intersections;
                                                // The tag list is created on first use and shared by
                                                // all regions found for this candidate across every
                                                // obj processed.
                                                if (item.tag == null)
                                                {
                                                    item.tag = new List<vsObj>();
                                                }
                                                (item.tag as List<vsObj>).Add(region);
                                                idts.Add(region);
                                                // A link is added for every kept region, so one
                                                // candidate can be linked to obj several times.
                                                obj.body.Add(StringTable.GetStringByToken(16576), item);
                                                item.par.Add(StringTable.GetStringByToken(16434), obj);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // If the difference or result extraction throws, the candidate's
                                // whole outline with its full area is recorded instead. Regions
                                // added before the exception stay in place alongside this one.
                                if (item.tag == null)
                                {
                                    item.tag = new List<vsObj>();
                                }
                                List<vsObj> tagList = item.tag as List<vsObj>;
                                vsObj fallback = new vsObj(item.ver.ps, item.ver.g.Area);
                                fallback.tag_fw = item;
                                fallback.tag_qsx = obj;
                                fallback.tag_fw重叠区域_当前 = piece;
                                fallback.tag_fw重叠区域_全部 = intersections;
                                tagList.Add(fallback);
                                idts.Add(fallback);
                                obj.body.Add(StringTable.GetStringByToken(16576), item);
                                item.par.Add(StringTable.GetStringByToken(16434), obj);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Binds menu clicks for one node. OnFixClick calls xf修复选中项目 directly with false; the other
    /// clicks go through SkyGIS.o.RunCmdT and pass true.
    /// </summary>
    private sealed class MenuNodeHandler
    {
        public NodeItem Node;
        public ErrorStatic.xfFunction FixCallback;
        public CmdFun ShowCommand;
        public CmdFun RepairCommand;
        public CmdFun SelectCommand;

        internal void OnFixClick(object sender, EventArgs e)
        {
            // The fly-to callback is created on the first click and reused afterwards.
            ErrorStatic.xf修复选中项目(Node, FixCallback ?? (FixCallback = new ErrorStatic.xfFunction(FlyToNode)), false);
        }

        internal void FlyToNode(NodeItem node)
        {
            // Flies to the node using a fixed value of 80.
            node.fly(80d, true, false);
        }

        internal void OnShowClick(object sender, EventArgs e)
        {
            // The command wrapper is cached per handler instance, so repeated clicks reuse the
            // same CmdFun.
            CmdFun command = ShowCommand ?? (ShowCommand = new CmdFun(FixWithNz));
            SkyGIS.o.RunCmdT(command, "", true, true);
        }

        internal void FixWithNz(object state)
        {
            // DelegateCache fields are static and shared by every handler instance. Whichever
            // handler runs first creates the delegate, and all later ones reuse it.
            ErrorStatic.xf修复选中项目(Node, DelegateCache.FixDelegateThree ?? (DelegateCache.FixDelegateThree = new ErrorStatic.xfFunction(DelegateCache.Instance.ResetNode)), true);
        }

        internal void OnRepairClick(object sender, EventArgs e)
        {
            CmdFun command = RepairCommand ?? (RepairCommand = new CmdFun(FixWithOa));
            SkyGIS.o.RunCmdT(command, "", true, true);
        }

        internal void FixWithOa(object state)
        {
            ErrorStatic.xf修复选中项目(Node, DelegateCache.FixDelegateFour ?? (DelegateCache.FixDelegateFour = new ErrorStatic.xfFunction(DelegateCache.Instance.ApplyOverlapFix)), true);
        }

        internal void OnSelectClick(object sender, EventArgs e)
        {
            CmdFun command = SelectCommand ?? (SelectCommand = new CmdFun(FixWithOc));
            SkyGIS.o.RunCmdT(command, "", true, true);
        }

        internal void FixWithOc(object state)
        {
            ErrorStatic.xf修复选中项目(Node, DelegateCache.FixDelegateFive ?? (DelegateCache.FixDelegateFive = new ErrorStatic.xfFunction(DelegateCache.Instance.BuildPolygonFromNode)), true);
        }
    }

    /// <summary>
    /// The group-level counterpart of MenuNodeHandler. One click fixes directly and the other runs
    /// through RunCmdT, both acting on fwNode.
    /// </summary>
    private sealed class GroupNodeHandler
    {
        public NodeItem fwNode;
        public CmdFun LastCommand;

        internal void OnFixAllClick(object sender, EventArgs e)
        {
            // Uses the shared FlyToNode delegate from DelegateCache rather than a per-instance
            // callback.
            ErrorStatic.xf修复选中项目(fwNode, DelegateCache.FixDelegateSix ?? (DelegateCache.FixDelegateSix = new ErrorStatic.xfFunction(DelegateCache.Instance.FlyToNode)), false);
        }

        internal void OnSelectRunClick(object sender, EventArgs e)
        {
            CmdFun command = LastCommand ?? (LastCommand = new CmdFun(FixWithOf));
            SkyGIS.o.RunCmdT(command, "", true, true);
        }

        internal void FixWithOf(object state)
        {
            ErrorStatic.xf修复选中项目(fwNode, DelegateCache.FixDelegateSeven ?? (DelegateCache.FixDelegateSeven = new ErrorStatic.xfFunction(DelegateCache.Instance.ProcessNode)), true);
        }
    }

    private sealed class AreaFilterState
    {
        public double 最小面积;
        public List<ObjDat> argeMin;

        /// <summary>
        /// Only closed items with geometry are considered. The comparison is strict, so with 最小面积 =
        /// 10 an area of 10 is not collected but 9.99 is. Exceptions while reading the area are
        /// swallowed, and the item is simply not collected.
        /// </summary>
        internal void CollectSmallArea(ObjDat item)
        {
            if (item.ver.isClosed)
            {
                try
                {
                    if (item.ver.g != null)
                    {
                        if (item.ver.g.Area < 最小面积)
                        {
                            argeMin.Add(item);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    private sealed partial class AngleSplitter
    {
        public double 锐角;
        public double 钝角;
        public double 夹角容差;
        public List<BoundaryPoint> PrimaryPoints;
        public List<BoundaryPoint> SecondaryPoints;

        /// <summary>
        /// Splits the item's vertices into two point lists using the 锐角 and 钝角 thresholds and 夹角容差.
        /// Both results are appended to the caller's lists, and every point is stamped with the
        /// item's description.
        /// </summary>
        internal void SplitByAngle(ObjDat item)
        {
            List<BoundaryPoint> primary;
            List<BoundaryPoint> secondary;
            CadCheckRules.SplitByAngle(item.ver.ps, 锐角, 钝角, 夹角容差, out primary, out secondary);
            PrimaryPoints.AddRange(primary);
            SecondaryPoints.AddRange(secondary);
            // The description is looked up from the application context using the code prefix of
            // item.zd, and one value is shared by all points of this item.
            string description = ((RalvoDor.记忆)GetAppContext()).jz建筑.Get建筑物描述((string)GetCodePrefix(item.zd));
            foreach (BoundaryPoint point in secondary)
            {
                // The description is assigned after AddRange, but the lists hold the same point
                // objects. The entries already in PrimaryPoints and SecondaryPoints therefore
                // receive it too.
                point.Objdat = description;
            }
            foreach (BoundaryPoint point in primary)
            {
                point.Objdat = description;
            }
        }
    }
}
