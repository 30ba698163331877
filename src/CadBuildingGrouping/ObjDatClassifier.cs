/*
 * Sorts CAD objects into category lists by layer, type, building code prefix and suffix. It then
 * links attached parts to the buildings that own them and turns the outcome into check-tree nodes.
 * The constructor runs the steps in order: ClassifyObject fills the lists, BuildingObjects and
 * ConnectedObjects are assembled from them, and LinkAndClassify marks bounding-box overlaps and
 * runs ProcessObjectGroup on each part. ProcessObjectGroup stores its findings as named relations
 * in each object's body, and the Build...Node methods read these back. Parts claimed by several
 * buildings get menu actions that delete competing link lines or split the part with
 * TrimOverlapping; FloorAreaCalculator supplies the per-floor area nodes.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using GisMath;
using GeoAPI.Geometries;
using RalvoDor;
using LanriNex;
using LanriNex.Engine.DatError;
using SkyGe;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using System.Windows.Forms;
using CadDataOps;
using OwnershipBoundaryCheck;
using ParcelLabeling;
using CadLayerCheck;
using Strings = StringTable.StringTable;
namespace CadBuildingGrouping
{
    class ObjDatClassifier
    {
        public List<ObjDat> InputObjects;
        /// <summary>
        /// Only ClassifyObject fills these category lists, putting each object into at most one of
        /// them. OpenPolylines and OpenHouseObjects are the exception: they also hold the unclosed
        /// members of CalcAreaObjects and HouseObjects.
        /// </summary>
        public List<ObjDat> SuffixedObjects = new List<ObjDat>();
        public List<ObjDat> UnsuffixedObjects = new List<ObjDat>();
        /// <summary>
        /// Assembled in the constructor after classification. BuildingObjects is CalcAreaObjects
        /// plus PlainAreaObjects, and ConnectedObjects is HouseObjects plus AuxiliaryObjects. These
        /// are the owners and the parts that LinkAndClassify pairs up.
        /// </summary>
        public List<ObjDat> BuildingObjects = new List<ObjDat>();
        public List<ObjDat> CalcAreaObjects = new List<ObjDat>();
        public List<ObjDat> OpenPolylines = new List<ObjDat>();
        public List<ObjDat> ExcludedAreaObjects = new List<ObjDat>();
        public List<ObjDat> PlainAreaObjects = new List<ObjDat>();
        public List<ObjDat> OtherObjects = new List<ObjDat>();
        public List<ObjDat> ConnectedObjects = new List<ObjDat>();
        public List<ObjDat> HouseObjects = new List<ObjDat>();
        public List<ObjDat> OpenHouseObjects = new List<ObjDat>();
        public List<ObjDat> AttachedObjects = new List<ObjDat>();
        public List<ObjDat> AuxiliaryObjects = new List<ObjDat>();
        public List<ObjDat> UnclassifiedObjects = new List<ObjDat>();
        public List<ObjDat> SpecialObjects = new List<ObjDat>();
        public List<ObjDat> DrawingObjects = new List<ObjDat>();
        /// <summary>
        /// Polylines on layers containing the token-3380 text plus SecondLayerSuffix;
        /// LinkAndClassify uses them as link lines between a part and a building.
        /// </summary>
        public List<ObjDat> IgnoredObjects = new List<ObjDat>();
        /// <summary>
        /// Visible texts on layers containing the token-3380 text plus FirstLayerSuffix;
        /// LinkAndClassify attaches them to the objects that enclose them.
        /// </summary>
        public List<ObjDat> MarkerObjects = new List<ObjDat>();
        public bool ShouldDraw = false;
        public List<ObjDat> TargetObjects;
        /// <summary>
        /// Returns a new list that concatenates eight category lists in the order shown, so adding
        /// to it leaves the fields unchanged.
        /// </summary>
        public List<ObjDat> GetAllCandidates() { List<ObjDat> objs = new List<ObjDat>(); objs.AddRange(SuffixedObjects); objs.AddRange(UnsuffixedObjects); objs.AddRange(PlainAreaObjects); objs.AddRange(OtherObjects); objs.AddRange(AuxiliaryObjects); objs.AddRange(UnclassifiedObjects); objs.AddRange(SpecialObjects); objs.AddRange(DrawingObjects); return objs; }
        public List<ObjDat> GetAreaObjects() { List<ObjDat> objs = new List<ObjDat>(); objs.AddRange(CalcAreaObjects); objs.AddRange(ExcludedAreaObjects); objs.AddRange(HouseObjects); objs.AddRange(AttachedObjects); return objs; }
        /// <summary>
        /// Calls ReadVer_ on every object before reading isClosed. GetOpenSuffixed below returns
        /// exactly the remaining objects.
        /// </summary>
        public List<ObjDat> GetClosedSuffixed() { return SuffixedObjects.Where(t => { t.ReadVer_(false); return t.ver.isClosed; }).ToList(); }
        public List<ObjDat> GetOpenSuffixed() { return SuffixedObjects.Where(t => { t.ReadVer_(false); return !t.ver.isClosed; }).ToList(); }
        public List<ObjDat> GetOpenObjects() { List<ObjDat> objs = new List<ObjDat>(); objs.AddRange(OpenPolylines); objs.AddRange(OpenHouseObjects); return objs; }
        private LanriNex.Engine.DatError.NodeItem ownershipNode;
        public List<ObjDat> ResultObjects = new List<ObjDat>();
        private List<List<BoundaryPoint>> pointPairs = new List<List<BoundaryPoint>>();
        public ObjDatClassifier(List<ObjDat> input, List<ObjDat> targets, bool shouldDraw = true)
        {
            InputObjects = input;//输入的非排除对象
            TargetObjects = targets;//排除对象
            ShouldDraw = shouldDraw;
            // Every input must be classified before the next lines combine the category lists,
            // because they read those lists straight away.
            ObjListExtensions.ForEachWithProgress(input, Strings.GetStringByToken(20402), new ObjListExtensions.ObjAction(ClassifyObject), 100, true);
            BuildingObjects.AddRange(CalcAreaObjects);
            BuildingObjects.AddRange(PlainAreaObjects);
            ConnectedObjects.AddRange(HouseObjects);
            ConnectedObjects.AddRange(AuxiliaryObjects);
            List<ObjDat> exZD = new List<ObjDat>();
            exZD.AddRange(BuildingObjects);
            exZD.AddRange(ConnectedObjects);
            // Builds the ownership check node over the excluded targets against every building and
            // part, and keeps it in ownershipNode.
            this.ownershipNode = BoundaryChecker.BuildOwnershipNode(targets, exZD, Strings.GetStringByToken(20420), Strings.GetStringByToken(20438), Strings.GetStringByToken(20458), null, 7);
            //处理
            ClassifyResult result = LinkAndClassify(BuildingObjects, ConnectedObjects, IgnoredObjects, MarkerObjects, 0.1, ShouldDraw, true);
            // Keeps the drawn connection segments and the centroid pairs for BuildResultNode and
            // BuildPointPairNode.
            ResultObjects = result.ResultObjects;
            pointPairs = result.ResultPointPairs;
        }
        /// <summary>
        /// 一栋一栋处理。。
        /// </summary>
        public static ClassifyResult LinkAndClassify(List<ObjDat> buildings, List<ObjDat> conClass, List<ObjDat> remClass, List<ObjDat> exconClass, double tolerance, bool isDraw, bool link = true, bool showProgress = true)
        {
            // The method is static, so it works on any lists, not only this class's fields.
            // Buildings are the possible owners, conClass the parts assigned one by one, remClass
            // the link lines and exconClass the markers.
            ClassifyResult result = new ClassifyResult();
            if (link)
            {
                // Records box overlaps under three relation keys: part to link line, link line to
                // building, and part to building. ProcessObjectGroup reads exactly these keys
                // back, so with link set to false the objects must already carry them.
                ObjListExtensions.MarkOverlappingBoxes(conClass, remClass, Strings.GetStringByToken(20492), 100, 0.1, true);
                ObjListExtensions.MarkOverlappingBoxes(remClass, buildings, Strings.GetStringByToken(20508), 100, 0.1, true);
                ObjListExtensions.MarkOverlappingBoxes(conClass, buildings, Strings.GetStringByToken(20524), 100, 0.1, true);
            }
            List<ObjDat> ObjDatsp = new List<ObjDat>();
            ObjDatsp.AddRange(conClass);
            ObjDatsp.AddRange(buildings);
            // Attaches each marker to every part or building whose layer name plus the token-20542
            // text equals the marker's layer and whose polygon contains the marker's first point.
            // One marker can end up on several objects.
            foreach (ObjDat dt in exconClass)
            {
                foreach (ObjDat item in ObjDatsp)
                {
                    if (item.layerName + Strings.GetStringByToken(20542) == dt.layerName && item.ver.点是否在多边形内(dt.ver.ps[0]))
                    {
                        item.body.Add(Strings.GetStringByToken(20556), dt);
                    }
                }
            }
            // Processes one part at a time, and every call writes into the same shared result.
            ObjListExtensions.ForEachWithProgress(conClass, Strings.GetStringByToken(20568), new ObjListExtensions.ObjAction(t => ProcessObjectGroup(t, tolerance, isDraw, result)), 100, showProgress);
            return result;
        }
        /// <summary>
        /// Decides which buildings own one part. It looks first at explicit link lines and then at
        /// shared boundary length. Both outcomes are stored as body relations on the part, the
        /// buildings and the lines.
        /// </summary>
        private static void ProcessObjectGroup(ObjDat target, double tolerance, bool isDraw, ClassifyResult result)
        {
            List<ObjDat> owners = new List<ObjDat>();
            // Only link lines whose box overlaps the part, and whose layer is the part's layer
            // plus the token-21246 text, are considered.
            foreach (ObjDat link in target.body.GetObjRef(Strings.GetStringByToken(20492)).objs)
            {
                if (target.layerName + Strings.GetStringByToken(21246) != link.layerName)
                {
                    continue;
                }
                BoundaryPoint start = link.ver.ps[0];
                BoundaryPoint end = link.ver.ps[link.ver.ps.Count - 1];
                // A link line counts when one of its ends lies inside the part. If only the end
                // point is inside, the ends are swapped, so that start is always the inside end
                // and end is the one tested against buildings.
                bool inside = false;
                if (target.ver.点是否在多边形内(start))
                {
                    inside = true;
                }
                else if (target.ver.点是否在多边形内(end))
                {
                    inside = true;
                    BoundaryPoint swap = start;
                    start = end;
                    end = swap;
                }
                if (!inside)
                {
                    continue;
                }
                // Every overlapping building on the matching layer whose polygon contains the far
                // end becomes an owner. The part, the owner and the line each record the other
                // two. One line yields several owners if their polygons all contain that end.
                foreach (ObjDat owner in link.body.GetObjRef(Strings.GetStringByToken(20508)).objs)
                {
                    if (owner.layerName + Strings.GetStringByToken(21246) != link.layerName || !owner.ver.点是否在多边形内(end))
                    {
                        continue;
                    }
                    owners.Add(owner);
                    target.body.Add(Strings.GetStringByToken(20314), owner);
                    target.body.Add(Strings.GetStringByToken(20334), link);
                    owner.body.Add(Strings.GetStringByToken(21334), target);
                    owner.body.Add(Strings.GetStringByToken(83546), link);
                    link.body.Add(Strings.GetStringByToken(83568), target);
                    link.body.Add(Strings.GetStringByToken(20816), owner);
                }
            }
            // The owner list is stored even when it is empty.
            target.body.Adds(Strings.GetStringByToken(83590), owners);
            List<ObjDat> candidates = new List<ObjDat>();
            bool found = false;
            // Geometric candidates are the buildings whose box overlaps the part.
            foreach (ObjDat part in target.body.GetObjRef(Strings.GetStringByToken(20524)).objs)
            {
                // A code with no building definition falls back to a default definition, and that
                // default then decides whether the building takes part in the assignment.
                jzw建筑物 info = AppHost.AppContext.jz建筑.Get取建筑物(part.zd.CASS码_前缀);
                if (info == null)
                {
                    info = new jzw建筑物(true);
                }
                if (!info.参与归属逻辑幢)
                {
                    continue;
                }
                if (part.layerName != target.layerName)
                {
                    continue;
                }
                // Length of the longest run of the part's outline lying on the building outline
                // within tolerance. A span of 0.2 or less means the two only touch, so the
                // building is skipped.
                double span = GetMaxInnerSpan(target.ver.ps, part.ver.ps, tolerance);
                if (!(span > 0.2))
                {
                    continue;
                }
                // When the part and the building each have exactly one parent under the
                // token-20438 relation and those parents differ, the building is dropped. If
                // either has zero or several parents, this check does not apply.
                List<ObjDat> myParents = target.par.GetObjRefObjDats(new string[] { Strings.GetStringByToken(20438) });
                if (myParents.Count == 1)
                {
                    List<ObjDat> partParents = part.par.GetObjRefObjDats(new string[] { Strings.GetStringByToken(20438) });
                    if (partParents.Count == 1 && myParents[0] != partParents[0])
                    {
                        continue;
                    }
                }
                // tagDouble carries the shared length and tagBool the final choice. Both fields
                // are overwritten on every run.
                part.tagDouble = span;
                part.tagBool = false;
                candidates.Add(part);
            }
            CoreSYS.LinqExp.SortSky(candidates, (x, y) => x.tagDouble < y.tagDouble);
            if (candidates.Count > 0)
            {
                // A single candidate is taken outright. With several, one is taken only if it
                // holds over 80% of the total shared length. For example, spans 9 and 1 give 9/10
                // = 0.9, so that candidate alone wins. With spans 6 and 4, no share passes 0.8, so
                // all are kept and found stays false.
                if (candidates.Count == 1)
                {
                    found = true;
                    candidates[0].tagBool = true;
                }
                else
                {
                    found = false;
                    double total = candidates.Sum(t => t.tagDouble);
                    for (int v = 0; v < candidates.Count; v++)
                    {
                        if (candidates[v].tagDouble / total > 0.8)
                        {
                            found = true;
                            candidates[v].tagBool = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        for (int x = 0; x < candidates.Count; x++)
                        {
                            candidates[x].tagBool = true;
                        }
                    }
                }
            }
            candidates = candidates.Where(t => t.tagBool).ToList();
            target.body.Adds(Strings.GetStringByToken(83616), candidates);
            // Without link lines, geometry alone decides, and every kept candidate is recorded
            // under the owner relation.
            if (owners.Count == 0)
            {
                foreach (ObjDat candidate in candidates)
                {
                    BoundaryPoint centroid = candidate.ver.z质心最佳点;
                    BoundaryPoint ownCentroid = target.ver.z质心最佳点;
                    // Two or more kept candidates only occur when found is false. With drawing on,
                    // a green segment joins the two centroids on a layer whose name contains the
                    // same text ClassifyObject uses to route polylines into IgnoredObjects.
                    if (candidates.Count >= 2 && isDraw)
                    {
                        ObjDat line = CreateSegment(centroid, ownCentroid, candidate.en.Layer + Strings.GetStringByToken(3380) + LayerCheckForm.SecondLayerSuffix);
                        target.body.Add(Strings.GetStringByToken(20334), line);
                        candidate.body.Add(Strings.GetStringByToken(83546), line);
                        line.body.Add(Strings.GetStringByToken(83568), target);
                        line.body.Add(Strings.GetStringByToken(20816), candidate);
                        result.ResultObjects.Add(line);
                    }
                    target.body.Add(Strings.GetStringByToken(20314), candidate);
                    candidate.body.Add(Strings.GetStringByToken(21334), target);
                    // When found is true, exactly one candidate remains. The first pass therefore
                    // registers the part under that building's token-20664 relation, which
                    // BuildErrorReport counts, and stops.
                    if (found)
                    {
                        candidates[0].body.Add(Strings.GetStringByToken(20664), target);
                        return;
                    }
                }
                return;
            }
            // With exactly one linked owner, that building takes the part under token 20664. With
            // two or more, none does here, and the part shows up in BuildBuildingTree instead.
            if (owners.Count == 1)
            {
                owners[0].body.Add(Strings.GetStringByToken(20664), target);
            }
            // Each kept candidate that is not also a linked owner adds a centroid pair, marking
            // where the shared edges and the link lines disagree. BuildPointPairNode lists these
            // pairs.
            foreach (ObjDat candidate in candidates)
            {
                bool unmatched = true;
                foreach (ObjDat owner in owners)
                {
                    if (candidate == owner)
                    {
                        unmatched = false;
                        break;
                    }
                }
                if (unmatched)
                {
                    result.ResultPointPairs.Add(new List<BoundaryPoint>() { candidate.ver.z质心最佳点, target.ver.z质心最佳点 });
                }
            }
            if (owners.Count < 2)
            {
                return;
            }
            // Only parts with two or more owners keep the owner list under this second key.
            target.body.Adds(Strings.GetStringByToken(20804), owners);
        }
        public static ObjDat CreateSegment(BoundaryPoint p1, BoundaryPoint p2, string layer)
        {
            // Creates the layer before the polyline is placed on it.
            SkyGIS.o.d.layer.CreateLayer_(new string[] { layer });
            return ObjDat.CreatePolyline_(new List<BoundaryPoint>() { p1, p2 }, LanriNex.CADColorIndex.绿, layer, false);
        }
        /// <summary>
        /// Matches on ObjectId.OldId, scanning BuildingObjects first and then ConnectedObjects. An
        /// object is added once even if several ids match it, and the results follow list order,
        /// not argument order.
        /// </summary>
        public List<ObjDat> FindByObjectIds(params ObjectId[] id)
        {
            List<ObjDat> objs = new List<ObjDat>();
            foreach (ObjDat item in BuildingObjects)
            {
                foreach (ObjectId id1 in id)
                {
                    if (item.en.ObjectId.OldId == id1.OldId)
                    {
                        objs.Add(item); break;
                    }
                }
            }
            foreach (ObjDat item in ConnectedObjects)
            {
                foreach (ObjectId id1 in id)
                {
                    if (item.en.ObjectId.OldId == id1.OldId)
                    {
                        objs.Add(item); break;
                    }
                }
            }
            return objs;
        }
        public LanriNex.Engine.DatError.NodeItem BuildErrorReport()
        {
            // The root text shows the building count and the total number of part assignments made
            // under the token-20664 relation.
            int countConclass = BuildingObjects.Sum(t => t.body.GetObjRef(Strings.GetStringByToken(20664)).Cout);
            LanriNex.Engine.DatError.NodeItem node = new NodeItem(string.Format(Strings.GetStringByToken(20602), BuildingObjects.Count, countConclass), false, true, false);
            // Groups buildings by full code and sorts the groups by size using the given
            // comparator.
            var LS = CoreSYS.LinqExp.FenZu(BuildingObjects, (a, b) => a.zd.CASS码_完整 == b.zd.CASS码_完整);
            CoreSYS.LinqExp.SortSky(LS, (a, b) => a.Count < b.Count);
            foreach (var item in LS)
            {
                // title starts as the default text. It stays that way for the whole group when the
                // full code has no definition.
                string title = Strings.GetStringByToken(15514);
                string groupText = title;
                jzw建筑物 jz = AppHost.AppContext.jz建筑.Get取建筑物(item[0].zd.CASS码_完整);
                if (jz != null)
                {
                    groupText = jz.mc名称;
                }
                LanriNex.Engine.DatError.NodeItem nodeDat = new LanriNex.Engine.DatError.NodeItem(groupText, node, null, true);
                foreach (ObjDat dt in item)
                {
                    if (jz != null)
                    {
                        // An empty annotation text makes the title fall back to the definition's
                        // name.
                        if (jz.zjwb注记文本 == "")
                        {
                            title = string.Format(Strings.GetStringByToken(20648), jz.mc名称, dt.zd.CASS码楼层);
                        }
                        else
                        {
                            title = string.Format(Strings.GetStringByToken(20648), jz.zjwb注记文本, dt.zd.CASS码楼层);
                        }
                    }
                    string counts = "";
                    // Takes the parts assigned to this building and groups them by code. counts
                    // then concatenates count and name per group, so two parts of one code give
                    // "2" followed by that code's name.
                    List<ObjDat> parts = dt.body.GetObjRef(Strings.GetStringByToken(20664)).objs;
                    List<List<ObjDat>> groups = DatServices.fz分组(parts, (a, b) => a.zd.CASS码_完整 == b.zd.CASS码_完整).ToList();
                    foreach (List<ObjDat> group in groups)
                    {
                        string name = Strings.GetStringByToken(15514);
                        jzw建筑物 partInfo = AppHost.AppContext.jz建筑.Get取建筑物(group[0].zd.CASS码_完整);
                        if (partInfo != null)
                        {
                            name = partInfo.mc名称;
                        }
                        counts += group.Count.ToString() + name;
                    }
                    List<ObjDat> objs = new List<ObjDat>() { dt };
                    objs.AddRange(parts);
                    LanriNex.Engine.DatError.NodeItem dtNode = new LanriNex.Engine.DatError.NodeItem(objs, nodeDat, string.Format(Strings.GetStringByToken(20684), title, counts), true);
                    // The total is the building's own area plus the area of every part, each part
                    // computed with the building's floors rather than its own.
                    double area = 0;
                    FloorAreaCalculator.AddBuildingArea(dt, dtNode, out area);
                    foreach (List<ObjDat> group in groups)
                    {
                        for (int i = 0; i < group.Count; i++)
                        {
                            double partArea = 0;
                            FloorAreaCalculator.AddPartArea(group[i], dtNode, dt.zd.CASS码楼层, out partArea);
                            area += partArea;
                        }
                    }
                    dtNode.text += string.Format(Strings.GetStringByToken(20702), BoundaryBuilder.FormatNumber(area));
                }
                // Orders each group's building nodes by how many child nodes they hold.
                CoreSYS.LinqExp.SortSky(nodeDat.body, (a, b) => a.body.Count < b.body.Count);
            }
            return node;
        }
        public LanriNex.Engine.DatError.NodeItem BuildPointPairNode()
        {
            // Creates one node per centroid pair recorded by ProcessObjectGroup, each zoomed to
            // 10.
            LanriNex.Engine.DatError.NodeItem node = new NodeItem(Strings.GetStringByToken(20744), false, true, false);
            foreach (var item in pointPairs)
            {
                var n1 = new NodeItem(item, node, "", false, true);
                n1.defZoom = 10;
            }
            return node;
        }
        public LanriNex.Engine.DatError.NodeItem BuildHouseErrorNode()
        {
            LanriNex.Engine.DatError.NodeItem node = new NodeItem(Strings.GetStringByToken(20764), true, false, false);
            RalvoDor.jzw建筑物 jz = null;
            // Lists HouseObjects with no owner relation at all, meaning neither a link line nor a
            // shared edge tied them to a building. AuxiliaryObjects are not checked here.
            foreach (ObjDat item in HouseObjects)
            {
                jz = AppHost.AppContext.jz建筑.Get取建筑物(item.zd.CASS码_前缀);
                if (jz == null)
                {
                    jz = new RalvoDor.jzw建筑物(true);
                }
                if (item.body.GetObjRef(Strings.GetStringByToken(20314)).Cout == 0)
                {
                    new NodeItem(item, node, string.Format(Strings.GetStringByToken(17374), jz.dm代码, jz.mc名称), true);
                }
            }
            // Orders the nodes by the integer value of the code prefix.
            CoreSYS.LinqExp.SortSky(node.body, (a, b) => DatServices.toInt(a.obj.zd.CASS码_前缀) > DatServices.toInt(b.obj.zd.CASS码_前缀));
            return node;
        }
        public LanriNex.Engine.DatError.NodeItem BuildBuildingTree()
        {
            // Lists parts recorded under two or more owners. Each part gets one branch holding its
            // link lines, with menu actions to settle the conflict.
            LanriNex.Engine.DatError.NodeItem node = new NodeItem(Strings.GetStringByToken(20804), true, false, false);
            ContextMenuStrip mn = null;
            ToolStripMenuItem opt1 = null;
            ToolStripMenuItem opt2 = null;
            ToolStripMenuItem opt3 = null;
            ContextMenuStrip itemMenu = null;
            ToolStripMenuItem showItem = null;
            foreach (ObjDat item in ConnectedObjects)
            {
                if (AppHost.AppContext.jz建筑.Get取建筑物(item.zd.CASS码_前缀) == null)
                {
                    new jzw建筑物(true);
                }
                if (item.body.GetObjRef(Strings.GetStringByToken(20314)).Cout >= 2)
                {
                    // buildp holds the part's link lines. original keeps their order from before
                    // the reordering, so the first original line can be labelled below.
                    List<ObjDat> buildp = item.body.GetObjRef(Strings.GetStringByToken(20334)).objs;
                    List<ObjDat> original = buildp;
                    var jj = AppHost.AppContext.gs归属低优先级;
                    // With a non-empty low-priority list, lines whose single owner has a listed
                    // full code move to the end. Lines whose owner count is not exactly one are
                    // left out of the reordered list.
                    if (AppHost.AppContext.gs归属低优先级.Count > 0)
                    {
                        List<ObjDat> bodypds = new List<ObjDat>();
                        List<ObjDat> bodpcd = new List<ObjDat>();
                        foreach (var itemdfqe in buildp)
                        {
                            var datPar = itemdfqe.body.GetObjRef(Strings.GetStringByToken(20816)).objs;
                            if (datPar.Count != 1) { continue; }
                            ObjDat targetObject = datPar[0];
                            if (jj.Where(t => { return t == targetObject.zd.CASS码_完整; }).Count() > 0)
                            {
                                bodpcd.Add(itemdfqe);
                                continue;
                            }
                            bodypds.Add(itemdfqe);
                        }
                        bodypds.AddRange(bodpcd);
                        buildp = bodypds;
                    }
                    LanriNex.Engine.DatError.NodeItem body = new LanriNex.Engine.DatError.NodeItem(buildp, node, string.Format(Strings.GetStringByToken(20838), buildp.Count), true);
                    // tag2 carries the part itself; SelectNodeObjects reads it back from there.
                    body.tag2 = item;
                    body.defZoom = 30;
                    foreach (var obj in buildp)
                    {
                        string head = "";
                        var parp = obj.body.GetObjRef(Strings.GetStringByToken(20816)).objs;
                        if (parp.Count == 1)
                        {
                            ObjDat targetObject = parp[0];
                            jzw建筑物 ownerInfo = AppHost.AppContext.jz建筑.Get取建筑物(targetObject.zd.CASS码_完整);
                            head = (ownerInfo != null ? ownerInfo.mc名称 : Strings.GetStringByToken(15514)) + targetObject.zd.CASS码楼层;
                            // Only the first line in the original order gets an extra label,
                            // chosen by whether its owner's code is low-priority.
                            if (obj == original[0])
                            {
                                if (jj.Where(t => t == targetObject.zd.CASS码_完整).Count() > 0)
                                {
                                    head += Strings.GetStringByToken(20876);
                                }
                                else
                                {
                                    head += Strings.GetStringByToken(20898);
                                }
                            }
                        }
                        LanriNex.Engine.DatError.NodeItem tem = new LanriNex.Engine.DatError.NodeItem(obj, body, head + Strings.GetStringByToken(20912), true);
                        // tag2 of each line node holds every other line. DeleteNodeEntities
                        // removes those, leaving this line as the part's only link.
                        tem.tag2 = buildp.Where(t => t != obj).ToList();
                        tem.defZoom = 30;
                        // Both context menus are built on first use and then shared by every node
                        // they are assigned to.
                        if (itemMenu == null)
                        {
                            itemMenu = new ContextMenuStrip();
                            showItem = new ToolStripMenuItem(Strings.GetStringByToken(20942));
                            itemMenu.Items.Add(showItem);
                            showItem.Click += (object a, EventArgs b) => { SkyGIS.o.LockCAD_t(t => LanriNex.Engine.DatError.ErrorStatic.xf修复选中项目(tem, DeleteNodeEntities, false), true, true); };
                        }
                        tem.menu = itemMenu;
                    }
                    if (mn == null)
                    {
                        mn = new ContextMenuStrip();
                        opt1 = new ToolStripMenuItem(Strings.GetStringByToken(20954));
                        opt2 = new ToolStripMenuItem(Strings.GetStringByToken(15506));
                        opt3 = new ToolStripMenuItem(Strings.GetStringByToken(20962));
                        mn.Items.Add(opt1);
                        mn.Items.Add(opt3);
                        mn.Items.Add(opt2);
                        opt3.Click += (object a, EventArgs b) => { SkyGIS.o.LockCAD_t(t => LanriNex.Engine.DatError.ErrorStatic.xf修复选中项目(body, RestoreNodeTree, true), true, true); };
                        opt2.Click += (object a, EventArgs b) => { LanriNex.Engine.DatError.ErrorStatic.xf修复选中项目(body, FlyToNode, false); };
                        opt1.Click += (object a, EventArgs b) => { SkyGIS.o.RunCmdT(t => LanriNex.Engine.DatError.ErrorStatic.xf修复选中项目(body, SelectNodeObjects, true), "", true, true); };
                    }
                    body.menu = mn;
                }
            }
            return node;
        }
        private static void DeleteNodeEntities(LanriNex.Engine.DatError.NodeItem node)
        {
            // Deletes the entities held in node.tag2. The marker prefix is added only if the text
            // lacks it, so repeating the action does not stack prefixes.
            foreach (var item1 in node.tag2 as List<ObjDat>)
            {
                SkyGIS.o.DelEn_(item1.en.ObjectId);
            }
            if (!node.treeNode.Text.Contains(Strings.GetStringByToken(83532)))
            {
                node.treeNode.Text = Strings.GetStringByToken(83532) + node.treeNode.Text;
            }
        }
        private static void RestoreNodeTree(LanriNex.Engine.DatError.NodeItem par)
        {
            // Applies the same deletion to the branch's first child line node, which keeps that
            // first line and removes the others.
            LanriNex.Engine.DatError.NodeItem first = par.treeNode.Nodes[0].Tag as LanriNex.Engine.DatError.NodeItem;
            foreach (var item1 in first.tag2 as List<ObjDat>)
            {
                SkyGIS.o.DelEn_(item1.en.ObjectId);
            }
            if (!first.treeNode.Text.Contains(Strings.GetStringByToken(83532)))
            {
                first.treeNode.Text = Strings.GetStringByToken(83532) + first.treeNode.Text;
            }
        }
        private static void FlyToNode(LanriNex.Engine.DatError.NodeItem node)
        {
            node.fly(80, true, false);
        }
        private static void SelectNodeObjects(LanriNex.Engine.DatError.NodeItem node)
        {
            // Only branch nodes from BuildBuildingTree carry a part in tag2; any other node
            // returns at once.
            ObjDat obj = node.tag2 as ObjDat;
            if (obj == null)
            {
                return;
            }
            // lines are the objects under the owner relation, and their edges cut the part. If the
            // split succeeds, TrimOverlapping also deletes the part's link lines, and the text is
            // prefixed once.
            List<ObjDat> lines = obj.body.GetObjRef(Strings.GetStringByToken(20314)).objs;
            if (TrimOverlapping(obj.body.GetObjRef(Strings.GetStringByToken(20334)).objs, obj, lines) && !node.treeNode.Text.Contains(Strings.GetStringByToken(16692)))
            {
                node.treeNode.Text = Strings.GetStringByToken(16692) + node.treeNode.Text;
            }
        }
        public static double GetMaxLineDistance(ObjDat target, ObjDat Bodyobj, double tolerance)
        {
            List<double> linedis = new List<double>();
            // Pairs every element of one body with every element of the other and returns the
            // longest shared run. Enumerable.Max throws if no pair was produced.
            Bodyobj.ForBody((bodyTarget, parObj) =>
            {
                target.ForBody((Bodyobj2, parObj2) =>
                {
                    linedis.Add(GetMaxInnerSpan(Bodyobj2.ver.ps, bodyTarget.ver.ps, tolerance));
                });
            });
            return linedis.Max();
        }
        ///裁剪 ObjDat的线段集合（内部存在交点与裁剪的集合）
        public static double GetMaxInnerSpan(List<BoundaryPoint> points, List<BoundaryPoint> boundary, double tolerance)
        {
            List<bool> tagbool = new List<bool>();
            // Tags every point except the last. The flag is written onto the point objects
            // themselves, so any list sharing those points sees the change.
            for (int i = 0; i < points.Count - 1; i++)
            {
                var v = points[i];
                if (GisMath.GisBool.PointInLines(v, boundary.ToArray(), tolerance))
                {
                    v.tagBool = true;
                }
                else
                {
                    v.tagBool = false;
                }
                tagbool.Add(v.tagBool);
            }
            //剔除头尾的的无交部分：检查默认数据是否是首尾有交部分
            List<BoundaryPoint> dis = new List<BoundaryPoint>();
            List<BoundaryPoint> dis1 = new List<BoundaryPoint>();
            bool hjf = true;
            // A run on the boundary that starts at index 0 may continue from the end of the ring.
            // The list is split into dis, the leading tagged points, and dis1, the rest.
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (hjf && points[i].tagBool)
                {
                    dis.Add(points[i]);
                }
                else
                {
                    hjf = false;
                    dis1.Add(points[i]);
                }
            }
            // If the rest also ends on the boundary, the list is rotated to dis1 followed by dis
            // so the wrapped run becomes one. For example, tags T,F,F,T give dis [P0], dis1
            // [P1,P2,P3] and points [P1,P2,P3,P0], whose last two points form one run.
            if (dis1.Count != 0 && dis.Count != 0 && dis1[dis1.Count - 1].tagBool)
            {
                for (int i = 0; i < dis.Count; i++)
                {
                    dis1.Add(dis[i]);
                    points = dis1;
                }
            }
            //开线闭线裁剪
            List<List<BoundaryPoint>> chd = new List<List<BoundaryPoint>>();
            List<BoundaryPoint> chd1 = new List<BoundaryPoint>();
            // Splits the points into runs of consecutive tagged points. A run ended by an untagged
            // point is kept whatever its size, while a run reaching the end of the list needs at
            // least two points.
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].tagBool)
                {
                    chd1.Add(points[i]);
                }
                else
                {
                    if (chd1.Count != 0)
                    {
                        if (points[i - 1] == chd1[chd1.Count - 1])
                        {
                            chd.Add(chd1);
                            chd1 = new List<BoundaryPoint>();
                        }
                        else
                        {
                            chd1 = new List<BoundaryPoint>();
                        }
                    }
                }
            }
            if (chd1.Count >= 2)
            {
                chd.Add(chd1);
            }
            // The longest run wins. With no run, Max stays 0, which the 0.2 threshold in
            // ProcessObjectGroup rejects.
            double Max = 0;
            for (int i = 0; i < chd.Count; i++)
            {
                double Core = chd[i].Distances();
                if (Max < Core)
                {
                    Max = Core;
                }
            }
            return Max;
        }
        public LanriNex.Engine.DatError.NodeItem BuildResultNode()
        {
            // Creates one node per connection segment drawn by ProcessObjectGroup.
            LanriNex.Engine.DatError.NodeItem node = new NodeItem(Strings.GetStringByToken(20722), false, true, false);
            foreach (ObjDat item in ResultObjects)
            {
                new NodeItem(item, node, "", true);
            }
            return node;
        }
        /// <summary>
        /// Splits target along the segments of the cutter objects into polygons that replace it,
        /// then deletes the removed objects. It returns false if the target cannot be opened or if
        /// the cuts leave it in one piece.
        /// </summary>
        public static bool TrimOverlapping(List<ObjDat> removed, ObjDat target, List<ObjDat> cutters)
        {
            Entity entity = SkyGIS.o.GetEn_(target.en.ObjectId, OpenMode.ForWrite);
            if (entity == null)
            {
                SkyGIS.o.e.sel.OutMsg(Strings.GetStringByToken(21006));
                return false;
            }
            // target is rebuilt from the entity just opened for write, so the following tests use
            // that entity's geometry.
            target = new ObjDat(entity, true, false);
            List<ObjDat> lines = new List<ObjDat>();
            foreach (ObjDat obj in cutters)
            {
                for (int i = 1; i < obj.ver.ps.Count; i++)
                {
                    BoundaryPoint p1 = obj.ver.ps[i - 1];
                    BoundaryPoint p2 = obj.ver.ps[i];
                    // For each cutter segment, probe points made with Cal.Extend at 0.2 from each
                    // end decide whether that end reaches into the target. A probe whose
                    // GetPointXJ value against the target outline is below 0.01 counts as outside,
                    // so cutter edges running along the outline do not cut.
                    double step = 0.2;
                    BoundaryPoint near1 = Cal.Extend(p2, p1, step);
                    BoundaryPoint near2 = Cal.Extend(p1, p2, step);
                    bool in1 = target.ver.点是否在多边形内(near1);
                    bool in2 = target.ver.点是否在多边形内(near2);
                    double dist1 = SkyGIS.GisMath.LineMath.GetPointXJ(target.ver.ps, near1);
                    double dist2 = SkyGIS.GisMath.LineMath.GetPointXJ(target.ver.ps, near2);
                    if (dist1 < 0.01)
                    {
                        in1 = false;
                    }
                    if (dist2 < 0.01)
                    {
                        in2 = false;
                    }
                    // reach is the box width plus height, which is longer than the box diagonal.
                    // An extension of that length from a point inside the box therefore passes
                    // beyond the target.
                    double reach = target.ver.box.Width + target.ver.box.Height;
                    BoundaryPoint far1 = Cal.Extend(p2, p1, reach);
                    BoundaryPoint far2 = Cal.Extend(p1, p2, reach);
                    if (in1)
                    {
                        List<BoundaryPoint> cur = new List<BoundaryPoint>() { p1, far1 };
                        ObjDat line = ObjDat.CreatePolyline_(new ObjDat.SetFun3(zz =>
                        {
                            zz.Layer = obj.en.Layer;
                            zz.Color = obj.en.Color;
                            ObjVer.SetPolyline(zz, cur, false);
                        }));
                        lines.Add(line);
                    }
                    if (in2)
                    {
                        List<BoundaryPoint> cur = new List<BoundaryPoint>() { p2, far2 };
                        ObjDat line = ObjDat.CreatePolyline_(new ObjDat.SetFun3(zz =>
                        {
                            zz.Layer = obj.en.Layer;
                            zz.Color = obj.en.Color;
                            ObjVer.SetPolyline(zz, cur, false);
                        }));
                        lines.Add(line);
                    }
                }
            }
            // The extension lines and the target outline go together to the polygon builder, with
            // tolerance 0.01 on the target's layer.
            lines.Add(target);
            var polygons = SkyGIS.AutoPolForm.TopToPol_20180728作废(lines, true, 0.01, target.en.Layer, false);
            int zjjb = 0;
            ObjDat copied = null;
            // Each piece that overlaps the target by more than 0.1 in area becomes a copy of the
            // target entity carrying the piece's vertices, so the target's entity properties carry
            // over to it. Every generated polygon is deleted either way.
            foreach (var item in polygons)
            {
                //--------------求交得面
                if (item.ver.g.Intersection(target.ver.g).Area > 0.1)
                {
                    var en2 = SkyGIS.o.CopyEntity_(target.en);
                    ObjDat objEn1 = new ObjDat(en2, true, true) { ver = { ps = item.ver.ps } };
                    objEn1.ver.SaveVer_();
                    copied = objEn1;
                    zjjb++;
                }
                SkyGIS.o.DelEn_(item.en);
            }
            // Exactly one piece means the lines did not divide the target. The copy is deleted, a
            // message is shown and the original is kept.
            if (zjjb == 1)
            {
                SkyGIS.o.DelEn_(copied.en);
                string c = Strings.GetStringByToken(16654);
                RalvoDor.cad.sc(c);
                CoreSYS.Steep.SteepShow(c);
                return false;
            }
            // On success, the removed objects that can still be opened are deleted, then the
            // original target, leaving only the new pieces.
            foreach (ObjDat gs in removed)
            {
                Entity en = SkyGIS.o.GetEn_(gs.en.ObjectId, OpenMode.ForWrite);
                if (en != null)
                {
                    SkyGIS.o.DelEn_(en);
                }
            }
            SkyGIS.o.DelEn_(target.en);
            return true;
        }
        private void ClassifyObject(ObjDat a)
        {
            // Layers carrying the link-line suffix keep only polylines, with vertices read. Any
            // other object on them is dropped.
            if (a.en.Layer.Contains(Strings.GetStringByToken(3380) + LayerCheckForm.SecondLayerSuffix))
            {
                if (a.type.typeCAD == CadObjType.Polyline)
                {
                    a.ReadVer_(false);
                    IgnoredObjects.Add(a);
                }
                return;
            }
            // Layers carrying the marker suffix keep only visible texts.
            if (a.en.Layer.Contains(Strings.GetStringByToken(3380) + LayerCheckForm.FirstLayerSuffix))
            {
                if (a.type.typeCAD == CadObjType.DBText && a.en.Visible)
                {
                    a.ReadVer_(false);
                    a.ReadZD_(false);
                    MarkerObjects.Add(a);
                }
                return;
            }
            // From here on, the code fields and the vertices are read before any rule uses them.
            a.ReadZD_(false);
            a.ReadVer_(false);
            jz建筑 jz = AppHost.AppContext.jz建筑;
            string fg前 = a.zd.CASS码_前缀;
            string hz = a.zd.CASS码_后缀;
            // A text is classified by the definition matched from the first part of its text, not
            // by its code. A text with no match, or whose code is neither Is是否房屋 nor Is是否附属, is
            // dropped.
            if (a.type.typeCAD == CadObjType.DBText)//DBText类型
            {
                DatServices.fg前字后数分割(a.DBText.TextString, out string tag, out _);
                jzw建筑物 jw = AppHost.AppContext.jz建筑.zjqdx注记取对象(tag);
                if (jw == null)
                {
                    return;
                }
                if (jz.Is是否房屋(jw.dm代码))
                {
                    if (jz.Is是否计算面积(jw.dm代码))
                    {
                        ExcludedAreaObjects.Add(a);
                        return;
                    }
                    OtherObjects.Add(a);
                    return;
                }
                if (jz.Is是否附属(jw.dm代码))
                {
                    if (jz.Is是否计算面积(jw.dm代码))
                    {
                        AttachedObjects.Add(a);
                        return;
                    }
                    UnclassifiedObjects.Add(a);
                }
                return;
            }
            // For Is是否房屋 codes, the list is chosen by Is是否计算面积 and by whether the suffix is empty.
            // For example, an area-counted code with an empty suffix goes to CalcAreaObjects, and
            // the same code with a suffix goes to ExcludedAreaObjects.
            if (jz.Is是否房屋(fg前))
            {
                if (jz.Is是否计算面积(fg前))
                {
                    if (hz == "")
                    {
                        CalcAreaObjects.Add(a);
                        // Unclosed outlines are also listed in OpenPolylines, in addition to
                        // CalcAreaObjects.
                        if (!a.ver.isClosed)
                        {
                            OpenPolylines.Add(a);
                        }
                        return;
                    }
                    ExcludedAreaObjects.Add(a);
                    return;
                }
                if (hz == "")
                {
                    PlainAreaObjects.Add(a);
                    return;
                }
                OtherObjects.Add(a);
                return;
            }
            else if (jz.Is是否附属(fg前))
            {
                // Is是否附属 codes follow the same split, with unclosed HouseObjects also going to
                // OpenHouseObjects.
                if (jz.Is是否计算面积(fg前))
                {
                    if (hz == "")
                    {
                        HouseObjects.Add(a);
                        if (!a.ver.isClosed)
                        {
                            OpenHouseObjects.Add(a);
                        }
                        return;
                    }
                    AttachedObjects.Add(a);
                    return;
                }
                if (hz == "")
                {
                    AuxiliaryObjects.Add(a);
                    return;
                }
                UnclassifiedObjects.Add(a);
                return;
            }
            else if (jz.Is是否其他(fg前))
            {
                // Is是否其他 codes go to SpecialObjects with an empty suffix and to DrawingObjects
                // otherwise.
                if (hz == "")
                {
                    SpecialObjects.Add(a);
                    return;
                }
                DrawingObjects.Add(a);
                return;
            }
            // A code in none of the categories goes to SuffixedObjects when its suffix is empty,
            // and to UnsuffixedObjects otherwise.
            if (hz == "")
            {
                SuffixedObjects.Add(a);
                return;
            }
            UnsuffixedObjects.Add(a);
        }
        /// <summary>
        /// Collects LinkAndClassify's output: the drawn connection segments, plus the centroid
        /// pairs where shared edges disagree with link lines.
        /// </summary>
        public class ClassifyResult
        {
            public List<ObjDat> ResultObjects = new List<ObjDat>();
            public List<List<BoundaryPoint>> ResultPointPairs = new List<List<BoundaryPoint>>();
        }
    }
    /// <summary>
    /// 房屋（及其附属部件）按面积系数与楼层算建筑面积，并在检查树的节点下挂出各层面积
    /// </summary>
    static class FloorAreaCalculator
    {
        /// <summary>房屋：按它自己的楼层</summary>
        public static void AddBuildingArea(ObjDat building, NodeItem parent, out double area)
        {
            // Passing the building's own floor field means the building and its parts are computed
            // with the same floors.
            AddPartArea(building, parent, building.zd.CASS码楼层, out area);
        }

        /// <summary>部件：按所在房屋的楼层（floors，CASS 码楼层）</summary>
        public static void AddPartArea(ObjDat part, NodeItem parent, string floors, out double area)
        {
            // The coefficient text comes from the part and the floors from the caller. The
            // geometry area is used when present, otherwise Arem.
            string coefficient = BuildingFloors2.BuildingFloorModel.GetAreaCoefficientText(part);
            AreaFormulas.AreaCalculator calculator = new AreaFormulas.AreaCalculator(coefficient);
            calculator.Load(floors, part.ver.g == null ? part.ver.Arem : part.ver.g.Area);
            // The total from the calculator is returned through area and shown on the part's node
            // together with the coefficient.
            area = calculator.建筑面积;
            NodeItem node = new NodeItem(part, parent, string.Format("建筑面积{0}（面积系数 {1}）", ParcelLabeling.BoundaryBuilder.FormatNumber(area), coefficient), true);
            // Adds one child node per floor reported by the calculator, each showing that floor's
            // area.
            foreach (RalvoDor.标准.FloorInfo floor in calculator.Floors)
            {
                new NodeItem(part, node, string.Format("{0}层 {1}", floor.楼层, ParcelLabeling.BoundaryBuilder.FormatNumber(floor.建筑面积)), true);
            }
        }
    }
}
