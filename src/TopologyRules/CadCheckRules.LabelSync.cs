/*
 * Builds check-result trees of NodeItem objects for lists of CAD objects, and rewrites one
 * building label. Most Collect methods copy their tolerances into a small state object and run one
 * of its methods on every object through ForEachWithProgress, which fills lists or child nodes.
 * The returned root then holds the findings. Several roots also get tagObjs and an XFcode
 * delegate, so a later step can act on the same objects. The sorting variants order collected
 * items with SortSky before turning each into a child node, and the two Group methods bucket
 * objects by CASS code under description nodes.
 */
namespace TopologyRules
{
    using System;
    using System.Collections.Generic;


    internal static partial class CadCheckRules
    {
        /// <summary>
        /// Splits the objects that source references into numeric and non-numeric parts by
        /// IsIntegerString, then joins the first non-numeric text with the first numeric one. For
        /// example, "A" and "12" give "A12" if "12" passes the check. The result goes either onto a
        /// copy (copyEntity true) or onto the original text entity, with the numeric entity
        /// deleted. The label is then moved onto target's z质心最佳点 and handed to SplitCompositeText.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SyncLabelText(SkyGIS.Engine.CadDatOp.ObjDat target, SkyGIS.Engine.CadDatOp.ObjDat source, bool copyEntity = false)
        {
            // The objs list from GetObjRef is iterated directly, so a null list here would throw
            // in the foreach.
            List<SkyGIS.Engine.CadDatOp.ObjDat> refObjs = source.body.GetObjRef(StringTable.StringTable.GetStringByToken(16684)).objs;
            List<SkyGIS.Engine.CadDatOp.ObjDat> textParts = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            List<SkyGIS.Engine.CadDatOp.ObjDat> numberParts = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            foreach (SkyGIS.Engine.CadDatOp.ObjDat item in refObjs)
            {
                // Each item lands in exactly one bucket, and both buckets keep refObjs order, so
                // index 0 below means the first match in reference order.
                if (IsIntegerString(item.DBTextString))
                { numberParts.Add(item); }
                else
                { textParts.Add(item); }
            }
            string text = "";
            // This check must come before textParts[0] is read; returning here leaves every entity
            // and its text unchanged.
            if (GetObjectCount(textParts) == 0) { return; }
            text = textParts[0].DBTextString;
            if (numberParts.Count != 0) { text += numberParts[0].DBTextString; }

            // The entity is opened ForWrite because the in-place branch overwrites its TextString.
            Autodesk.AutoCAD.DatabaseServices.Entity entity = SkyGIS.o.GetEn_(GetObjectId(textParts[0].en), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
            // If the IsNotSameWrapper check against null fails, the method stops before any text
            // is written.
            if (!IsNotSameWrapper(entity, null)) { return; }

            SkyGIS.Engine.CadDatOp.ObjDat label;
            if (copyEntity)
            {
                // In the copy branch the original text and numeric entities are left as they were,
                // and only the copy gets the merged text through GetDbText.
                label = new SkyGIS.Engine.CadDatOp.ObjDat(SkyGIS.o.CopyEntity_(entity), true, true);
                ((Autodesk.AutoCAD.DatabaseServices.DBText)GetDbText(label)).TextString = text;
            }
            else
            {
                label = new SkyGIS.Engine.CadDatOp.ObjDat(entity, true, true);
                label.DBText.TextString = text;
                // The numeric entity is deleted only in the in-place branch, since its number now
                // lives inside the merged label. Without this it would show twice.
                if (numberParts.Count != 0)
                { DeleteEntity(GetEntityById(GetObjectId(numberParts[0].en), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite)); }
            }
            // The SortBox is rebuilt before its center is taken, so the move below uses a box made
            // from the label's current ver.ps rather than an older one.
            label.ver.box = new SkyGIS.Engine.CadDatOp.SortBox(label.ver.ps);
            // Moves the label so its box center goes to target's z质心最佳点. The target contributes
            // nothing else to this method.
            LanriNex.MatrixOp.MoveToPoint(label.en, (SkyGe.GisBase.BoundaryPoint)GetBoxCenter(label.ver.box), target.ver.z质心最佳点, false);
            // Splitting runs last, on the label already rewritten and moved.
            CadNoteValidation.BuildingNoteChecker.SplitCompositeText(label);
        }
        /// <summary>
        /// CollectSmallArea runs on every object against 最小面积 and adds matches to argeMin. They are
        /// sorted with IsSmallerArea, and each becomes a child node whose text combines its area
        /// with the building description for its CASS码_前缀. With no matches, root comes back with no
        /// children.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectSmallAreaErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double minArea)
        {
            AreaFilterState state = new AreaFilterState();
            state.最小面积 = minArea;
            LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16744), true, false, false);
            // argeMin must exist before the pass, since CollectSmallArea adds to it.
            state.argeMin = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(16756), new CadDataOps.ObjListExtensions.ObjAction(state.CollectSmallArea), 100, true);

