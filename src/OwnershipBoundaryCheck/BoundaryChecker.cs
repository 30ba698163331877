/*
 * Sorts input objects into closed and open polylines, has the user confirm the grouped closed
 * polygons, then runs topology checks and links owner polygons to the child polygons they hold. A
 * link is always two-way: the owner's body gets the child under the owner-side name, and the
 * child's par gets the owner under the child-side name. The constructor feeds BuildOwnershipNode
 * with the confirmed closed objects and the classifier's building objects. It then passes every
 * closed object to the grouper and puts buildings still without a link into a separate
 * NodeGrouper. CheckOverlaps wraps a polygon rule check into one report node.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SkyGIS.Engine.CadDatOp;
using System.Drawing;
using System.Windows.Forms;
using LanriNex.Engine.DatError;
using GeoAPI.Geometries;

using SkyGIS;
using LanriNex.Engine.CadDatOp;
using SkyGe.GisBase;
using CoreSYS;
using CadDataOps;
using PolygonGrouping;
using CadBuildingGrouping;
using CadTopologyTools;
using Grouping;

namespace OwnershipBoundaryCheck
{
    /// <summary>
    /// Holds the classifier and grouper that the constructor builds. HasErrors tells callers
    /// whether those fields were filled; after an early return, Topology stays null.
    /// </summary>
    class BoundaryChecker
    {
        /// <summary>
        /// Pairs a polygon with a boundary-line end that falls inside it. Two ordering passes in
        /// BuildOwnershipNode use it: one over owners, one over children.
        /// </summary>
        private class Candidate
        {
            /// <summary>
            /// The polygon that contains StartPoint: an owner in the first pass, a child in the
            /// second.
            /// </summary>
            public ObjDat Source;

            /// <summary>
            /// The boundary line in the owner pass; null in the child pass.
            /// </summary>
            public ObjDat Neighbor;

            /// <summary>
            /// StartPoint is the line end that lies inside Source, and EndPoint is the opposite
            /// end. The child pass sets only StartPoint.
            /// </summary>
            public BoundaryPoint StartPoint;
            public BoundaryPoint EndPoint;
            /// <summary>
            /// CenterPoint comes from Source's x内部最佳点. Distance is Cal.Distance2 between StartPoint
            /// and CenterPoint, and it is used only to order candidates.
            /// </summary>
            public BoundaryPoint CenterPoint;
            public double Distance;
            /// <summary>
            /// True when the line's first vertex was the one inside Source, false when it was the
            /// last vertex.
            /// </summary>
            public bool IsForward;
            public Candidate(ObjDat a, ObjDat b, BoundaryPoint c, BoundaryPoint d)
            {
                Source = a;
                Neighbor = b;
                StartPoint = c;
                EndPoint = d;
            }
        }

        /// <summary>
        /// Built from the converted boundaries and the confirmed closed objects. Its
        /// BuildingObjects are the children that get linked.
        /// </summary>
        public ObjDatClassifier Topology;
        /// <summary>
        /// Receives each closed object through CollectGroups. OtherGroup is replaced only when some
        /// building ends up unlinked.
        /// </summary>
        public PolylineGrouper Linker;
        /// <summary>
        /// Starts true and is cleared only when the user confirms the groups and the re-query
        /// returns exactly groupCount objects.
        /// </summary>
        public bool HasErrors;

        /// <summary>
        /// The caller's boundaries reference is reassigned locally to the converted polygons, so
        /// the caller's list variable is not replaced.
        /// </summary>
        public BoundaryChecker(List<ObjDat> objects, List<ObjDat> boundaries)
        {
            Linker = new PolylineGrouper();
            HasErrors = true;
            List<ObjDat> closedObjs = new List<ObjDat>();
            List<ObjDat> openObjs = new List<ObjDat>();
            List<ObjDat> otherObjs = new List<ObjDat>();
            List<ObjDat> extraObjs = new List<ObjDat>();
            List<ObjDat> ungrouped;
            List<Autodesk.AutoCAD.DatabaseServices.Entity> groups;
            int groupCount;
            List<ObjDat> invalidPols, unlinked;
            foreach (ObjDat item in objects)
            {
                // Only polylines get their ZD_ and vertex data read. The closed flag on ver then
                // decides the list; non-polylines go to otherObjs untouched.
                if (item.type.typeCAD == CadObjType.Polyline)
                {
                    item.ReadZD_(false);
                    item.ReadVer_(false);
                    if (item.ver.isClosed)
                    {
                        closedObjs.Add(item);
                    }
                    else
                    {
                        openObjs.Add(item);
                    }
                }
                else
                {
                    otherObjs.Add(item);
                }
            }
            // Objects that fail to group come back in ungrouped and are later handed to
            // CheckOverlaps as the comparison set. groupCount is kept to verify the confirmed
            // result.
            groups = PolygonGroupService.GroupPolygonObjects(closedObjs, out ungrouped, false);
            groupCount = groups.Count;
            // If the user declines, a message goes out through RalvoDor.cad.sc and construction
            // stops with HasErrors true. If the user confirms, closedObjs is replaced by the
            // objects queried back by id.
            if (PolygonGroupService.RequestConfirmation(groups, StringTable.StringTable.GetStringByToken(3556)))
            {
                closedObjs = PolygonGroupService.QueryObjDatsByIds(groups, StringTable.StringTable.GetStringByToken(3556));
                // A count mismatch between the query and the original groups means some group
                // could not be resolved, so construction stops before any check runs.
                if (closedObjs.Count != groupCount)
                {
                    HasErrors = true;
                    MessageBox.Show(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19054)));
                    return;
                }
                HasErrors = false;
            }
            else
            {
                HasErrors = true;
                RalvoDor.cad.sc(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19290)), new object[0]);
                return;
            }
            // Boundaries are converted to polygons. Those rejected by PolsOp.ToPols_ land in
            // invalidPols, which becomes the comparison set of the second overlap check.
            boundaries = PolsOp.ToPols_(boundaries, out invalidPols, false);
            Topology = new ObjDatClassifier(boundaries, closedObjs, false);
            CheckOverlaps(closedObjs, ungrouped, false, StringTable.StringTable.GetStringByToken(21040), StringTable.StringTable.GetStringByToken(21060));
            CheckOverlaps(extraObjs, invalidPols, true, StringTable.StringTable.GetStringByToken(21084), StringTable.StringTable.GetStringByToken(21104));
            // boundaryLines is passed as null, so only the containment and intersection stage of
            // BuildOwnershipNode runs here. The colour 7 matters only for repair lines, which are
            // never built without boundary lines.
            BuildOwnershipNode(closedObjs, Topology.BuildingObjects, StringTable.StringTable.GetStringByToken(15522), StringTable.StringTable.GetStringByToken(7012), "", null, 7);
            foreach (ObjDat item in closedObjs)
            {
                Linker.CollectGroups(item, Topology);
            }
            // The link name checked here is the same token passed as the child-side name at 105. A
            // building therefore counts as unlinked exactly when BuildOwnershipNode found no owner
            // for it.
            unlinked = new List<ObjDat>();
            foreach (ObjDat item in Topology.BuildingObjects)
            {
                if (item.par.GetObjRef(StringTable.StringTable.GetStringByToken(7012)).Cout == 0)
                {
                    unlinked.Add(item);
                }
            }
            // Unlinked buildings are collected under a NodeGrouper with a null root and attached
            // as the grouper's OtherGroup. With none, OtherGroup keeps whatever PolylineGrouper
            // set.
            if (unlinked.Count != 0)
            {
                NodeGrouper grouper = new NodeGrouper();
                grouper.RootObject = null;
                foreach (ObjDat item in unlinked)
                {
                    grouper.AddNode(item);
                }
                Linker.OtherGroup = grouper;
            }
        }

        /// <summary>
        /// Reads the trailing run of characters that YZ.isNum accepts, scanning from the end and
        /// stopping at the first character it rejects. For example, "A_12" gives "12" and so 12;
        /// "Road", "3A" and "" give "0" and so 0. A null argument throws at a.Length, and int.Parse
        /// throws on a run it cannot fit in an int.
        /// </summary>
        public static int ParseLayerNumber(string a)
        {
            string b;
            int c;
            char d;
            b = string.Empty;
            for (c = a.Length - 1; c >= 0; c--)
            {
                if (!CoreSYS.YZ.isNum(a[c]))
                {
                    break;
                }
                d = a[c];
                b = d.ToString() + b;
            }
            if (b == "") b = "0";
            return int.Parse(b);
        }

        /// <summary>
        /// a is the link name stored on the owner's body, b the link name stored on the child's
        /// par, c the report node title, and d the colour of repair polylines. With boundaryLines,
        /// children are first assigned through the lines; then every owner takes still-unlinked
        /// children by containment or by intersection area. Area differences go to tagDouble2 and
        /// issue nodes under the returned node.
        /// </summary>
        public static NodeItem BuildOwnershipNode(List<ObjDat> ownerObjs, List<ObjDat> childObjs, string a = "权属线", string b = "房屋", string c = "", List<ObjDat> boundaryLines = null, int d = 7)
        {
            //房屋面积简单检查
            //若为空 则使用权属线为空的检查
            //若不为空 则使用边界线
            string fw关联 = b, qsx关联 = a,
              boxName
                ;
            NodeItem node;
            List<ObjDat> gsxObj = boundaryLines;
            int gsxColor = d;
            ContextMenuStrip men = null;
            ToolStripMenuItem m = null;
            ToolStripMenuItem m2 = null;

            // Boundary-line pass. Each line needs at least one vertex, since its first and last
            // vertices are read directly.
            if (gsxObj != null)
            {
                foreach (var line in gsxObj)
                {///先获取相匹配的
                    BoundaryPoint ts = line.ver.ps[0], te = line.ver.ps[line.ver.ps.Count - 1];
                    List<Candidate> candidates = new List<Candidate>();

                    foreach (var squ in ownerObjs)
                    {
                        // An owner qualifies when its layer equals the line layer's text before
                        // the first '_' (line "A_x" matches owner "A") and their boxes overlap
                        // within 0.0001.
                        if (line.layerName.Split('_')[0] == squ.layerName && line.ver.box.包围盒是否重叠(squ.ver, 0.0001))
                        {
                            // An owner holding the first vertex gives a forward candidate appended
                            // at the back. Only when the first vertex is outside is the last
                            // vertex tested, giving a backward candidate inserted at the front. An
                            // owner holding both ends yields only the forward one.
                            if (squ.ver.点是否在多边形内(ts))
                            {//起点
                                Candidate tyy = new Candidate(squ, line, ts, te);
                                tyy.IsForward = true;
                                tyy.CenterPoint = squ.ver.x内部最佳点;
                                tyy.Distance = Cal.Distance2(ts, tyy.CenterPoint);
                                candidates.Add(tyy);
                            }
                            else if (squ.ver.点是否在多边形内(te))
                            {
                                Candidate tail = new Candidate(squ, line, te, ts);
                                tail.IsForward = false;
                                tail.CenterPoint = squ.ver.x内部最佳点;
                                tail.Distance = Cal.Distance2(te, tail.CenterPoint);
                                candidates.Insert(0, tail);
                            }
                        }
                    }
                    if (candidates.Count >= 1)
                    {
                        // With several candidates, backward ones take precedence: if any exists,
                        // all forward candidates are dropped.
                        if (candidates.Count > 1)
                        {
                            if (candidates.Where(x => !x.IsForward).Count() != 0)
                            {
                                candidates = candidates.Where(x => !x.IsForward).ToList();
                            }
                        }
                        // SortSky orders by Distance with the x.Distance > y.Distance predicate,
                        // and the head of the result is taken as the owner for this line.
                        candidates.SortSky(delegate (Candidate x, Candidate y)
                        {
                            return x.Distance > y.Distance;
                        });

                        // first.EndPoint is the line end that is not inside the chosen owner. That
                        // point decides which child the owner receives.
                        Candidate first = candidates[0];
                        ObjDat nearest = first.Source;///最接近的地块
                                                      //通过获取最接近的地块 在获取其余符合类型的地块
                        List<Candidate> f = new List<Candidate>();
                        foreach (var squ in childObjs)
                        {
                            // A child qualifies only if it has no owner yet, its box overlaps the
                            // line's box, and it contains that far end. A child linked by an
                            // earlier line is never re-linked.
                            if (squ.par.GetObjRef(fw关联).Cout == 0 && line.ver.box.包围盒是否重叠(squ.ver, 0.0001) && squ.ver.点是否在多边形内(first.EndPoint))
                            {
                                Candidate tyy = new Candidate(squ, null, first.EndPoint, null);
                                tyy.CenterPoint = squ.ver.x内部最佳点;
                                tyy.Distance = Cal.Distance2(first.EndPoint, tyy.CenterPoint);
                                f.Add(tyy);
                            }
                        }

                        if (f.Count >= 1)
                        {
                            // objP is the owner layer's trailing number. Children whose layer ends
                            // in the same number are preferred over the distance order.
                            int objP = ParseLayerNumber(nearest.layerName);
                            f.SortSky(delegate (Candidate x, Candidate y)
                            {
                                return x.Distance > y.Distance;
                            });
                            // The default is the head of the distance order, but the first child
                            // whose layer number matches wins. Example: owner "Q3" with children
                            // "F5" (head) and "F3" gives F3.
                            ObjDat d2 = f[0].Source;
                            List<Candidate> mlt = f.Where(x => ParseLayerNumber(x.Source.layerName) == objP).ToList();
                            if (mlt.Count >= 1)
                            {
                                d2 = mlt[0].Source;
                            }
                            nearest.body.Add(qsx关联, d2);
                            d2.par.Add(fw关联, nearest);

                            // If the difference list exists, its total Arge above 0.001 is stored
                            // on the child. With no list, a child that the owner does not contain
                            // gets its whole Arem instead.
                            List<InterDat> interDats = d2.ver.qcj差集检查(nearest.ver);
                            if (interDats != null)
                            {
                                double ss = interDats.Sum(zz => zz.Arge);
                                if (ss > 0.001)
                                {
                                    d2.tagDouble2 = ss;
                                }
                            }
                            else if (!nearest.ver.qbh包含检查(d2.ver))
                            {
                                d2.tagDouble2 = d2.ver.Arem;
                            }
                        }
                    }
                }
            }

            // The report node is created in both modes. Issues from the intersection stage are
            // added under it.
            node = new NodeItem(c, true, false, false);
            //fw为房屋 qsx为权属
            boxName = qsx关联 + "属性检查" + fw关联;
            // This step pairs owners with children under boxName. Each owner's body is later read
            // back under that name to get its nearby children.
            ObjListExtensions.MarkOverlappingBoxes(ownerObjs, childObjs, boxName, 100,
                                                     0.01, true);
            {
                // Each owner is processed in list order, so a child goes to the first owner that
                // links it. Later owners skip it through the par check.
                ObjListExtensions.ForEachWithProgress(ownerObjs, qsx关联 + "属性检查" + fw关联 + "2", new ObjListExtensions.ObjAction(delegate (ObjDat obj)
                {
                    List<ObjDat> ayy = obj.body.GetObjRefObjDats(boxName);
                    // Owners without geometry are skipped entirely.
                    if (obj.ver.g == null) return;
                    foreach (var item in ayy)
                    {
                        if (item.par.GetObjRef(fw关联).Cout <= 0 && item.ver.g != null)
                        {
                            // Containment links the child at once, with no area check.
                            if (obj.ver.qbh包含检查(item.ver))
                            {
                                obj.body.Add(qsx关联, item);
                                item.par.Add(fw关联, obj);
                            }
                            else
                            {
                                // If the intersection throws, a zero-tag issue naming both objects
                                // is added, and whichever has non-positive area gets bhsText. geos
                                // then stays empty, so szA is 0 and the tolerance branch below
                                // cannot link.
                                List<IGeometry> geos = new List<IGeometry>();
                                try
                                { geos.AddRange(obj.ver.qjj交集检查_IGeometry(item.ver)); }
                                catch (Exception) { new NodeItem(new List<ObjDat>() { obj, item }, node, "无法计算得到面积属性 可能存在异常拓朴 ", true).tag = 0d; if (obj.ver.g.Area <= 0) { obj.bhsText = "无法计算得到面积属性 可能存在异常拓朴 "; } if (item.ver.g.Area <= 0) { item.bhsText = "无法计算得到面积属性 可能存在异常拓朴 "; } }
                                double szA = geos.Sum(zz => zz.Area);
                                double szB = item.ver.g_删除直线点回头点.Area;
                                // The child is linked when the intersection area matches the
                                // child's area within 0.0001. For example, szA 49.99995 against
                                // szB 50 differs by 0.00005 and links.
                                if (Math.Abs(szA - szB) < 0.0001)
                                {
                                    obj.body.Add(qsx关联, item);
                                    item.par.Add(fw关联, obj);
                                }
                                else
                                {
                                    // Otherwise each intersection piece is broken into result
                                    // sets. Sets with typeInt below 3 are ignored, and the first
                                    // decisive vsObj ends the search for this child.
                                    bool linked = false;
                                    foreach (var iz in geos)
                                    {
                                        if (iz != null)
                                        {
                                            List<InterDat> ee = new List<InterDat>();
                                            ObjVer.取图形结果集(item.ver, iz, ee, obj.ver, item.ver);
                                            foreach (InterDat ii in ee)
                                            {
                                                if (ii.typeInt < 3) continue;
                                                foreach (vsObj iz2 in ii.vs)
                                                {
                                                    /////检查完全重叠///
                                                    if (item.ver.sfcd是否完全重叠(iz2.vs))
                                                    {
                                                        if (item.par.GetObjRef(fw关联).Cout == 0)
                                                        {
                                                            obj.body.Add(qsx关联, item);
                                                            item.par.Add(fw关联, obj);
                                                            linked = true;
                                                            break;
                                                        }
                                                        continue;
                                                    }
                                                    // Same rule when the whole intersection geometry iz
                                                    // has the child's area within 0.0001.
                                                    if (Math.Abs(iz.Area - item.ver.g.Area) < 0.0001)
                                                    {
                                                        if (item.par.GetObjRef(fw关联).Cout == 0)
                                                        {
                                                            obj.body.Add(qsx关联, item);
                                                            item.par.Add(fw关联, obj);
                                                            linked = true;
                                                            break;
                                                        }
                                                        continue;
                                                    }
                                                    // For an unlinked child, reaching this point always
                                                    // ends the search through linked = true. Yet the
                                                    // child is linked only when the piece area exceeds
                                                    // the topology tolerance and szA is positive.
                                                    if (item.par.GetObjRef(fw关联).Cout == 0)
                                                    {
                                                        if (iz2.Area > RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差 && szA > 0)
                                                        {
                                                            // The stored value is the child area outside the
                                                            // owner, e.g. child 120 with intersections totalling
                                                            // 100 gives 20.
                                                            item.tagDouble2 = szB - szA;
                                                            iz2.layer1 = obj.en.Layer;
                                                            iz2.layer2 = item.en.Layer;

                                                            obj.body.Add(qsx关联, item);
                                                            item.par.Add(fw关联, obj);
                                                            try
                                                            {
                                                                // The child's geometry minus iz is taken per PolDat
                                                                // geometry when PolDat exists, otherwise from ver.g.
                                                                // Each non-null remainder is then split into result
                                                                // sets.
                                                                List<IGeometry> es = new List<IGeometry>();
                                                                if (item.PolDat != null)
                                                                {
                                                                    foreach (var pol in item.PolDat.GetGeometrys())
                                                                    {
                                                                        es.Add(pol.Difference(iz));
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    es.Add(item.ver.g.Difference(iz));
                                                                }
                                                                foreach (var diff in es)
                                                                {
                                                                    if (diff != null)
                                                                    {

                                                                        List<InterDat> ee2 = new List<InterDat>();
                                                                        ObjVer.取图形结果集(obj.ver, diff, ee2, obj.ver, item.ver);

                                                                        if (ee2 != null)
                                                                        {
                                                                            foreach (var ii2 in ee2)
                                                                            {
                                                                                foreach (var iz3 in ii2.vs)
                                                                                {
                                                                                    // Only remainder pieces larger than the topology
                                                                                    // tolerance are reported, tagged with their area.
                                                                                    if (iz3.Area > RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差)
                                                                                    {
                                                                                        // Without boundary lines a plain difference issue is
                                                                                        // added. With them, the issue keeps a polygon built
                                                                                        // from the piece and the owner in tagObjs, which the
                                                                                        // repair action reads as [0] and [1].
                                                                                        if (gsxObj == null)
                                                                                        {
                                                                                            new NodeItem(item, node, string.Format("差异面积:{0}", iz3.Area), true).tag = iz3.Area;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            ObjDat objDat = new ObjDat(iz3.vs);
                                                                                            NodeItem jyItem = new NodeItem(item, node, string.Format("权属线与边界线存在交叉问题！！ 差异面积:{0}", iz3.Area), true);
                                                                                            jyItem.tag = iz3.Area;
                                                                                            jyItem.tagObjs = new List<ObjDat>() { objDat, obj };

                                                                                            // One context menu is built per call and shared by
                                                                                            // every crossing issue. Its handlers capture the
                                                                                            // root node and gsxColor.
                                                                                            if (men == null)
                                                                                            {
                                                                                                men = new ContextMenuStrip();
                                                                                                m = new ToolStripMenuItem("删除权属线");
                                                                                                m2 = new ToolStripMenuItem("定位");
                                                                                                men.Items.Add(m);///删除权属线
                                                                                                men.Items.Add(m2);
                                                                                                m2.Click += new EventHandler(delegate (object a1, EventArgs b1)
                                                                                                {///定位
                                                                                                    node.fly(80, true, false);
                                                                                                });
                                                                                                m.Click += new EventHandler(delegate (object a1, EventArgs b1)
                                                                                                {
                                                                                                    // The repair runs as a command over the selected
                                                                                                    // items under the root node. Each item needs exactly
                                                                                                    // two tagObjs, or it is left untouched.
                                                                                                    SkyGIS.o.RunCmdT(delegate (object t)
                                                                                                    {
                                                                                                        ErrorStatic.xf修复选中项目(node, delegate (NodeItem n)
                                                                                                        {
                                                                                                            if (n.tagObjs.Count != 2) return;

                                                                                                            // Repair lines go to a layer named after the owner's
                                                                                                            // layer plus "_错误数据", created first so the polyline
                                                                                                            // has a target layer.
                                                                                                            string ll = n.tagObjs[1].layerName + "_错误数据";
                                                                                                            SkyGIS.o.d.layer.CreateLayer_(new string[] { ll });

                                                                                                            ObjDat objdat = n.tagObjs[1];
                                                                                                            BoundaryPoint ysa = n.tagObjs[0].ver.x内部最佳点;
                                                                                                            BoundaryPoint endPoint = n.tagObjs[1].ver.x内部最佳点;
                                                                                                            // The line starts at the piece's interior point. If
                                                                                                            // that point is inside the owner, the end moves from
                                                                                                            // the owner's interior point by -0.1 through
                                                                                                            // Cal.Extend. Otherwise the nearest owner-boundary
                                                                                                            // point is pushed 0.1 and used only if it lands
                                                                                                            // inside the owner; if not, the owner's interior
                                                                                                            // point stays as the end.
                                                                                                            if (objdat.ver.点是否在多边形内(ysa))
                                                                                                            {
                                                                                                                endPoint = Cal.Extend(endPoint, ysa, -0.1);
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                BoundaryPoint vc = null;
                                                                                                                SkyGIS.GisMath.LineMath.GetPointPolMinDis(objdat.ver.ps, ysa, ref vc);
                                                                                                                vc = Cal.Extend(ysa, vc, 0.1);
                                                                                                                if (objdat.ver.点是否在多边形内(vc))
                                                                                                                {
                                                                                                                    endPoint = vc;
                                                                                                                }
                                                                                                            }
                                                                                                            ObjDat.CreatePolyline_(new List<BoundaryPoint>() { ysa, endPoint }, gsxColor, ll, false);
                                                                                                            // The item is then relabelled and recoloured so the
                                                                                                            // tree shows which items were handled.
                                                                                                            n.treeNode.Text = "修复成功" + n.text;
                                                                                                            n.SetFontColor(Color.YellowGreen);
                                                                                                        }, true);
                                                                                                    }, "", true, true);
                                                                                                });
                                                                                            }
                                                                                            jyItem.menu = men;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                                // A failure in the difference step is reported only
                                                                // for owners without PolDat, marking both objects
                                                                // and adding a zero-tag issue.
                                                                if (obj.PolDat == null)
                                                                {
                                                                    obj.bhsText = "出现位置";
                                                                    item.bhsText = "出现位置";
                                                                    new NodeItem(new List<ObjDat>() { obj, item }, node, "无法计算得到面积属性 可能存在异常拓朴 ", true).tag = 0d;
                                                                }
                                                            }
                                                        }
                                                        linked = true;
                                                        break;
                                                    }
                                                }
                                                if (linked) break;
                                            }
                                            if (linked) break;
                                        }

                                    }
                                }
                            }
                        }

                    }
                }), 100, true);
            }
            // Issues are ordered through SortSky by their double tag. Missing or non-double tags
            // count as 0.
            node.body.SortSky(delegate (NodeItem x, NodeItem y)
            {
                double a1 = 0, b1 = 0;
                if (x.tag != null && x.tag is double)
                    a1 = (double)x.tag;
                if (y.tag != null && y.tag is double)
                    b1 = (double)y.tag;
                return a1 > b1;
            });
            return node;
        }
        /// <summary>
        /// Returns true only when the boxes overlap within 0.0001 and some non-null intersection
        /// result with typeInt of at least 3 has a vs entry. The inner loop returns on its first
        /// element, so it is an any-element test. A null intersection list gives false.
        /// </summary>
        public static bool IntersectsBoundary(ObjDat a, ObjDat b)
        {
            List<InterDat> a1;
            if (!a.ver.包围盒是否重叠(b.ver, 0.0001))
            {
                return false;
            }
            a1 = a.ver.qjj交集检查(b.ver);
            if (a1 == null)
            {
                return false;
            }
            foreach (InterDat i in a1)
            {
                if (i != null && i.typeInt >= 3)
                {
                    foreach (var l in i.vs)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Objects are box-paired with themselves under name b, and that name is passed to
        /// CheckPolygonErrors along with others and the topology tolerance. Of the seven result
        /// nodes, the crossing, overlap, mmm1 and xyz nodes are gathered, each only when it has
        /// entries. Those four must be non-null, since body is read on each.
        /// </summary>
        public static NodeItem CheckOverlaps(List<ObjDat> objs, List<ObjDat> others, bool a, string b = "权属线包围盒", string c = "重叠检查")
        {

            ObjListExtensions.MarkOverlappingBoxes(objs, objs, b, 100, 0.01, true);


            NodeItem crossingNode = null;
            NodeItem overlapNode = null;
            NodeItem mmm = null;
            NodeItem mmm1 = null;
            NodeItem xx3 = null;
            NodeItem xyz = null;
            NodeItem multiRingNode = null;
            TopologyRules.CadCheckRules.CheckPolygonErrors(objs, true, others, RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,
            out crossingNode, out overlapNode, out mmm, out mmm1, out xx3, out xyz, out multiRingNode, new string[] { b });
            NodeItem node = new NodeItem(c, true, false, false);
            List<NodeItem> nodes = new List<NodeItem>();
            nodes.Add(crossingNode);
            nodes.Add(overlapNode);
            nodes.Add(mmm1);
            nodes.Add(xyz);
            foreach (var zz in nodes)
            {
                if (zz.body.Count != 0) node.body.Add(zz);
            }
            return node;
        }
    }
}
