/*
 * Labels building objects with edge-side neighbours, numbers boundary points, indexes objects by
 * id and name, and drives the parcel processing pipeline. ProcessParcels is the entry point. It
 * points the owner field, rebuilds groups and headers, and calls AddParcelLabels. Then it asks the
 * user to confirm the parcel entities, rebuilds Parcels in selection order, numbers them, and runs
 * a fixed sequence of per-parcel ThreadTask passes. AddParcelLabels relies on ResolveEdgeLabel,
 * which weighs collinear against non-collinear edge length for each side.
 * AssignBoundaryPointNumbers uses FindCoincidentPoint so that coincident points on neighbouring
 * objects share one number.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using CoreSYS;
using SuperExcel;
using RalvoDor;
using System.Windows.Forms;
using CoreSYS2;
using SkyGIS;
using SkyGIS.Engine;
using SkyGe.GisBase;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;
using LandParcels;
using BuildingFloors;
using BuildingModel;
using PolygonGrouping;

namespace ParcelLabeling
{
    internal partial class BoundaryBuilder
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool HasMatchingLayer(string layerName)
        {
            // The result is true when at least one entry in layer_fw passes MatchesLayer for a
            // filter built from layerName; Count() walks the whole sequence rather than stopping
            // at the first match.
            LayerFilter2 filter = new LayerFilter2();
            filter.layName = layerName;
            return RalvoDor.AppHost.AppContext.layer_fw.Where(filter.MatchesLayer).Count() != 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<string> AddParcelLabels()
        {
            SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(29222));
            List<ObjDat> landObjs = new List<ObjDat>();

            // Only the ObjData of each building is collected; the parcel objects themselves are
            // not labeled in this pass.
            foreach (ParcelBuilding rc in Parcels)
            {

                foreach (BuildingModel2 di in rc.Buildings)
                {
                    landObjs.Add(di.ObjData);
                }
            }

            // The same list is passed as both arguments, so every building is tested against all
            // the others. The tag string given here is the one read back per object further down
            // to get its neighbour list, so the two tokens must stay in step.
            CadDataOps.ObjListExtensions.MarkOverlappingBoxes(landObjs, landObjs, StringTable.StringTable.GetStringByToken(29254), 100, 0.01, true);

            foreach (ObjDat item in landObjs)
            {
                // Every body gets ApplyBodyLabel before any dispatching starts, so the dispatch
                // loop sees bodies that are already labeled.
                item.ForBody(new ObjDat.bodyFunction(DelegateCache.Instance.ApplyBodyLabel));
            }
            // done starts at 1 and is checked before it is incremented, so progress is reported at
            // the 100th, 200th and later objects. A final message after the loop reports total of
            // total.
            int done = 1;
            int total = landObjs.Count;

            foreach (ObjDat item in landObjs)
            {
                BodyLineDispatcher dispatcher;

                {
                    // A new dispatcher per object keeps one object's boxs from carrying over into
                    // the next.
                    dispatcher = new BodyLineDispatcher();
                    if (done % 100 == 0)
                    {
                        SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(29266)
                            , done, total));
                    }
                    done++;
                    // The objects stored under the tag by MarkOverlappingBoxes become the
                    // candidate set the dispatcher works with for this object's body lines.
                    dispatcher.boxs = item.body.GetObjRef(StringTable.StringTable.GetStringByToken(29254)).objs;
                    item.ForBody(new ObjDat.bodyFunction(dispatcher.DispatchBodyLines));

                    // Four labels are added in a fixed order, each text coming from
                    // ResolveEdgeLabel for one 四至 side; the out value is the neighbour chosen for
                    // that side, or null.
                    ObjDat east;
                    item.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29312), ResolveEdgeLabel(item.ver.四至.东, out east), false));
                    ObjDat west;
                    item.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29328), ResolveEdgeLabel(item.ver.四至.西, out west), false));
                    ObjDat south;
                    item.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29344), ResolveEdgeLabel(item.ver.四至.南, out south), false));
                    ObjDat north;
                    item.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29360), ResolveEdgeLabel(item.ver.四至.北, out north), false));
                    // Only a side with a resolved neighbour gets a body reference. A side where
                    // non-collinear length wins still gets its label but adds no reference.
                    if (east != null)
                    {
                        item.body.Add(StringTable.StringTable.GetStringByToken(29376), east);
                    }
                    if (west != null)
                    {
                        item.body.Add(StringTable.StringTable.GetStringByToken(29386), west);
                    }
                    if (south != null)
                    {
                        item.body.Add(StringTable.StringTable.GetStringByToken(29396), south);
                    }
                    if (north != null)
                    {
                        item.body.Add(StringTable.StringTable.GetStringByToken(29406), north);
                    }
                }
            }


            SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(29266)
                , total, total));
            // The four strings are returned to the caller; ProcessParcels discards this value.
            return new List<string>() { 
                StringTable.StringTable.GetStringByToken(29416), StringTable.StringTable.GetStringByToken(29436), 
                StringTable.StringTable.GetStringByToken(29456), StringTable.StringTable.GetStringByToken(29476) };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string ResolveEdgeLabel(List<V3dLine> edgeLines, out ObjDat a)
        {
            // a starts as null so the non-collinear branch reports no neighbour.
            a = null;

            // Lines are split by the collinear test and a length is summed for each set. The
            // collinear branch wins only when its total is strictly greater; for example, 12
            // against 12 falls through to the second label.
            var xdList = edgeLines.Where(DelegateCache.Instance.IsCollinear).ToList();
            var xd = xdList.Sum(new Func<V3dLine, double>(DelegateCache.Instance.GetLineDistance));

            var dxd = edgeLines.Where(DelegateCache.Instance.IsNotCollinear).Sum(new Func<V3dLine, double>(DelegateCache.Instance.GetLineDistanceAlt));
            if (xd > dxd)
            {
                // Collinear lines are grouped by their collinear parent and the groups are sorted
                // with CompareLineTotals. The parent of the first line in the first group becomes
                // the neighbour, and the as cast gives null if that parent is not an ObjDat.
                var ts = DatServices.fz分组<V3dLine>(xdList, DelegateCache.Instance.GetCollinearParent);
                ts.SortSky(DelegateCache.Instance.CompareLineTotals);
                var list = ts[0][0].共线对象.par as ObjDat;
                a = list;
                return StringTable.StringTable.GetStringByToken(29496);
            }
            return StringTable.StringTable.GetStringByToken(29506);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void AssignBoundaryPointNumbers(List<ObjDat> landObjs)
        {
            // This pass marks neighbours under a different tag from the labeling pass; that tag is
            // read back per body item below.
            CadDataOps.ObjListExtensions.MarkOverlappingBoxes(landObjs, landObjs, StringTable.StringTable.GetStringByToken(29516), 100, 0.01, true);
            // Numbers come from a local counter seeded from the AppContext value, and one counter
            // runs across all objects.
            var iJZDnum = RalvoDor.AppHost.AppContext.sz统编界址点号;
            for (int i = 0; i < landObjs.Count; i++)
            {
                var vs = landObjs[i].GetBodyDat();
                // js is reset per landObj, not per body item, so index values run on across every
                // body of one object.
                int js = 1;
                foreach (ObjDat item in vs)
                {
                    List<ObjDat> a = item.body.GetObjRefObjDats(new string[]{
                            StringTable.StringTable.GetStringByToken(29516)
                    });
                    for (int j2 = 0; j2 < item.ver.四至.lines.Count; j2++)
                    {
                        // Only p1 of each line is numbered and tagged with its body item.
                        BoundaryPoint v = item.ver.四至.lines[j2].p1;
                        v.tag = item;
                        v.index = js;
                        js++;
                        // If a point in a neighbour lies within 0.01 and already has a nonzero
                        // number, v takes that number and joins the neighbour's tem共点队列, so all
                        // coincident points share one list. Otherwise v gets the next number and a
                        // new list holding only itself. Example: with the counter at 5, the first
                        // point gets 5, a later coincident point also gets 5, and the next unique
                        // point gets 6.
                        BoundaryPoint vs1 = FindCoincidentPoint(v, a);
                        if (vs1 != null && vs1.JZDnum != 0)
                        {
                            v.JZDnum = vs1.JZDnum;
                            vs1.tem共点队列.Add(v);
                            v.tem共点队列 = vs1.tem共点队列;
                        }
                        else
                        {
                            v.JZDnum = iJZDnum;
                            v.tem共点队列 = new List<BoundaryPoint>();
                            v.tem共点队列.Add(v);
                            iJZDnum++;
                        }
                        // On the last line, p2 is set to the first line's p1, which closes the
                        // ring on the same point object that was numbered.
                        if (j2 == item.ver.四至.lines.Count - 1)
                        {
                            item.ver.四至.lines[j2].p2 = item.ver.四至.lines[0].p1;
                        }
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        BoundaryPoint FindCoincidentPoint(BoundaryPoint a, List<ObjDat> candidates)
        {
            // The first p1 within 0.01 of a is returned, checked in candidate order and then line
            // order. p2 values are never compared, and null is returned when nothing matches.
            foreach (var item in candidates)
            {
                for (int j2 = 0; j2 < item.ver.四至.lines.Count; j2++)
                {
                    BoundaryPoint item1 = item.ver.四至.lines[j2].p1;
                    if (item1.is重叠(a, 0.01))
                    {
                        return item1;
                    }
                }
            }
            return null;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void RegisterByOldId(Dictionary<int, ObjDat> map, ObjDat obj)
        {
            // The first object seen for an OldId is kept and later ones with the same id are
            // ignored, so ObjectsByHandle can take parcels, buildings and entries that overlap.
            if (!map.ContainsKey(obj.en.Id.OldId))
            {
                map.Add(obj.en.Id.OldId, obj);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void IndexObjects()
        {
            string f;
            foreach (ParcelBuilding item in Parcels)
            {
                // Besides ObjectsByHandle, each level also goes into its own map through a plain
                // Add keyed by en.ObjectId.OldId, while RegisterByOldId reads en.Id.OldId.
                RegisterByOldId(ObjectsByHandle, item.ParcelObject);
                ObjectsByCode.Add(item.ParcelObject.en.ObjectId.OldId, item.ParcelObject);
                foreach (BuildingModel2 itemdi in item.Buildings)
                {
                    RegisterByOldId(ObjectsByHandle, itemdi.ObjData);
                    ObjectsByHandle2.Add(itemdi.ObjData.en.ObjectId.OldId, itemdi.ObjData);
                    foreach (var itemdu in itemdi.Entries)
                    {
                        foreach (var itemda in itemdu.GetAllObjects())
                        {
                            RegisterByOldId(ObjectsByHandle, itemda);
                            ObjectsByIndex.Add(itemda.en.ObjectId.OldId, itemda);
                            // The name key is the result of running a script on the object's
                            // label; only the first object producing a given name is stored.
                            f = itemda.Lab.RunScript(StringTable.StringTable.GetStringByToken(21374), "", b表达式是否MAC: true, ext_tag: StringTable.StringTable.GetStringByToken(1858));
                            if (ObjectsByName.ContainsKey(f))
                            {
                                continue;
                            }
                            ObjectsByName.Add(f, itemda);
                        }// end 构筑物循环
                    }// end 独用地集合循环
                }// end 地类集合循环
            }// end 映射集合
        }//end 映射方法体

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BoundaryBuilder ProcessParcels(bool outputObjectText = false, bool useFileCache = true)
        {
            // The file cache is set to the current file before any headers are read.
            SkyGIS.o.e.sv.FileCache = SkyGIS.o.e.sv.File;
            string ownerField = RalvoDor.AppHost.AppContext.sz权利人;
            // Each parcel field whose name matches the token is pointed at the configured owner
            // field, before headers and labels are built.
            foreach (RalvoDor.字段项 item in RalvoDor.AppHost.zd字段.宗地.dats)
            {
                if (item.字段名 == StringTable.StringTable.GetStringByToken(26884))
                {
                    item.引用字段 = ownerField;
                }
            }
            // Groups are rebuilt first, then headers are read, then labels are added; labeling
            // uses the Parcels and Buildings these steps leave behind.
            RebuildGroups();
            GetReportHeaders(outputObjectText, useFileCache);
            AddParcelLabels();

            List<Entity> entities = new List<Autodesk.AutoCAD.DatabaseServices.Entity>();
            PolygonGroupService.ObjectsById = new Dictionary<string, ObjDat>();
            // Each parcel object keeps its ParcelBuilding in tag4 and is keyed by its OldId text,
            // and its slot is replaced with an empty ParcelBuilding. The real instances are
            // recovered from tag4 after selection.
            for (int i = 0; i < Parcels.Count; i++)
            {
                ObjDat parcelObj = Parcels[i].ParcelObject;
                parcelObj.tag4 = Parcels[i];
                PolygonGroupService.ObjectsById.Add(parcelObj.en.ObjectId.OldId.ToString(), parcelObj);
                entities.Add(parcelObj.en);
                Parcels[i] = new ParcelBuilding();
            }

            // If confirmation fails, a command is sent and null is returned without any of the
            // later passes running.
            if (!PolygonGroupService.RequestConfirmation(entities, StringTable.StringTable.GetStringByToken(3550)))
            {
                SendCommand(OutputText(StringTable.StringTable.GetStringByToken(19290)), new object[0]);
                return null;
            }
            List<ObjDat> selected = PolygonGroupService.QueryObjDatsByIds(entities, StringTable.StringTable.GetStringByToken(3550));
            // A count mismatch between the queried objects and the entities aborts with a message
            // and null.
            if (selected.Count != entities.Count)
            {
                ShowMessage(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19054))); return null;
            }

            // Parcels is rebuilt in the order of the selected list, so the numbering that follows
            // uses that order.
            Parcels.Clear();
            foreach (ObjDat item in selected)
            {
                Parcels.Add(item.tag4 as ParcelBuilding);
            }

            // c counts from 1 and is passed with 5 to AddZer for each parcel's label.
            int c = 1;
            foreach (ParcelBuilding item in Parcels)
            {
                item.ParcelObject.Lab.dats.Add(new CoreSYS2.DataLabel(StringTable.StringTable.GetStringByToken(29530), CoreSYS.ListHelper.AddZer(c, 5), false));
                c++;
            }

            // Five ThreadTask passes run in sequence, each over all Parcels with sz禁用多线程 as the
            // first argument. GroupAndSortParcels and ProcessGroups run between the second and
            // third passes.
            CoreSYS.ThreadTask<ParcelBuilding>.Run(
                RalvoDor.AppHost.AppContext.sz禁用多线程,
                Parcels,
                new CoreSYS.ThreadTask<ParcelBuilding>.RunObjectFun(ProcessWorkItem),
                new CoreSYS.ThreadTask<ParcelBuilding>.TaskOKEvent(DelegateCache.Instance.ShowMessage), StringTable.StringTable.GetStringByToken(29560));

            CoreSYS.ThreadTask<ParcelBuilding>.Run(
                RalvoDor.AppHost.AppContext.sz禁用多线程,
                Parcels,
                new CoreSYS.ThreadTask<ParcelBuilding>.RunObjectFun(RefreshWorkItem),
                new CoreSYS.ThreadTask<ParcelBuilding>.TaskOKEvent(DelegateCache.Instance.ShowMessageAlt), StringTable.StringTable.GetStringByToken(29576));

            GroupAndSortParcels();

            ProcessGroups();
            CoreSYS.ThreadTask<ParcelBuilding>.Run(
                RalvoDor.AppHost.AppContext.sz禁用多线程,
                Parcels,
                new CoreSYS.ThreadTask<ParcelBuilding>.RunObjectFun(ApplyWorkItemFlags),
                new CoreSYS.ThreadTask<ParcelBuilding>.TaskOKEvent(DelegateCache.Instance.LogTextMessage), StringTable.StringTable.GetStringByToken(29592));

            CoreSYS.ThreadTask<ParcelBuilding>.Run(
                RalvoDor.AppHost.AppContext.sz禁用多线程,
                Parcels,
                new CoreSYS.ThreadTask<ParcelBuilding>.RunObjectFun(ReleaseEntity),
                new CoreSYS.ThreadTask<ParcelBuilding>.TaskOKEvent(DelegateCache.Instance.ShowTextMessage), StringTable.StringTable.GetStringByToken(29616));

            CoreSYS.ThreadTask<ParcelBuilding>.Run(
                RalvoDor.AppHost.AppContext.sz禁用多线程,
                Parcels,
                new CoreSYS.ThreadTask<ParcelBuilding>.RunObjectFun(DispatchEntity),
                new CoreSYS.ThreadTask<ParcelBuilding>.TaskOKEvent(DelegateCache.Instance.ShowTextMessageAlt), StringTable.StringTable.GetStringByToken(29640));
            // Returning this allows chaining; the abort paths above return null instead.
            return this;
        }
    }
}
