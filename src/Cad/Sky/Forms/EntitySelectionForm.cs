/*
 * Runs a combined check of the boundary-line and house layers and shows the errors in a result
 * window that can also repair them. CheckBoundariesAndHouses collects entities from the user's
 * selection or from the whole layers, and EntitySorter files them by type and closure into shared
 * lists. It then runs the CadCheckRules checks on those lists and gathers the non-null result
 * nodes into nodes and ViewCon.errorList. The window's buttons either rerun the check, or apply
 * the node fixes inside a read-write transaction once the user accepts a node selection, write the
 * edited vertices back and rerun to refresh. Selected entities are painted green, and their
 * earlier colours are kept in bindings for the colour event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGIS.Engine;
using SkyGIS.Engine.CadDatOp;
using GisMath;
using RalvoDor;
using CadDataOps;
using CadAnnotations;
using Autodesk.AutoCAD.Windows;

using DatErrorSelection;
using LanriNex.Engine.CadDatOp;
using TopologyRules;
using StringTable;

namespace Cad.Sky.Forms
{
    internal partial class EntitySelectionForm
    {
        /// <summary>
        /// Colour index of each selected entity, recorded only while this is null, so reruns never
        /// overwrite the first, pre-green colours.
        /// </summary>
        List<EntityBinding> bindings;
        /// <summary>
        /// Last user selection, kept so that reruns with first false check the same objects; null
        /// or empty means whole layers.
        /// </summary>
        List<ObjectId> objectIds;
        /// <summary>
        /// Summary node holding all polylines; it is the last entry in nodes and is run once more
        /// on its own after the fix passes.
        /// </summary>
        NodeItem rootNode;
        ViewCon viewCon;
        Button runButton;
        Button auxButton;
        /// <summary>
        /// Non-null result nodes of the latest run in display order, shared by the selection dialog
        /// and the fix passes.
        /// </summary>
        List<NodeItem> nodes;

        // 权属线与房屋检查：first 为真时先出图层设置框、再让用户选对象（不选则查图层上的全部对象）
        void CheckBoundariesAndHouses(bool first)
        {
            if (first)
            {
                LayerSelection.LayerSelectForm dlg = new LayerSelection.LayerSelectForm("", "", StringTable.StringTable.GetStringByToken(13074));
                ShowFormDialog(dlg);
                // Cancelling the layer dialog ends the check before anything is hidden or
                // selected.
                if (!dlg.isOK) return;
                SkyGIS.o.docGetFocus();
                // Every layer is hidden first, then only the boundary and house layers are shown
                // again, so only those stay visible for the pick below.
                cad.图层.隐藏(cad.图层.名称集.ToArray());
                ShowLayers(cad.图层, AppHost.AppContext.layer_qs.Concat(AppHost.AppContext.layer_fw).ToArray());
                objectIds = SkyGIS.o.e.sel.SelectObjs(StringTable.StringTable.GetStringByToken(14588));
            }
            List<string> qsLayers = AppHost.AppContext.layer_qs.ToList();
            List<string> fwLayers = AppHost.AppContext.layer_fw.ToList();

            List<ObjDat> qsObjs = new List<ObjDat>(), fwObjs = new List<ObjDat>();
            // With a selection, each entity is opened for write and kept only if it lies on a
            // configured layer; it lands in both lists when its layer appears in both settings.
            if (objectIds != null && objectIds.Count != 0)
            {
                bool record = bindings == null;
                if (record) bindings = new List<EntityBinding>();
                foreach (ObjectId id in objectIds)
                {
                    Entity en = (Entity)GetEntity(id, OpenMode.ForWrite);
                    if (en == null) continue;
                    LayerFilter filter = new LayerFilter { TargetEntity = en };
                    // Layer matching is exact, case-sensitive string equality.
                    bool isQs = qsLayers.Any(filter.IsOnLayer), isFw = fwLayers.Any(filter.IsOnLayerName);
                    if (!isQs && !isFw) continue;
                    ObjDat obj = new ObjDat(en, false, true);
                    if (record)
                    {
                        // The entity's earlier colour is stored before it is painted green.
                        bindings.Add(new EntityBinding(GetObjectId(en), GetColorIndex(en)));
                        SetColorIndex(en, LanriNex.CADColorIndex.绿);
                    }
                    if (isQs) qsObjs.Add(obj);
                    if (isFw) fwObjs.Add(obj);
                }
            }
            else
            {
                // Without a selection, every object on the configured layers is loaded, with no
                // colour bookkeeping.
                qsObjs = SkyGIS.o.GetAllObjs_((string[])ToArray3(qsLayers));
                fwObjs = SkyGIS.o.GetAllObjs_((string[])ToArray3(fwLayers));
            }

            EntitySorter sorter = new EntitySorter
            {
                Owner = this,
                qsx闭合 = new List<ObjDat>(), qsx未闭合 = new List<ObjDat>(), allqsxPolyline = new List<ObjDat>(), zsw装饰物 = new List<ObjDat>(),
                fw闭合 = new List<ObjDat>(), fw未闭合 = new List<ObjDat>(), fw全部非闭合包含直线 = new List<ObjDat>(), fw全部 = new List<ObjDat>(),
                fw全部包含直线 = new List<ObjDat>(), allfwPolyline = new List<ObjDat>(), fw文本 = new List<ObjDat>()
            };
            // Each loop hands every object to the sorter, which files it into its lists; types the
            // sorter does not handle are dropped.
            ObjListExtensions.ForEachWithProgress(qsObjs, StringTable.StringTable.GetStringByToken(23720), sorter.SortPolygon, 100, true);
            ObjListExtensions.ForEachWithProgress(fwObjs, StringTable.StringTable.GetStringByToken(14612), sorter.SortFrame, 100, true);

            // 房屋内的文字挂到房屋下，修复后的注记随房屋走
            ObjListExtensions.MarkOverlappingBoxes(sorter.fw闭合, sorter.fw文本, StringTable.StringTable.GetStringByToken(23770), 100, 0.01, true);
            // Must follow the MarkOverlappingBoxes call above, whose token key AddContainedObjects
            // reads; the delegate is created on first use and cached.
            ObjListExtensions.ForEachWithProgress(sorter.fw闭合, StringTable.StringTable.GetStringByToken(23770), GisGeometryHelper.PrimaryGisHelper ?? (GisGeometryHelper.PrimaryGisHelper = new ObjListExtensions.ObjAction(GisGeometryHelper.Instance.AddContainedObjects)), 100, true);

            NodeItem decorationNode = CadCheckRules.GroupErrorsByCode(sorter.zsw装饰物, StringTable.StringTable.GetStringByToken(14632), null);
            NodeItem openQsNode = CadCheckRules.GroupErrorsByCode(sorter.qsx未闭合, "未闭合的权属线", null);
            NodeItem openFwNode = CadCheckRules.GroupErrorsByCode(sorter.fw未闭合, "未闭合的房屋线", null);

            // The crossing and undershoot checks pair each line set with the open house lines,
            // including plain lines; the undershoot captions embed the configured extension
            // distance.
            NodeItem fwCrossNode = CadCheckRules.CheckCrossingLines(sorter.fw闭合, sorter.fw全部非闭合包含直线, true, StringTable.StringTable.GetStringByToken(46100));
            NodeItem qsCrossNode = CadCheckRules.CheckCrossingLines(sorter.allqsxPolyline, sorter.fw全部非闭合包含直线, false, StringTable.StringTable.GetStringByToken(46130));
            NodeItem fwShortNode = CadCheckRules.CheckUndershoots(sorter.fw闭合, sorter.fw全部非闭合包含直线, string.Format(StringTable.StringTable.GetStringByToken(46162), AppHost.AppContext.fw不到位延长距离));
            NodeItem qsShortNode = CadCheckRules.CheckUndershoots(sorter.allqsxPolyline, sorter.fw全部非闭合包含直线, string.Format(StringTable.StringTable.GetStringByToken(46202), AppHost.AppContext.fw不到位延长距离));

            List<ObjDat> allPolylines = new List<ObjDat>();
            allPolylines.AddRange(sorter.allqsxPolyline);
            allPolylines.AddRange(sorter.allfwPolyline);
            // Boundary and house polylines are checked together, against each other and
            // themselves, using the shortest-distance and tolerance settings.
            ObjListExtensions.MarkOverlappingBoxes(allPolylines, allPolylines, StringTable.StringTable.GetStringByToken(14816), 100, 0.01, true);
            NodeItem spacingNode = CadCheckRules.CheckPointSpacing(allPolylines, AppHost.AppContext.tp拓扑.zdjl最短距离, AppHost.AppContext.tp拓扑.tprc拓扑容差);
            NodeItem closeNode1, closeNode2;
            CadCheckRules.CheckTooCloseFeatures(allPolylines, AppHost.AppContext.tp拓扑.zdjl最短距离, AppHost.AppContext.tp拓扑.tprc拓扑容差, out closeNode1, out closeNode2, new string[] { StringTable.StringTable.GetStringByToken(14816) });

            List<ObjDat> polygons;
            // polygons is filled by the self-intersection check and feeds the overlap, small-area
            // and containment checks below.
            NodeItem selfCrossNode = CadCheckRules.CheckSelfIntersections(sorter.fw闭合, out polygons, true);
            NodeItem polyNode1 = null, polyNode2 = null, polyNode3 = null, polyNode4 = null, polyNode5 = null, polyNode6 = null, polyNode7 = null;
            // When overlap checking is turned off, the seven polygon nodes stay null and are
            // dropped by the null filter when nodes is built.
            if (!AppHost.AppContext.fw1_禁用重叠检查)
            {
                List<ObjDat> outO3;
                List<ObjDat> pols = PolsOp.ToPols_(polygons, out outO3, false);
                ObjListExtensions.MarkOverlappingBoxes(pols, pols, StringTable.StringTable.GetStringByToken(14826), 100, 0.01, true);
                CadCheckRules.CheckPolygonErrors(pols, true, outO3, AppHost.AppContext.tp拓扑.tprc拓扑容差, out polyNode1, out polyNode2, out polyNode3, out polyNode4, out polyNode5, out polyNode6, out polyNode7, new string[] { StringTable.StringTable.GetStringByToken(14826) });
            }
            NodeItem smallAreaNode = CadCheckRules.CollectSmallAreaErrors(polygons, AppHost.AppContext.tp拓扑.zxmj最小面积);

            // 房屋的内部点不在任何闭合权属线内
            NodeItem outsideNode = new NodeItem("不在权属线内的房屋", true, false, false);
            // A house is listed when its 质心最佳点 lies in no closed boundary line, so with no closed
            // boundary lines at all, every polygon is listed.
            foreach (ObjDat fw in polygons)
            {
                BoundaryPoint p = fw.ver.z质心最佳点;
                if (!sorter.qsx闭合.Any(q => PointInGeometry(p, q.ver.ps.ToArray())))
                {
                    // Labelled with the building description looked up by the house's full CASS
                    // code.
                    new NodeItem(fw, outsideNode, AppHost.AppContext.jz建筑.Get建筑物描述(fw.zd.CASS码_完整), true);
                }
            }

            rootNode = new NodeItem(string.Format(StringTable.StringTable.GetStringByToken(14952), AppHost.AppContext.tp拓扑.tprc拓扑容差), false, true, true);
            // The root carries every polyline and uses CleanTopology as its second callback,
            // cached on first use.
            rootNode.tagObjs = allPolylines;
            rootNode.XFcode2 = GisGeometryHelper.ProcessCallback ?? (GisGeometryHelper.ProcessCallback = new NodeItem.delegateXF2(GisGeometryHelper.Instance.CleanTopology));

            // errorList is static on ViewCon, so it is cleared first to keep reruns from stacking
            // old nodes.
            ClearNodes(ViewCon.errorList);
            nodes = new List<NodeItem>() { decorationNode, openQsNode, openFwNode, fwCrossNode, qsCrossNode, fwShortNode, qsShortNode, spacingNode, closeNode1, closeNode2
                , selfCrossNode, polyNode1, polyNode2, polyNode3, polyNode4, polyNode5, polyNode6, polyNode7, smallAreaNode, outsideNode, rootNode }.Where(n => n != null).ToList();
            ViewCon.errorList.AddRange(nodes);
            ViewCon.isShowMsg = !AppHost.AppContext.fw1_不弹出汇总提示框;
            // The count is the raw number of collected objects, so an object on both layer lists
            // counts twice and unsorted types count too.
            ViewCon.MsgText = (string)FormatString(StringTable.StringTable.GetStringByToken(14974), GetCount(qsObjs) + GetCount(fwObjs));
            cad.图层.隐藏(cad.图层.名称集.ToArray());
            ShowLayers(cad.图层, qsLayers.Concat(fwLayers).ToArray());

            auxButton = new Button();
            SetWidth(auxButton, 64);
            auxButton.Text = StringTable.StringTable.GetStringByToken(3332);
            // Close reruns the check rather than only closing: CloseView closes the window and
            // then calls this method with first false.
            auxButton.Click += new EventHandler(OnCloseClick);

            runButton = new Button();
            SetWidth(runButton, 64);
            runButton.Text = StringTable.StringTable.GetStringByToken(15004);
            runButton.Click += new EventHandler(OnRunClick);
            ResetButton(runButton);

            // The tip lists the checked layers and six topology settings in the order the format
            // string expects.
            string tip = (string)FormatArgs(StringTable.StringTable.GetStringByToken(15016), new object[] { CoreSYS.ListHelper.ListToText(qsLayers.Concat(fwLayers).ToList(), StringTable.StringTable.GetStringByToken(3448), "", new int[0]),
                AppHost.AppContext.tp拓扑.zxmj最小面积, AppHost.AppContext.tp拓扑.zdjl最短距离, AppHost.AppContext.tp拓扑.tprc拓扑容差,
                AppHost.AppContext.tp拓扑.zddj最大钝角, AppHost.AppContext.tp拓扑.zxrj最小锐角, AppHost.AppContext.tp拓扑.jjrc夹角容差 });
            viewCon = ViewCon.Show((string)GetText(new LayerSelection.LayerSelectForm("", "", "")) + StringTable.StringTable.GetStringByToken(15144), tip, new Control[] { auxButton, runButton });
            // The colour event is wired only when a selection was made, since bindings stays null
            // otherwise.
            if (bindings != null) viewCon.ColorEvent += new ViewCon.voidPar0(sorter.RunEntityCommand);

            string names;
            // Any counted error turns the run button forest green with white text.
            if (NodeSelectionForm.CountErrors(nodes, out names) > 0)
            {
                SetBackColor(runButton, GetForestGreen());
                SetForeColor(runButton, Color.White);
            }
        }
        void OnCloseClick(object a, EventArgs b)
        {
            RunCommand(new LanriNex.CmdFun(CloseCommand));
        }

        void OnRunClick(object a, EventArgs b)
        {
            // Fixes run only when the user accepts the node dialog, and the button is disabled
            // before the command is queued.
            NodeSelectionForm gp = new NodeSelectionForm(nodes);
            gp.ShowDialog();
            if (gp.Accepted)
            {
                runButton.Enabled = false;
                runButton.Text = StringTable.StringTable.GetStringByToken(15158);
                RunCommand(new LanriNex.CmdFun(sel线路));
            }
        }
        void CloseCommand(object a)
        {
            TransactionHost.读写(new TransactionHost.ReadWriteFunction(CloseView));
        }
        /// <summary>
        /// Runs inside the read-write transaction opened by CloseCommand.
        /// </summary>
        void CloseView(事务存取 a)
        {
            CloseWindow(viewCon.Winx);
            CheckBoundariesAndHouses(false);
        }
        void sel线路(object a)
        {
            TransactionHost.读写(new TransactionHost.ReadWriteFunction(逆时针化));
        }
        void 逆时针化(事务存取 a)
        {
            // Each node's fixes are applied in three full passes over nodes; rootNode is also in
            // nodes, so with the extra call below it runs four times in all.
            for (int i = 0; i < 3; i++)
            {
                foreach (NodeItem qq in nodes)
                {
                    if (qq != null)
                    {
                        qq.RunXF();
                    }
                }
            }
            RunNode(rootNode);
            // Writes the edited vertices back node by node. MergeObject nulls each object's ver,
            // so an object listed under several nodes, such as rootNode and a check node, is
            // written once.
            foreach (NodeItem qq in nodes)
            {
                ObjListExtensions.ForEachWithProgress(qq.tagObjs, StringTable.StringTable.GetStringByToken(15170), GisGeometryHelper.SecondaryGisHelper ?? (GisGeometryHelper.SecondaryGisHelper = new ObjListExtensions.ObjAction(GisGeometryHelper.Instance.MergeObject)), 100, true);
            }
            SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(15188));
            // Unhooked before closing, because the rerun below creates a new run button with its
            // own handler.
            runButton.Click -= OnRunClick;
            CloseWindow(viewCon.Winx);
            // A rerun with first false rebuilds the tree from the same selection, so the window
            // shows what remains.
            CheckBoundariesAndHouses(false);
        }

        /// <summary>
        /// Thin wrappers that cast their object arguments to the type they need; a wrong type
        /// throws InvalidCastException.
        /// </summary>
        internal static object GetMemory()
        {
            return AppHost.AppContext;
        }

        internal static DialogResult ShowFormDialog(object a)
        {
            return ((Form)a).ShowDialog();
        }

        /// <summary>
        /// Needs a List&lt;string&gt;; GetAllObjs_ receives the resulting string array.
        /// </summary>
        internal static object ToArray3(object a)
        {
            return ((List<string>)a).ToArray();
        }

        internal static object GetEntity(ObjectId a, OpenMode b)
        {
            return SkyGIS.o.GetEn_(a, b);
        }

        internal static ObjectId GetObjectId(object a)
        {
            return ((DBObject)a).ObjectId;
        }

        internal static int GetColorIndex(object a)
        {
            return ((Entity)a).ColorIndex;
        }

        internal static object GetEntityData(object a)
        {
            return ((ObjDat)a).en;
        }

        internal static void SetColorIndex(object a, int b)
        {
            ((Entity)a).ColorIndex = b;
        }

        internal static void ReadVersion(object a, bool b)
        {
            ((ObjDat)a).ReadVer_(b);
        }

        internal static object GetProject()
        {
            return AppHost.AppContext;
        }

        /// <summary>
        /// Used for the summary count and needs a List&lt;ObjDat&gt;.
        /// </summary>
        internal static int GetCount(object a)
        {
            return ((List<ObjDat>)a).Count;
        }

        internal static void OutText(object a)
        {
            SkyGIS.o.OutText((string)a);
        }

        internal static void SendCommand(object a, object b)
        {
            cad.sc((string)a, (object[])b);
        }

        internal static object GetVersionData(object a)
        {
            return ((ObjVer)a).g;
        }

        internal static double GetArea(object a)
        {
            return ((GeoAPI.Geometries.IGeometry)a).Area;
        }

        /// <summary>
        /// The second argument must already be a BoundaryPoint array, hence the ToArray on the
        /// point list at the call site.
        /// </summary>
        internal static bool PointInGeometry(object a, object b)
        {
            return GisSelect.PointInGeometry((BoundaryPoint)a, (BoundaryPoint[])b);
        }

        internal static void ClearNodes(object a)
        {
            ((List<NodeItem>)a).Clear();
        }

        /// <summary>
        /// Formats with a single argument, whereas FormatArgs expands an object array into the
        /// format.
        /// </summary>
        internal static object FormatString(object a, object b)
        {
            return string.Format((string)a, b);
        }

        internal static void ShowLayers(object a, object b)
        {
            ((图层管理器)a).显示((string[])b);
        }

        internal static void SetWidth(object a, int b)
        {
            ((Control)a).Width = b;
        }

        internal static void ResetButton(object a)
        {
            TopologyCheck.TopologyCheckForm.AttachButtonTip((Button)a);
        }

        internal static object FormatArgs(object a, object b)
        {
            return string.Format((string)a, (object[])b);
        }

        internal static object GetText(object a)
        {
            return ((Control)a).Text;
        }

        internal static Color GetForestGreen()
        {
            return Color.ForestGreen;
        }

        internal static void SetBackColor(object a, Color b)
        {
            ((Control)a).BackColor = b;
        }

        internal static void SetForeColor(object a, Color b)
        {
            ((Control)a).ForeColor = b;
        }

        internal static void RunCommand(object a)
        {
            SkyGIS.o.RunCmdT_One((LanriNex.CmdFun)a);
        }

        internal static void SetEnabled(object a, bool b)
        {
            ((Control)a).Enabled = b;
        }

        internal static void CloseWindow(object a)
        {
            ((Autodesk.AutoCAD.Windows.Window)a).Close();
        }

        internal static void RunNode(object a)
        {
            ((NodeItem)a).RunXF();
        }

        /// <summary>
        /// Filing target for the two progress loops. Every list field must be set before use, as
        /// the object initializer does, or Add throws NullReferenceException.
        /// </summary>
        private sealed class EntitySorter
        {
            public List<ObjDat> qsx闭合;
            public List<ObjDat> qsx未闭合;
            public List<ObjDat> allqsxPolyline;
            public List<ObjDat> zsw装饰物;
            public List<ObjDat> fw闭合;
            public List<ObjDat> fw未闭合;
            public List<ObjDat> fw全部非闭合包含直线;
            public List<ObjDat> fw全部;
            public List<ObjDat> fw全部包含直线;
            public List<ObjDat> allfwPolyline;
            public List<ObjDat> fw文本;
            public EntitySelectionForm Owner;
            public LanriNex.CmdFun CommandCache;
            /// <summary>
            /// Only polylines count as boundary lines: each goes to the closed or the open list and
            /// also to allqsxPolyline.
            /// </summary>
            internal void SortPolygon(ObjDat obj) {
                if (obj.type.typeCAD == CadObjType.多段线)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    if (obj.ver.isClosed)
                    {
                        qsx闭合.Add(obj);
                    }
                    else
                    {
                        qsx未闭合.Add(obj);
                    }
                    allqsxPolyline.Add(obj);
                    return;
                }
            }
            /// <summary>
            /// Example: an open house polyline lands in five lists (fw未闭合, fw全部非闭合包含直线, fw全部,
            /// fw全部包含直线, allfwPolyline). A closed one lands in four, plus zsw装饰物 when its CASS code
            /// names a building that is neither 房屋 nor 房屋附属.
            /// </summary>
            internal void SortFrame(ObjDat obj) {
                if (obj.type.typeCAD == CadObjType.多段线)
                {
                    obj.ReadVer_(false);
                    ReadZoneData(obj, false);
                    if (obj.ver.isClosed)
                    {
                        // An empty code or a failed building lookup keeps a closed polyline out of
                        // the decoration list; it stays in fw闭合 either way.
                        if ((obj.zd.CASS码_完整) != "")
                        {
                            RalvoDor.jzw建筑物 a = ((记忆)GetMemoryObject()).jz建筑.Get取建筑物(obj.zd.CASS码_完整);
                            // IsEqual casts both sides to string before comparing.
                            if (a != null && !IsEqual(a.lx类型, jzwType.房屋) && !IsEqual(a.lx类型, jzwType.房屋附属))
                            {
                                zsw装饰物.Add(obj);
                            }
                        }
                        fw闭合.Add(obj);
                    }
                    else
                    {
                        fw未闭合.Add(obj);
                        fw全部非闭合包含直线.Add(obj);
                    }
                    fw全部.Add(obj);
                    fw全部包含直线.Add(obj);
                    allfwPolyline.Add(obj);
                    return;
                }
                else if (obj.type.typeCAD == CadObjType.线)
                {
                    // Plain lines join only the lists that include lines, so they are absent from
                    // allfwPolyline and from the spacing checks.
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    fw全部包含直线.Add(obj);
                    fw全部非闭合包含直线.Add(obj);
                    return;
                }
                if (obj.type.typeCAD == CadObjType.文本)
                {
                    // Text is kept only for attaching to houses; all other types fall through
                    // unsorted.
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    fw文本.Add(obj);
                }
            }
            /// <summary>
            /// Queues ColorEntities as a one-shot command; the delegate is cached after first use.
            /// </summary>
            internal void RunEntityCommand() { SkyGIS.o.RunCmdT_One(CommandCache ?? (CommandCache = new LanriNex.CmdFun(ColorEntities))); }
            /// <summary>
            /// Sets each recorded entity's ColorIndex to the Ordinal stored in its binding,
            /// skipping entities that can no longer be opened.
            /// </summary>
            internal void ColorEntities(object z){
                Entity a0;
                foreach (var v in Owner.bindings)
                {
                    a0 = (Entity)GetEntityById(v.TargetId, OpenMode.ForWrite);
                    if (a0 != null)
                    {
                        SetColor(a0, v.Ordinal);
                    }
                }
            }

            internal static void ReadZoneData(object a, bool b)
            {
                ((ObjDat)a).ReadZD_(b);
            }

            internal static object GetCassCode(object a)
            {
                return ((ObjZD)a).CASS码_完整;
            }

            internal static bool IsDifferent(object a, object b)
            {
                return (string)a != (string)b;
            }

            internal static object GetMemoryObject()
            {
                return AppHost.AppContext;
            }

            internal static object GetBuilding(object a, object b)
            {
                return ((jz建筑)a).Get取建筑物((string)b);
            }

            internal static bool IsEqual(object a, object b)
            {
                return (string)a == (string)b;
            }

            internal static void ReadVersionOf(object a, bool b)
            {
                ((ObjDat)a).ReadVer_(b);
            }

            internal static object GetEntityById(ObjectId a, OpenMode b)
            {
                return SkyGIS.o.GetEn_(a, b);
            }

            internal static void SetColor(object a, int b)
            {
                ((Entity)a).ColorIndex = b;
            }
        }

        /// <summary>
        /// Matches one entity's layer against a name, serving as the predicate for Any over the
        /// layer lists.
        /// </summary>
        private sealed class LayerFilter
        {
            public Entity TargetEntity;
            internal bool IsOnLayer(string t)
            {
                return t == TargetEntity.Layer;
            }

            internal bool IsOnLayerName(string t)
            {
                return TargetEntity.Layer == t;
            }

            internal static object GetLayerName(object a)
            {
                return ((Entity)a).Layer;
            }
        }
    }
}
