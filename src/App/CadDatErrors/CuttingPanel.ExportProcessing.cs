/*
 * Runs a cutting export from the panel. RunExport selects objects and builds per-floor or
 * per-household page lists. It then runs ProcessEntity over the drawing's entities, opened for
 * write, before it hands the pages to RunCutting and keeps the result in nextFun. ProcessEntity
 * writes a ZD value on polylines from configured layers unless their OldId is already held in that
 * layer set's dictionary. CutContext.DispatchObject sorts objects into polyline, text and other
 * lists when their layer passes IsCurrent, and uses addIds so that each object is kept once.
 * PairMatcher and IdHolder supply OldId comparisons as predicates.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;

namespace App.CadDatErrors
{
    internal partial class CuttingPanel : System.Windows.Forms.UserControl
    {
        private sealed partial class EntityProcessor
        {
            /// <summary>
            /// The three layer sets are checked in order, and only the first set that holds the
            /// layer is used. Each branch writes the same ZD value, and only on polylines whose
            /// OldId is not in that branch's dictionary.
            /// </summary>
            internal void ProcessEntity(ObjDat t)
            {
                if (Owner.Catalog.PrimaryFilter.SourceLayerNames.Contains(t.layerName))
                {
                    if (t.en is Polyline && !Owner.Catalog.PrimaryFilter.SourceObjectsByOldId.ContainsKey(t.en.ObjectId.OldId))
                    {
                        ObjZD zd = new ObjZD(t.en);
                        zd.SetZDvalue(StringTable.StringTable.GetStringByToken(84046), StringTable.StringTable.GetStringByToken(84046), true, false, CADCode.ZD);
                        zd.SaveObjZD_();
                    }
                    return;
                }

                // For layers in ExtraLayerNames the OldId is looked up in TargetObjectsByOldId.
                if (Owner.Catalog.PrimaryFilter.ExtraLayerNames.Contains(t.layerName))
                {
                    if (t.en is Polyline && !Owner.Catalog.PrimaryFilter.TargetObjectsByOldId.ContainsKey(t.en.ObjectId.OldId))
                    {
                        ObjZD zd = new ObjZD(t.en);
                        zd.SetZDvalue(StringTable.StringTable.GetStringByToken(84046), StringTable.StringTable.GetStringByToken(84046), true, false, CADCode.ZD);
                        zd.SaveObjZD_();
                    }
                    return;
                }

                // Here the polyline test is part of the layer condition. Objects that match none
                // of the three sets are left unchanged.
                if (Owner.Catalog.PrimaryFilter.ExcludedLayerNames.Contains(t.layerName) && t.en is Polyline)
                {
                    if (!Owner.Catalog.PrimaryFilter.ExtraObjectsByOldId.ContainsKey(t.en.ObjectId.OldId))
                    {
                        ObjZD zd = new ObjZD(t.en);
                        zd.SetZDvalue(StringTable.StringTable.GetStringByToken(84046), StringTable.StringTable.GetStringByToken(84046), true, false, CADCode.ZD);
                        zd.SaveObjZD_();
                    }
                }
            }

            /// <summary>
            /// The argument is ignored. All three report callbacks do the same thing: they print
            /// message 84054, schedule a delayed run on the owner, then print message 84078.
            /// </summary>
            internal void ReportResult(object x)
            {
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84054), new object[0]);
                Owner.ScheduleDelayedRun();
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84078), new object[0]);
            }

            internal void ReportProgress(object x)
            {
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84054), new object[0]);
                Owner.ScheduleDelayedRun();
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84078), new object[0]);
            }

            internal void ReportError(object x)
            {
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84054), new object[0]);
                Owner.ScheduleDelayedRun();
                RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(84078), new object[0]);
            }
        }

        private sealed class EditState
        {
            public CutResult nextFun;
            public EntityProcessor Context;

            internal void RunExport(object x)
            {
                // The name joins Context.name, a string-table token and NameSuffix. The same name
                // is used both for selection and for RunCutting.
                string name = Context.name + StringTable.StringTable.GetStringByToken(3380) + Context.ownerFunction.NameSuffix;
                // If selection fails, nothing is tagged or cut.
                if (!Context.Owner.TrySelectObjects(name, RalvoDor.AppHost.AppContext.fct_旋转指北针))
                    return;

                List<ObjDat> bodies = new List<ObjDat>();
                List<List<ObjDat>> floors = null;
                // isFenHu chooses household pages. BuildHouseholdPages takes one more flag than
                // BuildFloorPages.
                if (Context.isFenHu)
                {
                    floors = Context.all.BuildHouseholdPages(RalvoDor.AppHost.AppContext.fct_按宗成图, RalvoDor.AppHost.AppContext.fct_合并相同层, RalvoDor.AppHost.AppContext.fct_输出专有建筑结构, RalvoDor.AppHost.AppContext.fct_输出公摊建筑结构, RalvoDor.AppHost.AppContext.fct_输出剩余建筑结构, RalvoDor.AppHost.AppContext.fct_输出纯公摊面积楼层, ref bodies);
                }
                else
                {
                    floors = Context.all.BuildFloorPages(RalvoDor.AppHost.AppContext.fct_按宗成图, RalvoDor.AppHost.AppContext.fct_合并相同层, RalvoDor.AppHost.AppContext.fct_输出专有建筑结构, RalvoDor.AppHost.AppContext.fct_输出公摊建筑结构, RalvoDor.AppHost.AppContext.fct_输出纯公摊面积楼层, ref bodies);
                }

                if (RalvoDor.AppHost.AppContext.fct_楼层倒序输出)
                    floors = Context.Owner.ReverseEachList(floors);

                // Pages are split only when fct_一幢一图 and fct_按宗成图 are both false.
                bool splitPages = !RalvoDor.AppHost.AppContext.fct_一幢一图 && !RalvoDor.AppHost.AppContext.fct_按宗成图;

                // The ProcessEntity delegate is built once and cached in Context.objFunction, so
                // later runs reuse it. ForWrite is needed because ProcessEntity saves ZD values.
                // This pass runs before RunCutting.
                SkyGIS.o.tFor_(Context.objFunction ?? (Context.objFunction = new SkyGIS.o.ObjMangFunctionObj(Context.ProcessEntity)), OpenMode.ForWrite);
                nextFun = Context.Owner.RunCutting(Context.Owner.objectIds, Context.Owner.selectedObject, Context.Owner.currentObject, Context.Owner.middleObjs, Context.Owner.pickPoint, name, floors, null, Context.Owner.Catalog.ObjectsByHandle, Context.Owner.CurrentItems.Count, true, splitPages, true);
            }
        }

        /// <summary>
        /// The caller sets the fields before the predicates run. MatchesFirst and MatchesSecond
        /// compare against the stored ids, and IsOtherThanPair compares against the objects' entity
        /// ids.
        /// </summary>
        private sealed class PairMatcher
        {
            public ObjectId FirstId;
            public ObjectId SecondId;
            public ObjDat FirstObject;
            public ObjDat SecondObject;

            /// <summary>
            /// Only OldId is compared, so two ObjectId values that share an OldId count as a match.
            /// </summary>
            internal bool MatchesFirst(ObjectId x)
            {
                return x.OldId == FirstId.OldId;
            }

            internal bool MatchesSecond(ObjectId x)
            {
                return x.OldId == SecondId.OldId;
            }

            /// <summary>
            /// Returns true only when x differs from both objects. Both objects and their en must
            /// be non-null.
            /// </summary>
            internal bool IsOtherThanPair(ObjectId x)
            {
                return x.OldId != FirstObject.en.ObjectId.OldId
                    && x.OldId != SecondObject.en.ObjectId.OldId;
            }
        }

        private sealed class IdHolder
        {
            public ObjectId TargetId;

            /// <summary>
            /// Same OldId comparison as PairMatcher, against a single id.
            /// </summary>
            internal bool MatchesTarget(ObjectId x)
            {
                return x.OldId == TargetId.OldId;
            }
        }

        private sealed partial class CutContext
        {
            /// <summary>
            /// Maps OldId to the object already dispatched, so that a body is stored only once.
            /// </summary>
            public Dictionary<int, ObjDat> addIds;
            public SkyEngin.LayerConvert LayerConverter;
            public CuttingConfig.CuttingConfigForm zdtForm;
            public Dictionary<int, ObjDat> dicAllObjs;
            public List<ObjDat> curPolObjs;
            public List<ObjDat> curTxtObjs;
            public List<ObjDat> curCirObjs;
            public SkyEngin.CurDat CurrentData;
            public LanriNex.CADBase.Tool.ZJDraw.CuttingConf.AnchorLayerOp AnchorLayer;
            public bool is隐藏主裁剪图层;
            public bool 合页输出;
            public bool 合页跳行;

            internal void DispatchObject(ObjDat obj)
            {
                // Objects already in addIds are skipped, so repeated calls add nothing.
                if (addIds.ContainsKey(obj.en.ObjectId.OldId))
                    return;

                string layer = obj.en.Layer;
                string convertedLayer = LayerConverter.图层转义(layer);

                ReadVersion(obj, false);
                // Objects with at least two entries in ver.ps take the polyline path.
                if (obj.ver.ps.Count >= 2)
                {
                    if (!IsCurrent(zdtForm.CuttingData.裁剪图层, layer, convertedLayer))
                        return;

                    ObjDat parent;
                    // Without a parent in dicAllObjs, the object is read fully and added on its
                    // own. This path does not record it in addIds.
                    if (!dicAllObjs.TryGetValue(GetObjectId(obj.en).OldId, out parent))
                    {
                        ReadVersion(obj, false);
                        ReadZoneDetail(obj, false);
                        obj.ReadDatLab(false);
                        curPolObjs.Add(obj);
                        return;
                    }

                    // Each body of the parent replaces any earlier copy. Its addIds entry is
                    // removed first so that Add cannot throw on a duplicate key. Matching items in
                    // curPolObjs are dropped before the body is added again.
                    foreach (ObjDat body in parent.GetBodyDat())
                    {
                        ObjectFilter filter = new ObjectFilter();
                        filter.temObj = body;
                        if (addIds.ContainsKey(filter.temObj.en.ObjectId.OldId))
                            addIds.Remove(GetObjectId(filter.temObj.en).OldId);

                        // ToList copies the matches, so curPolObjs can be changed inside the loop.
                        foreach (ObjDat same in curPolObjs.Where(filter.IsSameObject).ToList())
                            curPolObjs.Remove(same);

                        addIds.Add(GetObjectId(filter.temObj.en).OldId, filter.temObj);
                        curPolObjs.Add(filter.temObj);
                    }
                    return;
                }

                // Text and MText go to curTxtObjs, but only when their layer passes the text
                // setting.
                if (obj.type.typeCAD == CadObjType.Text || obj.type.typeCAD == CadObjType.MText)
                {
                    if (!IsCurrent(zdtForm.CuttingData.缩放_文本, layer, convertedLayer))
                        return;
                    obj.ReadVer_(false);
                    curTxtObjs.Add(obj);
                    return;
                }

                // Any other object with fewer than two points goes to curCirObjs if its layer
                // passes this setting.
                if (!IsCurrent(zdtForm.CuttingData.缩放_圆圈, layer, convertedLayer))
                    return;
                ReadVersion(obj, false);
                curCirObjs.Add(obj);
            }

            internal void DrawCutting()
            {
                // Passes the anchor layer and the three flags to DrawTK, with the last argument
                // fixed to false.
                CurrentData.DrawTK(AnchorLayer, is隐藏主裁剪图层, 合页输出, 合页跳行, false);
            }
        }
    }
}