            CoreSYS.LinqExp.SortSky<SkyGIS.Engine.CadDatOp.ObjDat>(state.argeMin, new CoreSYS.LinqExp.CachedSortComparison<SkyGIS.Engine.CadDatOp.ObjDat>(DelegateCache.Instance.IsSmallerArea));
            foreach (SkyGIS.Engine.CadDatOp.ObjDat obj in state.argeMin)
            {
                // The node is not kept in a local; it is given root as its parent, and the
                // returned tree depends on that link.
                new LanriNex.Engine.DatError.NodeItem(obj, root, string.Format(StringTable.StringTable.GetStringByToken(16778), obj.ver.g.Area, RalvoDor.AppHost.AppContext.jz建筑.Get建筑物描述(obj.zd.CASS码_前缀)), true);
            }
            return root;
        }
        /// <summary>
        /// SplitByAngle sorts boundary points into PrimaryPoints and SecondaryPoints using 锐角, 钝角
        /// and 夹角容差. Primary points are ordered by TagAngleDescending and secondary ones by
        /// TagAngleAscending. Each point becomes a leaf under its group node.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectAngleErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double acuteAngle, double obtuseAngle, double angleTolerance)
        {
            AngleSplitter splitter = new AngleSplitter();
            splitter.锐角 = acuteAngle;
            splitter.钝角 = obtuseAngle;
            splitter.夹角容差 = angleTolerance;
            LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16808), true, true, false);
            LanriNex.Engine.DatError.NodeItem primaryNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16838), root, null, true);
            LanriNex.Engine.DatError.NodeItem secondaryNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16852), root, null, true);
            // Both lists must be created before the pass, because SplitByAngle fills them.
            splitter.PrimaryPoints = new List<SkyGe.GisBase.BoundaryPoint>();
            splitter.SecondaryPoints = new List<SkyGe.GisBase.BoundaryPoint>();
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(16866), new CadDataOps.ObjListExtensions.ObjAction(splitter.SplitByAngle), 100, true);

            // The two groups are sorted in opposite directions by tagAngle, so each list shows its
            // points in the order its comparison gives.
            CoreSYS.LinqExp.SortSky<SkyGe.GisBase.BoundaryPoint>(splitter.PrimaryPoints, new CoreSYS.LinqExp.CachedSortComparison<SkyGe.GisBase.BoundaryPoint>(DelegateCache.Instance.TagAngleDescending));
            CoreSYS.LinqExp.SortSky<SkyGe.GisBase.BoundaryPoint>(splitter.SecondaryPoints, new CoreSYS.LinqExp.CachedSortComparison<SkyGe.GisBase.BoundaryPoint>(DelegateCache.Instance.TagAngleAscending));
            foreach (SkyGe.GisBase.BoundaryPoint point in splitter.PrimaryPoints)
            {
                // Unlike CollectAngleErrorsCounted, this label also appends the owning object's
                // ToString text after the formatted angle.
                new LanriNex.Engine.DatError.NodeItem(point, primaryNode, StringTable.StringTable.GetStringByToken(16884) + point.tagAngle.ToString(StringTable.StringTable.GetStringByToken(16894)) + StringTable.StringTable.GetStringByToken(1350) + point.Objdat.ToString(), false, true);
            }
            foreach (SkyGe.GisBase.BoundaryPoint point in splitter.SecondaryPoints)
            {
                new LanriNex.Engine.DatError.NodeItem(point, secondaryNode, StringTable.StringTable.GetStringByToken(16884) + point.tagAngle.ToString(StringTable.StringTable.GetStringByToken(16894)) + StringTable.StringTable.GetStringByToken(1350) + point.Objdat.ToString(), false, true);
            }
            return root;
        }
        /// <summary>
        /// Same result as CollectAngleErrorsCounted; the count is discarded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectAngleErrorsWithCount(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double acuteAngle, double obtuseAngle, double angleTolerance)
        {
            int count;
            return CollectAngleErrorsCounted(objs, acuteAngle, obtuseAngle, angleTolerance, out count);
        }
        /// <summary>
        /// Same tree shape as CollectAngleErrors, but uses AcuteObtuseSplitter.Split, a different
        /// root title and shorter leaf labels. It also reports how many leaves were made.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectAngleErrorsCounted(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double acuteAngle, double obtuseAngle, double angleTolerance, out int count)
        {
            AcuteObtuseSplitter p = new AcuteObtuseSplitter();
            p.锐角 = acuteAngle;
            p.钝角 = obtuseAngle;
            p.夹角容差 = angleTolerance;

            LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16902), true, true, false);
            LanriNex.Engine.DatError.NodeItem acuteNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16838), root, null, true);
            LanriNex.Engine.DatError.NodeItem obtuseNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16852), root, null, true);
            p.AcuteParts = new System.Collections.Generic.List<SkyGe.GisBase.BoundaryPoint>();
            p.ObtuseParts = new System.Collections.Generic.List<SkyGe.GisBase.BoundaryPoint>();
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(16866), new CadDataOps.ObjListExtensions.ObjAction(p.Split), 100, true);
            CoreSYS.LinqExp.SortSky<SkyGe.GisBase.BoundaryPoint>(p.AcuteParts, new CoreSYS.LinqExp.CachedSortComparison<SkyGe.GisBase.BoundaryPoint>(DelegateCache.Instance.TagAngleDescendingOrder));
            CoreSYS.LinqExp.SortSky<SkyGe.GisBase.BoundaryPoint>(p.ObtuseParts, new CoreSYS.LinqExp.CachedSortComparison<SkyGe.GisBase.BoundaryPoint>(DelegateCache.Instance.TagAngleAscendingOrder));
            // count is the sum of both lists: 3 acute and 2 obtuse points give 5, and with no
            // points it stays 0.
            count = 0;
            foreach (SkyGe.GisBase.BoundaryPoint point in p.AcuteParts)
            {
                new LanriNex.Engine.DatError.NodeItem(point, acuteNode, StringTable.StringTable.GetStringByToken(16884) + point.tagAngle.ToString(StringTable.StringTable.GetStringByToken(16894)), false, true);
                count++;
            }
            foreach (SkyGe.GisBase.BoundaryPoint point in p.ObtuseParts)
            {
                new LanriNex.Engine.DatError.NodeItem(point, obtuseNode, StringTable.StringTable.GetStringByToken(16884) + point.tagAngle.ToString(StringTable.StringTable.GetStringByToken(16894)), false, true);
                count++;
            }
            return root;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectWindingErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs)
        {
            DirectionState pp = new DirectionState();
            pp.OwnerNode = null;
            string progressText = "";
            // The fw重构为顺时针 flag only picks the root title and progress text; both branches use the
            // same BuildNodes pass and the same XFcode.
            if (RalvoDor.AppHost.AppContext.fw重构为顺时针)
            {
                pp.OwnerNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16914), false, true, true);
                progressText = StringTable.StringTable.GetStringByToken(16942);
            }
            else
            {
                pp.OwnerNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(16962), false, true, true);
                progressText = StringTable.StringTable.GetStringByToken(16990);
            }
            // tagObjs is set to the whole input list before the pass, not only the objects that
            // produce nodes.
            pp.OwnerNode.tagObjs = objs;

            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, progressText, new CadDataOps.ObjListExtensions.ObjAction(pp.BuildNodes), 100, true);
            // XFcode is attached after the pass and is not invoked here.
            pp.OwnerNode.XFcode = new LanriNex.Engine.DatError.NodeItem.delegateXF(DelegateCache.Instance.EnsureClockwiseOrder);
            return pp.OwnerNode;
        }
        /// <summary>
        /// Checks each closed part with at least three points. A part is flagged when the first
        /// corner from Get四至方位2(35.0) sorted by 四至坐标_按左上角排序 is more than 0.001 (by Distance2) from
        /// the part's first ps point. Objects with PolsObjDats are checked part by part, others as
        /// a whole. NormalizeVertexOrder is attached as XFcode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectCornerErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs)
        {
            LanriNex.Engine.DatError.NodeItem root = null;
            root = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17010), false, true, true);
            foreach (SkyGIS.Engine.CadDatOp.ObjDat obj in objs)
            {
                List<SkyGIS.Engine.CadDatOp.ObjDat> parts = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                if (obj.PolsObjDats != null)
                { parts.AddRange(obj.PolsObjDats); }
                else
                { parts.Add(obj); }
                foreach (SkyGIS.Engine.CadDatOp.ObjDat part in parts)
                {
                    // Open parts, and parts with fewer than three ps entries, are skipped and
                    // produce no node.
                    if (part.ver.isClosed && part.ver.ps.Count >= 3)
                    {
                        List<SkyGe.GisBase.BoundaryPoint> corners = part.ver.Get四至方位2(35.0).四至坐标_按左上角排序();
                        // With no corners found, the part's own ps list stands in. Then first is
                        // ps[0], the distance is 0 and nothing is flagged.
                        if (corners.Count == 0) { corners = part.ver.ps; }
                        SkyGe.GisBase.BoundaryPoint first = corners[0];
                        if (SkyGe.GisBase.Cal.Distance2(first, part.ver.ps[0]) > 0.001)
                        {
                            // tag6 is set only on flagged parts, holding the sorted corner list.
                            part.tag6 = corners;
                            new LanriNex.Engine.DatError.NodeItem(first, part.ver.ps[0], part, root, string.Format(StringTable.StringTable.GetStringByToken(17038), first.x, first.y), false, true);
                        }
                    }
                }
            }
            // tagObjs and XFcode are set after the loop, so root is returned with them even when
            // it has no children.
            root.tagObjs = objs;
            root.XFcode = new LanriNex.Engine.DatError.NodeItem.delegateXF(DelegateCache.Instance.NormalizeVertexOrder);
            return root;
        }
        /// <summary>
        /// CollectNodes adds findings for each object under OwnerNode using 距离容差. SimplifyPoints is
        /// attached as XFcode afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectDistanceErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double distanceTolerance)
        {
            DistanceNodeCollector p = new DistanceNodeCollector();
            p.距离容差 = distanceTolerance;
            p.OwnerNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17076), false, true, true);
            p.OwnerNode.tagObjs = objs;
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(17096), new CadDataOps.ObjListExtensions.ObjAction(p.CollectNodes), 100, true);
            p.OwnerNode.XFcode = new LanriNex.Engine.DatError.NodeItem.delegateXF(DelegateCache.Instance.SimplifyPoints);
            return p.OwnerNode;
        }
        /// <summary>
        /// Takes the angle tolerance first and the distance tolerance second, the reverse of
        /// CollectDistanceAngleChecks, so callers must match the order. CollectAngleNodes fills
        /// OwnerNode, and SplitByAngle becomes its XFcode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectDistanceAngleErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double angleTolerance, double distanceTolerance)
        {
            AngleNodeCollector collector = new AngleNodeCollector();
            collector.距离容差 = distanceTolerance;
            collector.夹角容差 = angleTolerance;
            collector.OwnerNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17116), false, true, true);
            collector.OwnerNode.tagObjs = objs;
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(17140), new CadDataOps.ObjListExtensions.ObjAction(collector.CollectAngleNodes), 100, true);

            collector.OwnerNode.XFcode = new LanriNex.Engine.DatError.NodeItem.delegateXF(DelegateCache.Instance.SplitByAngle);
            return collector.OwnerNode;
        }
        /// <summary>
        /// Same setup as CollectDistanceAngleErrors, but with distance first in the parameters. It
        /// sets no XFcode, so the returned node carries no follow-up action.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectDistanceAngleChecks(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double distanceTolerance, double angleTolerance)
        {
            DistanceAngleCheckState p = new DistanceAngleCheckState();
            p.距离容差 = distanceTolerance;
            p.夹角容差 = angleTolerance;
            p.OwnerNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17160), false, true, true);
            p.OwnerNode.tagObjs = objs;
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(17188), new CadDataOps.ObjListExtensions.ObjAction(p.CollectPointNodes), 100, true);
            return p.OwnerNode;
        }
        /// <summary>
        /// BuildConflictNodes files its findings under two child nodes, 直线点 and 相切点. The builder
        /// also gets the box names (secondBox may stay null) and the isConflict flag. XFcode is
        /// bound to the builder's own Apply, so that state object stays reachable through the
        /// returned root.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem CollectLineTangentErrors(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, double distanceTolerance, double angleTolerance, string firstBox, string secondBox = null, bool isConflict = true)
        {
            ConflictNodeBuilder p = new ConflictNodeBuilder();
            p.距离容差 = distanceTolerance;
            p.夹角容差 = angleTolerance;
            p.FirstBox = firstBox;
            p.SecondBox = secondBox;
            p.isConf = isConflict;
            LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17212), false, true, true);
            root.tagObjs = objs;
            p.直线点 = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17238), root, null, true);
            p.相切点 = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(17250), root, null, true);
            CadDataOps.ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(17188), new CadDataOps.ObjListExtensions.ObjAction(p.BuildConflictNodes), 100, true);
            root.XFcode = new LanriNex.Engine.DatError.NodeItem.delegateXF(p.Apply);
            return root;
        }
        /// <summary>
        /// Groups objs with fz分组 using HasSameCassCode, and orders the groups with
        /// CompareCassCodeGreater. Each group gets a node titled by its building description, with
        /// one leaf per object; the new root is attached under parent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem GroupErrorsByCode(this System.Collections.Generic.List<SkyGIS.Engine.CadDatOp.ObjDat> objs, string title, LanriNex.Engine.DatError.NodeItem parent)
        {
            LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(title, parent, null, true);
            List<List<SkyGIS.Engine.CadDatOp.ObjDat>> groups = RalvoDor.DatServices.fz分组<SkyGIS.Engine.CadDatOp.ObjDat>(objs, new RalvoDor.DatServices.二参数<SkyGIS.Engine.CadDatOp.ObjDat>(DelegateCache.Instance.HasSameCassCode));
            CoreSYS.LinqExp.SortSky<List<SkyGIS.Engine.CadDatOp.ObjDat>>(groups, new CoreSYS.LinqExp.CachedSortComparison<List<SkyGIS.Engine.CadDatOp.ObjDat>>(DelegateCache.Instance.CompareCassCodeGreater));
            foreach (List<SkyGIS.Engine.CadDatOp.ObjDat> group in groups)
            {
                // The first member's CASS码_前缀 names the whole group, because the grouping
                // predicate puts matching codes together. This requires fz分组 to return no empty
                // group.
                LanriNex.Engine.DatError.NodeItem groupNode = new LanriNex.Engine.DatError.NodeItem(RalvoDor.AppHost.AppContext.jz建筑.Get建筑物描述(group[0].zd.CASS码_前缀), root, null, true);
                foreach (SkyGIS.Engine.CadDatOp.ObjDat obj in group)
                { new LanriNex.Engine.DatError.NodeItem(obj, groupNode, true); }
            }
            return root;
        }
        /// <summary>
        /// Same grouping as GroupErrorsByCode, applied to BuildingFloorModel entries. The codes are
        /// read through BuildingObject, and each leaf points at the BuildingObject rather than at
        /// the entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public static LanriNex.Engine.DatError.NodeItem GroupWrappedErrorsByCode(this System.Collections.Generic.List<BuildingFloors2.BuildingFloorModel> entries, string title, LanriNex.Engine.DatError.NodeItem parent)
        {
            LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(title, parent, null, true);
            List<List<BuildingFloors2.BuildingFloorModel>> groups = RalvoDor.DatServices.fz分组<BuildingFloors2.BuildingFloorModel>(entries, new RalvoDor.DatServices.二参数<BuildingFloors2.BuildingFloorModel>(DelegateCache.Instance.SameCassCodeEntry));
            CoreSYS.LinqExp.SortSky<List<BuildingFloors2.BuildingFloorModel>>(groups, new CoreSYS.LinqExp.CachedSortComparison<List<BuildingFloors2.BuildingFloorModel>>(DelegateCache.Instance.CompareCassCodeGreaterEntries));
            foreach (List<BuildingFloors2.BuildingFloorModel> group in groups)
            {
                LanriNex.Engine.DatError.NodeItem groupNode = new LanriNex.Engine.DatError.NodeItem(RalvoDor.AppHost.AppContext.jz建筑.Get建筑物描述(group[0].BuildingObject.zd.CASS码_前缀), root, null, true);
                foreach (BuildingFloors2.BuildingFloorModel entry in group)
                { new LanriNex.Engine.DatError.NodeItem(entry.BuildingObject, groupNode, true); }
            }
            return root;
        }
    }
}
