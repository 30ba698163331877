/*
 * Runs a parcel and building area check over CAD objects that the caller has already sorted into
 * lists, and builds a tree of report nodes. RunAreaCheck first reads geometry and attributes and
 * runs the topology rule checks on zones. It then asks the user to confirm the polygon groups
 * built from the pending objects, and stops early if they decline or if the queried count differs.
 * Past that point it checks overlaps and ownership, links zones to their contents, and compares
 * each building outline with the floor objects collected for it. ErrorCount later sums errors over
 * the ReportNodes this produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CadBuildingGrouping;
using CadDataOps;
using CadProximity;
using GeoAPI.Geometries;
using OwnershipBoundaryCheck;
using ParcelLabeling;
using PolygonGrouping;
using RalvoDor;
using LanriNex;
using LanriNex.Engine.CadDatOp;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;
using TopologyRules;
using BuildingFloors2;

namespace CadAreaCheck
{
    #region ParcelAreaChecker
    internal class ParcelAreaChecker
    {
        #region 变量定义

        public List<string> SourceLayerNames;
        /// <summary>
        /// Filled by RunAreaCheck from Buildings, keyed by each entity's ObjectId.OldId; built
        /// before ToPols_ reassigns Buildings.
        /// </summary>
        public Dictionary<int, ObjDat> SourceObjectsByOldId;
        public List<string> ExtraLayerNames;
        /// <summary>
        /// Filled by RunAreaCheck from PendingObjects, keyed the same way as SourceObjectsByOldId.
        /// </summary>
        public Dictionary<int, ObjDat> TargetObjectsByOldId;
        public List<string> ExcludedLayerNames;
        /// <summary>
        /// Filled by RunAreaCheck from Zones, keyed by OldId through GetObjectId.
        /// </summary>
        public Dictionary<int, ObjDat> ExtraObjectsByOldId;
        public List<ObjDat> Buildings; //建筑物
        public List<ObjDat> MergedParts;
        public List<ObjDat> AuxiliaryObjects;
        public List<ObjDat> ParcelObjects;
        public List<ObjDat> Zones;
        public List<ObjDat> OwnershipExtras;
        public List<ObjDat> DiffObjects;
        public List<ObjDat> PendingObjects;
        public List<ObjDat> ClippedObjects;
        public List<ObjDat> OverlapCandidates;
        public List<NodeItem> ReportNodes;
        /// <summary>
        /// Created by RunAreaCheck from the confirmed pending groups plus the zones; its Parcels
        /// drive the floor-area comparison and its BuildErrorReport adds the last report node.
        /// </summary>
        public BoundaryBuilder ObjectCollector;
        private NodeItem OverlapNode;
        private NodeItem DistanceAngleNode;
        private NodeItem LineTangentNode;
        private NodeItem DistanceNode;
        private NodeItem WindingNode;
        private NodeItem CornerNode;
        public List<NodeItem> CheckNodes;
        /// <summary>
        /// Set true when RunAreaCheck starts and false only once the confirmation and count check
        /// pass, so either early return leaves it true.
        /// </summary>
        public bool HasPendingChanges;

        #endregion

        #region 方法定义

        // 各组对象、报告节点先为空，由调用处按图层分好放进来，RunAreaCheck 再加上检查结果
        public ParcelAreaChecker()
        {
            // The layer-name lists and the three id dictionaries are not created here; the
            // dictionaries stay null until RunAreaCheck builds them.
            Buildings = new List<ObjDat>();
            MergedParts = new List<ObjDat>();
            AuxiliaryObjects = new List<ObjDat>();
            ParcelObjects = new List<ObjDat>();
            Zones = new List<ObjDat>();
            OwnershipExtras = new List<ObjDat>();
            DiffObjects = new List<ObjDat>();
            PendingObjects = new List<ObjDat>();
            ClippedObjects = new List<ObjDat>();
            OverlapCandidates = new List<ObjDat>();
            ReportNodes = new List<NodeItem>();
            CheckNodes = new List<NodeItem>();
        }

        /// <summary>
        /// Sums GetErrorCout over the top-level report nodes only, so the six check nodes count
        /// through the container node they are placed in at the end of RunAreaCheck.
        /// </summary>
        public int ErrorCount()
        {
            var count = 0;
            foreach (NodeItem node in ReportNodes)
            {
                // A node whose text contains the string from this token is left out of the total.
                if (node.text.Contains(StringTable.StringTable.GetStringByToken(28246)))
                {
                    continue;
                }
                count += node.GetErrorCout();
            }
            return count;
        }

        public void RunAreaCheck()
        {
            // Raised before any work so that a cancelled or mismatched confirmation further down
            // leaves the flag set.
            HasPendingChanges = true;
            CollectGarbage();
            foreach (var item in OverlapCandidates)
            {
                ReadVersion(item, false);
                ReadZoneData(item, false);
            }

            // The node title is the token's format string filled with the topology tolerance; the
            // node holds its own copy of the candidate list.
            OverlapNode = new NodeItem(string.Format(StringTable.StringTable.GetStringByToken(14952), RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差), false, true, true);
            var overlapObjects = new List<ObjDat>();
            overlapObjects.AddRange(OverlapCandidates);
            OverlapNode.tagObjs = overlapObjects;
            // A delegate stored on the node; the box-overlap grouping runs only when the node
            // calls it, not here.
            OverlapNode.XFcode2 =
                nd => ProximityGrouper.GroupByBoxOverlap(nd, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差, false);
            // Zones are matched against themselves with tolerance 0.01, then against the pending
            // objects and buildings together under a second token.
            ObjListExtensions.MarkOverlappingBoxes(Zones, Zones, StringTable.StringTable.GetStringByToken(28264), 100, 0.01, true);

            var jsqc = new List<ObjDat>();
            jsqc.AddRange(PendingObjects);
            jsqc.AddRange(Buildings);
            ObjListExtensions.MarkOverlappingBoxes(Zones, jsqc, StringTable.StringTable.GetStringByToken(28284), 100, 0.01, true);

            // Each rule returns its own node; the tolerances come from AppContext directly or
            // through GetSettings, which returns the same object.
            DistanceAngleNode = CadCheckRules.CollectDistanceAngleErrors(Zones, RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差, ((RalvoDor.记忆)GetSettings()).tp拓扑.tprc拓扑容差);
            LineTangentNode = CadCheckRules.CollectLineTangentErrors(Zones, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
                ((RalvoDor.记忆)GetSettings()).tp拓扑.jjrc夹角容差, StringTable.StringTable.GetStringByToken(28264), StringTable.StringTable.GetStringByToken(28284), false);
            DistanceNode = CadCheckRules.CollectDistanceErrors(Zones, ((RalvoDor.记忆)GetSettings()).tp拓扑.tprc拓扑容差);
            WindingNode = CadCheckRules.CollectWindingErrors(Zones);
            CornerNode = CadCheckRules.CollectCornerErrors(Zones);
            // These six nodes are appended here, before the confirmation, so they are added even
            // if the run returns early; repeated runs on one instance keep appending.
            CheckNodes.Add(OverlapNode);
            CheckNodes.Add(CornerNode);
            CheckNodes.Add(DistanceAngleNode);
            CheckNodes.Add(LineTangentNode);
            CheckNodes.Add(WindingNode);
            CheckNodes.Add(DistanceNode);

            SourceObjectsByOldId = new Dictionary<int, ObjDat>();
            foreach (var item in Buildings)
            {
                // Dictionary.Add throws ArgumentException if two objects share an OldId, which
                // ends the run at this point.
                SourceObjectsByOldId.Add(((DBObject)GetEntity(item)).ObjectId.OldId, item);
            }

            TargetObjectsByOldId = new Dictionary<int, ObjDat>();
            foreach (var item in PendingObjects)
            {
                TargetObjectsByOldId.Add(((DBObject)GetEntity(item)).ObjectId.OldId, item);
            }

            ExtraObjectsByOldId = new Dictionary<int, ObjDat>();
            foreach (var item in Zones)
            {
                ExtraObjectsByOldId.Add(GetObjectId(GetEntity(item)).OldId, item);
            }

            // Objects ToPols_ cannot turn into polygons come back in buildingLeftovers, which the
            // overlap check further down receives.
            Buildings = PolsOp.ToPols_(Buildings, out var buildingLeftovers, false);
            foreach (var item in ParcelObjects)
            {
                item.ReadVer_(false);
                item.ReadZD_(false);
            }
            // Marks building and parcel-object box overlaps under this token; the loop below reads
            // back the entries stored under it.
            ObjListExtensions.MarkOverlappingBoxes(Buildings, ParcelObjects, StringTable.StringTable.GetStringByToken(23770), 100, 0.01, true);

            ObjListExtensions.ForEachWithProgress(Buildings, StringTable.StringTable.GetStringByToken(17904), obj =>
            {
                foreach (var b in obj.body.GetObjRef(StringTable.StringTable.GetStringByToken(23770)).objs)
                {
                    try
                    {
                        // A parcel object is linked both ways with a building only when the centre
                        // of its box lies inside the building polygon; an exception for one pair
                        // is discarded and the loop goes on with the next pair.
                        if (obj.ver.点是否在多边形内(b.ver.box.CenV3d))
                        {
                            b.par.Add(StringTable.StringTable.GetStringByToken(16684), obj);
                            obj.body.Add(StringTable.StringTable.GetStringByToken(16684), b);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }, 100, true);

            // groupCount is taken before confirmation so that the objects queried back by id can
            // be checked against it.
            var groups = PolygonGroupService.GroupPolygonObjects(PendingObjects, out var pendingLeftovers, false);
            var groupCount = CountEntities(groups);
            if (!PolygonGroupService.RequestConfirmation(groups, StringTable.StringTable.GetStringByToken(3556)))
            {
                // The user declined: the formatted text is sent as a CAD command and nothing past
                // the six check nodes is built.
                RunCadCommand(FormatOutputText(StringTable.StringTable.GetStringByToken(19290)), new object[0]);
                return;
            }
            PendingObjects = PolygonGroupService.QueryObjDatsByIds(groups, StringTable.StringTable.GetStringByToken(3556));
            // For example 12 grouped entities but 11 objects returned by the query shows a message
            // and stops, leaving ReportNodes unchanged.
            if (this.PendingObjects.Count != groupCount)
            {
                MessageBox.Show(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19054)));
                return;
            }

            HasPendingChanges = false;

            Zones = PolsOp.ToPols_(Zones, out var zoneLeftovers, false);
            var jf = new NodeItem(StringTable.StringTable.GetStringByToken(28300), true, false, false);
            // Each overlap check gets the leftovers that ToPols_ returned for the same list; only
            // the building check passes true.
            jf.body.Add(BoundaryChecker.CheckOverlaps(Buildings, buildingLeftovers, true, StringTable.StringTable.GetStringByToken(28312), StringTable.StringTable.GetStringByToken(28330)));
            jf.body.Add(BoundaryChecker.CheckOverlaps(Zones, zoneLeftovers, false, StringTable.StringTable.GetStringByToken(28342), StringTable.StringTable.GetStringByToken(28366)));
            jf.body.Add(BoundaryChecker.CheckOverlaps(PendingObjects, pendingLeftovers, false, StringTable.StringTable.GetStringByToken(28380), StringTable.StringTable.GetStringByToken(28404)));
            var oUr =
                new NodeItem(StringTable.StringTable.GetStringByToken(28418), true, false, false);
            // Ownership is checked pending objects against zones and then zones against buildings,
            // each collecting its extra objects into its own list and colour.
            oUr.body.Add(BoundaryChecker.BuildOwnershipNode(PendingObjects, Zones,
                StringTable.StringTable.GetStringByToken(27930),
                StringTable.StringTable.GetStringByToken(28430),
                StringTable.StringTable.GetStringByToken(28452), OwnershipExtras, CADColorIndex.白));
            oUr.body.Add(BoundaryChecker.BuildOwnershipNode(Zones, Buildings,
                StringTable.StringTable.GetStringByToken(28478),
                StringTable.StringTable.GetStringByToken(28498),
                StringTable.StringTable.GetStringByToken(28518), DiffObjects, CADColorIndex.绿));
            ReportNodes.Add(jf);
            ReportNodes.Add(oUr);

            // Runs after the zone-building ownership check, because ClassifyZoneObjects reads the
            // references that check stored on each zone.
            ObjListExtensions.ForEachWithProgress(Zones, StringTable.StringTable.GetStringByToken(28542), ClassifyZoneObjects, 100, true);

            ObjectCollector = new BoundaryBuilder();
            ObjectCollector.ExtraSource = this;
            foreach (var item in PendingObjects)
            {
                AddObjectToCollector(ObjectCollector, item);
            }
            // Overlap weights are updated after all pending groups are added and before the zones
            // are added as ungrouped objects.
            FinishCollecting(ObjectCollector);
            ObjectCollector.AddUngroupedObjects(Zones);

            var freeBuildings = new List<ObjDat>();
            foreach (var a in Buildings)
            {
                var bb = a.par.GetObjRef(StringTable.StringTable.GetStringByToken(28498));
                // A building counts as free when nothing is stored under the token that the
                // zone-building ownership check used for the building side.
                if (bb.objs.Count == 0)
                {
                    foreach (var f难点 in AuxiliaryObjects)
                    {
                        if (f难点.ver == null)
                            continue;
                        // An auxiliary object is attached only if its layer name is the building's
                        // layer name plus the token's suffix and its first vertex lies inside the
                        // building.
                        if ($@"{a.layerName}{StringTable.StringTable.GetStringByToken(20542)}" !=
                            f难点.layerName || !a.ver.点是否在多边形内(f难点.ver.ps[0]))
                            continue;
                        a.body.Add(StringTable.StringTable.GetStringByToken(20556), f难点);
                    }

                    freeBuildings.Add(a);
                }
            }

            var aHBoVers = new List<BuildingFloorModel>();
            var fHBoVers = new List<BuildingFloorModel>();
            foreach (var a3 in freeBuildings)
            {
                // Buildings whose full code has no building definition are skipped.
                var buildingType = RalvoDor.AppHost.AppContext.jz建筑.Get取建筑物(a3.zd.CASS码_完整);
                if (buildingType == null)
                {
                    continue;
                }

                if (buildingType.lx类型 == StringTable.StringTable.GetStringByToken(7012))
                {
                    BuildingFloorModel hBoVer = new BuildingFloorModel(a3, null);
                    // A zero-area building is still listed unless the project setting to ignore
                    // such buildings is on.
                    if (hBoVer.建筑面积 > 0)
                        aHBoVers.Add(hBoVer);
                    else if (!((RalvoDor.记忆)GetProjectSettings()).zrz忽略不算面积的)
                        aHBoVers.Add(hBoVer);

                    continue;
                }

                // The second building type is listed only when it has no objects under the token
                // 20314 reference.
                if (buildingType.lx类型 == StringTable.StringTable.GetStringByToken(7020) &&
                    GetRefCount(a3.body.GetObjRef(StringTable.StringTable.GetStringByToken(20314))) == 0)
                {
                    BuildingFloorModel oo = new BuildingFloorModel(a3, null);
                    fHBoVers.Add(oo);
                }
            }

            var ycxerror = new NodeItem(StringTable.StringTable.GetStringByToken(28564), true, false, false);
            foreach (var fn in ObjectCollector.Parcels)
            foreach (var fn2 in fn.Buildings)
            {
                // A building with no collected floor objects gets one error node titled with its
                // own area.
                if (CountList(fn2.CollectObjects()) == 0)
                {
                    _ = new NodeItem(fn2.ObjData.ver.ps,
                        ycxerror, (string)ConcatText(StringTable.StringTable.GetStringByToken(28628),
                            fn2.ObjData.ver.Arem.ToString(StringTable.StringTable.GetStringByToken(25838))), false, true);
                    continue;
                }

                var floorObjs = fn2.CollectObjects();
                double floorArea = floorObjs.Sum(a => a.ver.g.Area);
                double morefloorArea = fn2.CollectObjects().Sum(a => a.tagDouble2);
                // The two areas differ only if morefloorArea is nonzero, since both are
                // ver.g.Area; e.g. an outline of 120 with floors of 100 gives 20, and with
                // morefloorArea 20 the second value is 0 and the building is skipped, while with 5
                // it is 15 and is reported.
                var ctrlName = GetGeometryArea(GetVerGeometry(fn2.ObjData.ver)) - floorArea;
                if (ctrlName > 0.001)
                {
                    ctrlName = fn2.ObjData.ver.g.Area - floorArea - morefloorArea;
                }

                if (ctrlName <= 0.001)
                    continue;
                var inters = new List<InterDat>();
                foreach (var floorObj in floorObjs)
                {
                    var diff = fn2.ObjData.ver.qcj差集检查(floorObj.ver);
                    if (diff == null)
                        continue;
                    inters.AddRange(diff);
                }

                // Intersections are deduplicated by their formatted area, and the pieces in each
                // by their own formatted area.
                inters = DatServices.sc删除重复(inters, vv => vv.Arge.ToString(StringTable.StringTable.GetStringByToken(83968)));
                foreach (var inter in inters) inter.vs = DatServices.sc删除重复(inter.vs, ssww => ssww.Area.ToString(StringTable.StringTable.GetStringByToken(25838)));

                inters = inters.Where(a => a.Arge > 0.01).ToList();
                var 有1移位置INter = false;
                // The flag stops after the first piece of the first intersection that has any, so
                // each building adds at most one node here.
                foreach (var inter in inters)
                {
                    if (inter.Arge <= 0.001 || 有1移位置INter == true) continue;
                    foreach (var vsObj in inter.vs)
                    {
                        _ = new NodeItem(vsObj.vs, ycxerror, (string)ConcatText(StringTable.StringTable.GetStringByToken(28628), ctrlName.ToString()), false, true);
                        有1移位置INter = true;
                        break;
                    }
                }
            }

            ReportNodes.Add(ycxerror);
            var jt = CadCheckRules.GroupWrappedErrorsByCode(aHBoVers, StringTable.StringTable.GetStringByToken(28642), null);
            ReportNodes.Add(jt);
            var jkj = CadCheckRules.GroupWrappedErrorsByCode(fHBoVers, StringTable.StringTable.GetStringByToken(28672), null);
            ReportNodes.Add(jkj);
            var xwc代表 = new NodeItem(StringTable.StringTable.GetStringByToken(28702), false, true, false);
            // The six check nodes move under one container, each given it as parent, in this fixed
            // order.
            CornerNode.par = xwc代表;
            DistanceAngleNode.par = xwc代表;
            LineTangentNode.par = xwc代表;
            WindingNode.par = xwc代表;
            DistanceNode.par = xwc代表;
            OverlapNode.par = xwc代表;
            xwc代表.body.Add(CornerNode);
            xwc代表.body.Add(DistanceAngleNode);
            xwc代表.body.Add(LineTangentNode);
            xwc代表.body.Add(WindingNode);
            xwc代表.body.Add(DistanceNode);
            xwc代表.body.Add(OverlapNode);
            ReportNodes.Add(xwc代表);
            // The collector's own error report is always the last top-level node.
            ReportNodes.Add(ObjectCollector.BuildErrorReport());
        }

        /// <summary>
        /// Called once for every zone. The zone's contents from the zone-building ownership check
        /// are split into house-like objects and accessory objects, and anything else goes to the
        /// house-like list.
        /// </summary>
        private void ClassifyZoneObjects(ObjDat br)
        {
            var ok = br.body.GetObjRef(StringTable.StringTable.GetStringByToken(28478)).objs;
            var mtk = new List<ObjDat>();
            var trtk = new List<ObjDat>();
            foreach (var a in ok)
            {
                // The house test goes through GetProjectSettings and the accessory test through
                // AppContext directly; both are the same object.
                if (((RalvoDor.记忆)GetProjectSettings()).jz建筑.Is是否房屋(a.zd.CASS码_前缀))
                {
                    mtk.Add(a);
                }
                else if (RalvoDor.AppHost.AppContext.jz建筑.Is是否附属(a.zd.CASS码_前缀))
                {
                    trtk.Add(a);
                }
                else
                {
                    mtk.Add(a);
                }
            }

            // The house-like list is stored on the zone under its own token before the overlap
            // passes.
            br.body.Adds(StringTable.StringTable.GetStringByToken(28098), mtk);

            // MergedParts is shared by all zones, so its references and the accessory ones are
            // cleared before each pass marks them again with tolerance 0.1 for this zone's lists.
            ObjListExtensions.ClearBodyObjects(trtk, StringTable.StringTable.GetStringByToken(20492));
            ObjListExtensions.ClearBodyObjects(MergedParts, StringTable.StringTable.GetStringByToken(20508));
            ObjListExtensions.ClearBodyObjects(trtk, StringTable.StringTable.GetStringByToken(20524));
            ObjListExtensions.MarkOverlappingBoxes(trtk, MergedParts, StringTable.StringTable.GetStringByToken(20492), 100, 0.1, false);
            ObjListExtensions.MarkOverlappingBoxes(MergedParts, mtk, StringTable.StringTable.GetStringByToken(20508), 100, 0.1, false);
            ObjListExtensions.MarkOverlappingBoxes(trtk, mtk, StringTable.StringTable.GetStringByToken(20524), 100, 0.1, false);

            // All auxiliary objects are read again on every call, once per zone.
            foreach (var t2 in AuxiliaryObjects)
            {
                t2.ReadVer_(false);
                t2.ReadZD_(false);
            }

            ObjDatClassifier.LinkAndClassify(mtk, trtk, MergedParts, AuxiliaryObjects, 0.1, false, false, false);
        }

        /// <summary>
        /// Forces a full garbage collection before the heavy reads in RunAreaCheck.
        /// </summary>
        internal static void CollectGarbage()
        {
            GC.Collect();
        }

        /// <summary>
        /// Casting wrappers like this one throw InvalidCastException when passed an object of
        /// another type.
        /// </summary>
        internal static void ReadVersion(object obj, bool flag)
        {
            ((ObjDat)obj).ReadVer_(flag);
        }

        internal static void ReadZoneData(object obj, bool flag)
        {
            ((ObjDat)obj).ReadZD_(flag);
        }

        /// <summary>
        /// Returns the same object as GetProjectSettings; callers cast it to RalvoDor.记忆.
        /// </summary>
        internal static object GetSettings()
        {
            return RalvoDor.AppHost.AppContext;
        }

        internal static object GetEntity(object obj)
        {
            return ((ObjDat)obj).en;
        }

        internal static ObjectId GetObjectId(object obj)
        {
            return ((DBObject)obj).ObjectId;
        }

        /// <summary>
        /// Expects the list of entities returned by GroupPolygonObjects.
        /// </summary>
        internal static int CountEntities(object list)
        {
            return ((List<Entity>)list).Count;
        }

        internal static object FormatOutputText(object text)
        {
            return SkyGIS.o.OutText((string)text);
        }

        internal static void RunCadCommand(object command, object args)
        {
            RalvoDor.cad.sc((string)command, (object[])args);
        }

        internal static void AddObjectToCollector(object collector, object obj)
        {
            ((BoundaryBuilder)collector).AddGroup((ObjDat)obj);
        }

        internal static void FinishCollecting(object collector)
        {
            ((BoundaryBuilder)collector).UpdateOverlapWeights();
        }

        internal static object GetProjectSettings()
        {
            return RalvoDor.AppHost.AppContext;
        }

        internal static int GetRefCount(object objRef)
        {
            return ((ObjRef<ObjDat>)objRef).Cout;
        }

        internal static int CountList(object list)
        {
            return ((List<ObjDat>)list).Count;
        }

        internal static object ConcatText(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Together with GetGeometryArea this gives ver.g.Area, the same value read directly
        /// elsewhere in RunAreaCheck.
        /// </summary>
        internal static object GetVerGeometry(object ver)
        {
            return ((ObjVer)ver).g;
        }

        internal static double GetGeometryArea(object geometry)
        {
            return ((IGeometry)geometry).Area;
        }

        #endregion
    }
    #endregion
}
