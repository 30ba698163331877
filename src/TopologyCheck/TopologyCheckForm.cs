/*
 * Runs a batch of geometry and topology checks over CAD entities on the configured check layers,
 * either a picked selection or every entity on those layers, and shows the grouped results in a
 * `ViewCon` window. `RunCheck` sorts the entities into lists, builds one `NodeItem` group per rule
 * and stores them in `nodes`, then creates fresh refresh and check buttons for the window. The
 * check button lets the user pick groups, runs their fixes three times inside a read-write
 * transaction, writes the edited vertices back and reruns the check. The refresh button only
 * reruns the check. `selectedIds`, `colorBackups`, `nodes`, `viewCon` and `checkButton` are shared
 * between these calls, so `RunCheck` must run before either button handler.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using LanriNex;
using SkyGIS;
using SkyGIS.Engine;
using LanriNex.Engine.DatError;
using LanriNex.Engine.CadDatOp;
using SkyGIS.Engine.CadDatOp;
using CoreSYS;
using RalvoDor;
using DatErrorSelection;
using CadDataOps;
using CadLayerCheck;
using CadProximity;
using CadAnnotations;
using App.LayerSettings;
using TopologyRules;

//检查-房屋

namespace TopologyCheck
{
    /// <summary>
    /// Holds state across reruns: later runs reuse the first run's selection and saved colours
    /// instead of asking again.
    /// </summary>
    class TopologyCheckForm
    {
        /// <summary>
        /// Stays null until the first run that has a selection; after that it is never reset, so
        /// later runs do not recolour the entities or overwrite the original colours.
        /// </summary>
        List<EntityBinding> colorBackups;
        /// <summary>
        /// Null means the whole check layers are scanned; it is set only when the settings dialog
        /// is confirmed.
        /// </summary>
        List<ObjectId> selectedIds;
        
        ViewCon viewCon;
        Button checkButton;
        Button refreshButton;
        /// <summary>
        /// Set by `RunCheck` and read by the check dialog and `Fix`; it may contain null entries
        /// when the overlap check is disabled.
        /// </summary>
        List<NodeItem> nodes;

        /// <summary>
        /// When `a` is true the settings dialog is shown first. Refresh and fix call this with
        /// false, which skips the dialog and keeps the earlier selection.
        /// </summary>
        public void RunCheck(bool a = true)
        {
            // Computed before the dialog so that a run with `a` false still has a layer list; it
            // is computed again after the dialog because the dialog may change `layer_fw`.
            List<string> lsC图层 = LayerCheckForm.ExpandWithVariants(AppHost.AppContext.layer_fw.ToList(), false);

            if (a)
            {
                LayerSettingsForm dlg = new LayerSettingsForm();
                dlg.ShowDialog();
                // Cancelling returns before any shared state or drawing content is touched.
                if (dlg.isOK == false) return;

                lsC图层 = LayerCheckForm.ExpandWithVariants(AppHost.AppContext.layer_fw.ToList(), false);
                // Only a confirmed dialog isolates the check layers and asks for a new selection;
                // otherwise `selectedIds` keeps its previous value, which is null on a first run.
                if (dlg.Confirmed == true)
                {
                    SkyGIS.o.docGetFocus();
                    RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray());
                    RalvoDor.cad.图层.显示(lsC图层.ToArray());
                    selectedIds = SkyGIS.o.e.sel.SelectObjs(StringTable.StringTable.GetStringByToken(14588));
                }
            }

            List<ObjDat> objs = new List<ObjDat>();
            // True only on the first run that has a selection, so the original colours are
            // captured once, before any recolouring.
            bool recordColors = colorBackups == null && selectedIds != null;
            if (selectedIds != null)
            {
                if (recordColors) colorBackups = new List<EntityBinding>();
                foreach (ObjectId objId in selectedIds)
                {
                    Entity en = SkyGIS.o.GetEn_(objId, OpenMode.ForWrite);
                    // Entities that no longer exist or lie off the check layers are skipped. The
                    // entity is opened for write because its colour may be changed.
                    if (en == null || lsC图层.Where(t => t == en.Layer).Count() == 0) continue;

                    var obj = new ObjDat(en, false, true);
                    if (recordColors)
                    {
                        colorBackups.Add(new EntityBinding(en.ObjectId, en.ColorIndex));
                        // The original colour index is saved on the line above before the entity
                        // is turned green, so `RunColorCommand` can put it back.
                        obj.en.ColorIndex = CADColorIndex.绿; //改变颜色
                    }
                    objs.Add(obj);
                }
            }
            else
            {
                objs = SkyGIS.o.GetAllObjs_(lsC图层.ToArray());
            }

            List<ObjDat> ddx闭合 = new List<ObjDat>();
            List<ObjDat> smj未闭合 = new List<ObjDat>();
            List<ObjDat> bsmj未闭合 = new List<ObjDat>();
            List<ObjDat> all未闭合 = new List<ObjDat>();
            List<ObjDat> all多段线 = new List<ObjDat>();
            // The dangling-end and open-ring checks receive every gathered object, before any
            // sorting by type.
            NodeItem danglingNode = CadCheckRules.CheckDanglingEnds(objs);
            NodeItem openRingNode = CadCheckRules.CheckOpenRings(objs);
            List<ObjDat> zsw装饰物 = new List<ObjDat>();
            List<ObjDat> jzw建筑物 = new List<ObjDat>();

            // Polylines and lines read their vertices and codes here. Closed polylines go to
            // `ddx闭合` and, when their code matches a building, to one of the building lists by
            // type. Open polylines are routed by code: an empty code goes to `smj未闭合`; an unknown
            // building is dropped; a non-house type goes to `zsw装饰物`. A house or annex whose area
            // coefficient text equals either of two tokens or is blank goes to `bsmj未闭合`,
            // otherwise to `smj未闭合`.
            ObjListExtensions.ObjAction classify = delegate (ObjDat obj)
            {
                if (obj.type.typeCAD == CadObjType.多段线)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    all多段线.Add(obj);
                    if (obj.ver.isClosed)
                    {
                        ddx闭合.Add(obj);
                        if (obj.zd.CASS码_完整 == "") return;
                        var building = AppHost.AppContext.jz建筑.Get取建筑物(obj.zd.CASS码_完整);
                        if (building == null) return;
                        if (building.lx类型 == jzwType.房屋 || building.lx类型 == jzwType.房屋附属) jzw建筑物.Add(obj);
                        else zsw装饰物.Add(obj);
                        return;
                    }

                    all未闭合.Add(obj);
                    if (obj.zd.CASS码_完整 == "")
                    {
                        smj未闭合.Add(obj);
                        return;
                    }
                    var house = AppHost.AppContext.jz建筑.Get取建筑物(obj.zd.CASS码_完整);
                    if (house == null) return;
                    if (house.lx类型 != jzwType.房屋 && house.lx类型 != jzwType.房屋附属)
                    {
                        zsw装饰物.Add(obj);
                        return;
                    }
                    AreaCoefficientInfo factor = new AreaCoefficientInfo(house.mjxs面积系数);
                    if (factor.Text == StringTable.StringTable.GetStringByToken(3680) || factor.Text == StringTable.StringTable.GetStringByToken(6918) || factor.Text.Trim() == "")
                        bsmj未闭合.Add(obj);
                    else
                        smj未闭合.Add(obj);
                }
                else if (obj.type.typeCAD == CadObjType.直线)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    all未闭合.Add(obj);
                }
            };
            ObjListExtensions.ForEachWithProgress(objs, StringTable.StringTable.GetStringByToken(14612), classify, 100, true);

            NodeItem decorationNode = CadCheckRules.GroupErrorsByCode(zsw装饰物, StringTable.StringTable.GetStringByToken(14632), null);
            NodeItem countedAreaNode = CadCheckRules.GroupErrorsByCode(smj未闭合, StringTable.StringTable.GetStringByToken(14762), null);
            NodeItem uncountedAreaNode = CadCheckRules.GroupErrorsByCode(bsmj未闭合, StringTable.StringTable.GetStringByToken(14788), null);
            // Both area groups are flagged as errors, but only the group that takes its
            // coefficient from text gets `isOK` set to true.
            countedAreaNode.isError = true;
            countedAreaNode.isOK = false;
            uncountedAreaNode.isError = true;
            uncountedAreaNode.isOK = true;

            // Marks overlapping boxes among the closed polylines before the self-intersection
            // check; that check's `polygons` output feeds the overlap, area and angle rules.
            ObjListExtensions.MarkOverlappingBoxes(ddx闭合, ddx闭合, StringTable.StringTable.GetStringByToken(14816), 100, 0.01, true);
            List<ObjDat> polygons;
            NodeItem closedNode = CadCheckRules.CheckSelfIntersections(ddx闭合, out polygons, true);
            NodeItem spacingNode = CadCheckRules.CheckPointSpacing(all多段线, AppHost.AppContext.tp拓扑.zdjl最短距离, AppHost.AppContext.tp拓扑.tprc拓扑容差);
            NodeItem closeNode1, closeNode2;
            CadCheckRules.CheckTooCloseFeatures(all多段线, AppHost.AppContext.tp拓扑.zdjl最短距离, AppHost.AppContext.tp拓扑.tprc拓扑容差, out closeNode1, out closeNode2, new string[] { StringTable.StringTable.GetStringByToken(14816) });

            NodeItem polyNode1 = null, overlapNode = null, polyNode3 = null, polyNode4 = null, polyNode5 = null, polyNode6 = null, polyNode7 = null;
            // When the overlap check is disabled, `overlapNode` and all `polyNode*` stay null and
            // are placed into `nodes` as nulls.
            if (!AppHost.AppContext.fw1_禁用重叠检查)
            {
                List<ObjDat> outO3;
                List<ObjDat> pols = PolsOp.ToPols_(polygons, out outO3, false);
                ObjListExtensions.MarkOverlappingBoxes(pols, pols, StringTable.StringTable.GetStringByToken(14826), 100, 0.01, true);
                CadCheckRules.CheckPolygonErrors(pols, true, outO3, AppHost.AppContext.tp拓扑.tprc拓扑容差, out polyNode1, out overlapNode, out polyNode3, out polyNode4, out polyNode5, out polyNode6, out polyNode7, new string[] { StringTable.StringTable.GetStringByToken(14826) });
            }

            // These three groups are always created, even when empty, because they take the place
            // of `overlapNode` in `nodes`.
            NodeItem houseOverlapNode = new NodeItem(StringTable.StringTable.GetStringByToken(14840), true, false, false);
            NodeItem annexOverlapNode = new NodeItem(StringTable.StringTable.GetStringByToken(14874), true, false, false);
            NodeItem otherOverlapNode = new NodeItem(StringTable.StringTable.GetStringByToken(14910), true, false, false);
            if (overlapNode != null)
            {
                // Each overlap item's tag holds the pair of objects. If both prefixes are houses,
                // the item goes to the house group; if both are annexes, to the annex group. Mixed
                // or other pairs go to the third group. `par` is reassigned so each item points at
                // its new group.
                foreach (NodeItem ob in overlapNode.body)
                {
                    vsObj ok = ob.tag as vsObj;
                    string first = ok.重叠判断对象1.zd.CASS码_前缀;
                    string second = ok.重叠判断对象2.zd.CASS码_前缀;
                    if (AppHost.AppContext.jz建筑.Is是否房屋(first) && AppHost.AppContext.jz建筑.Is是否房屋(second))
                    {
                        houseOverlapNode.body.Add(ob);
                        ob.par = houseOverlapNode;
                    }
                    else if (AppHost.AppContext.jz建筑.Is是否附属(first) && AppHost.AppContext.jz建筑.Is是否附属(second))
                    {
                        annexOverlapNode.body.Add(ob);
                        ob.par = annexOverlapNode;
                    }
                    else
                    {
                        otherOverlapNode.body.Add(ob);
                        ob.par = otherOverlapNode;
                    }
                }
            }

            // The small-area and angle rules run on the polygons from the self-intersection step,
            // not on the raw polylines.
            NodeItem smallAreaNode = CadCheckRules.CollectSmallAreaErrors(polygons, AppHost.AppContext.tp拓扑.zxmj最小面积);
            NodeItem angleNode = CadCheckRules.CollectAngleErrors(polygons, AppHost.AppContext.tp拓扑.zxrj最小锐角, AppHost.AppContext.tp拓扑.zddj最大钝角, AppHost.AppContext.tp拓扑.jjrc夹角容差);
            NodeItem distanceAngleNode = CadCheckRules.CollectDistanceAngleErrors(all多段线, AppHost.AppContext.tp拓扑.jjrc夹角容差, AppHost.AppContext.tp拓扑.tprc拓扑容差);
            NodeItem tangentNode = CadCheckRules.CollectLineTangentErrors(all多段线, AppHost.AppContext.tp拓扑.tprc拓扑容差, AppHost.AppContext.tp拓扑.jjrc夹角容差, StringTable.StringTable.GetStringByToken(14816), null, true);
            NodeItem windingNode = CadCheckRules.CollectWindingErrors(all多段线);
            NodeItem distanceNode = CadCheckRules.CollectDistanceErrors(all多段线, AppHost.AppContext.tp拓扑.tprc拓扑容差);
            NodeItem cornerNode = CadCheckRules.CollectCornerErrors(all多段线);

            // The title embeds the topology tolerance. This node holds every polyline, and its fix
            // groups them by box overlap within that tolerance.
            NodeItem autoConnectNode = new NodeItem(string.Format(StringTable.StringTable.GetStringByToken(14952), AppHost.AppContext.tp拓扑.tprc拓扑容差), false, true, true);
            autoConnectNode.tagObjs = all多段线;
            autoConnectNode.XFcode2 = delegate (List<ObjDat> x)
            {
                ProximityGrouper.GroupByBoxOverlap(x, AppHost.AppContext.tp拓扑.tprc拓扑容差, false);
            };
            // `errorList` is static, so it is cleared here; otherwise results from a refresh would
            // pile up on top of the previous run.
            ViewCon.errorList.Clear();

            // The list order sets the display order and the order in which `Fix` runs each group's
            // fix. `overlapNode` itself is left out, so its items appear only through the three
            // split groups.
            nodes = new List<NodeItem>() { decorationNode, danglingNode, openRingNode, uncountedAreaNode, countedAreaNode, angleNode, spacingNode, closeNode1, closeNode2, polyNode1
                , houseOverlapNode, annexOverlapNode, otherOverlapNode, polyNode3, polyNode5, polyNode6, polyNode7, smallAreaNode, polyNode4, closedNode
                , distanceAngleNode, tangentNode, windingNode, distanceNode, cornerNode, autoConnectNode };
            ViewCon.errorList.AddRange(nodes);

            ViewCon.isShowMsg = !AppHost.AppContext.fw1_不弹出汇总提示框;
            ViewCon.MsgText = string.Format(StringTable.StringTable.GetStringByToken(14974), objs.Count);
            // Layers are isolated again on every run, including reruns that skip the dialog.
            RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray());
            RalvoDor.cad.图层.显示(lsC图层.ToArray());

            // New buttons are built on every run with fresh handlers; the old check button's
            // handler is detached in `Fix`.
            refreshButton = new Button();
            refreshButton.Width = 64;
            refreshButton.Text = StringTable.StringTable.GetStringByToken(3332);
            refreshButton.Click += new EventHandler(RefreshButtonClick);

            checkButton = new Button();
            checkButton.Width = 64;
            checkButton.Text = StringTable.StringTable.GetStringByToken(15004);
            checkButton.Click += new EventHandler(CheckButtonClick);
            AttachButtonTip(checkButton);

            string s提示 = string.Format(StringTable.StringTable.GetStringByToken(15016), ListHelper.ListToText(AppHost.AppContext.layer_fw, StringTable.StringTable.GetStringByToken(3448), "", new int[0]),
                AppHost.AppContext.tp拓扑.zxmj最小面积, AppHost.AppContext.tp拓扑.zdjl最短距离, AppHost.AppContext.tp拓扑.tprc拓扑容差,
                AppHost.AppContext.tp拓扑.zddj最大钝角, AppHost.AppContext.tp拓扑.zxrj最小锐角, AppHost.AppContext.tp拓扑.jjrc夹角容差);

            // A settings form is created only to read its caption for the window title.
            viewCon = ViewCon.Show(new LayerSettingsForm().Text + StringTable.StringTable.GetStringByToken(15144), s提示, new System.Windows.Forms.Control[] { refreshButton, checkButton });
            // The colour-restore handler is bound only when original colours were saved.
            if (colorBackups != null) viewCon.ColorEvent += new ViewCon.voidPar0(RunColorCommand); //没有任何接口的话，这里不绑定事件了

            string id = "";
            // The check button is highlighted when `CountErrors` reports at least one error in
            // `nodes`.
            if (NodeSelectionForm.CountErrors(nodes, out id) > 0)
            {
                checkButton.BackColor = System.Drawing.Color.ForestGreen;
                checkButton.ForeColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Writes each saved colour index back to its entity, skipping entities that can no longer
        /// be opened, inside a single command run.
        /// </summary>
        void RunColorCommand()
        {
            CmdFun fun1 = delegate (object Z)
            {
                foreach (var v in colorBackups)
                {
                    Entity en = SkyGIS.o.GetEn_(v.TargetId, OpenMode.ForWrite);
                    if (en != null) en.ColorIndex = v.Ordinal;
                }
            };
            SkyGIS.o.RunCmdT_One(fun1);
        }

        /// <summary>
        /// Static helper: the tooltip text is chosen on each hover. When the button text contains
        /// the given token, that token is substituted into both messages, so the tip follows later
        /// changes to the button text.
        /// </summary>
        public static void AttachButtonTip(Button a)
        {
            a.MouseEnter += new EventHandler(delegate (object sender, EventArgs e)
            {
                string s = StringTable.StringTable.GetStringByToken(82888), ss = StringTable.StringTable.GetStringByToken(82942);
                if (a.Text.Contains(StringTable.StringTable.GetStringByToken(15498)))
                {
                    s = s.Replace(StringTable.StringTable.GetStringByToken(83006), StringTable.StringTable.GetStringByToken(15498));
                    ss = ss.Replace(StringTable.StringTable.GetStringByToken(83006), StringTable.StringTable.GetStringByToken(15498));
                }
                UiHelper.qpk气泡框(a, s, ss);
            });
        }

        void RefreshButtonClick(object a, EventArgs b)
        {
            SkyGIS.o.RunCmdT_One(RunRefresh);
        }

        void CheckButtonClick(object a, EventArgs b)
        {
            // Cancelling the group-selection dialog leaves the drawing untouched.
            NodeSelectionForm dlg2 = new NodeSelectionForm(nodes);
            dlg2.ShowDialog();
            if (!dlg2.Accepted) return;

            // The button is disabled and relabelled before the fix starts, so it cannot be clicked
            // again while the fix is running.
            checkButton.Enabled = false; checkButton.Text = StringTable.StringTable.GetStringByToken(15158);
            SkyGIS.o.RunCmdT_One(RunFix);
        }

        void RunRefresh(object a)
        {
            // Runs the rerun inside a read-write transaction scope.
            RalvoDor.TransactionHost.读写(Refresh);
        }

        void Refresh(RalvoDor.事务存取 a)
        {
            // The current window is closed first because `RunCheck` opens a new one.
            viewCon.Winx.Close();
            RunCheck(false);
        }

        void RunFix(object a)
        {
            RalvoDor.TransactionHost.读写(Fix);
        }

        void Fix(RalvoDor.事务存取 a)
        {
            // Three passes, each calling `RunXF` on every non-null group in list order, so each
            // group's fix runs three times.
            int xx = 0;
            while (xx < 3)
            {
                foreach (var obj in nodes) { if (obj == null) continue; obj.RunXF(); }
                xx = xx + 1;
            }

            // After the fixes, each group's `tagObjs` is written back to the drawing through
            // `RestoreObject`.
            foreach (var obj in nodes)
            {
                if (obj == null) continue;
                ObjListExtensions.ForEachWithProgress(obj.tagObjs, StringTable.StringTable.GetStringByToken(15170), RestoreObject, 100, true);
            }
            SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(15188));

            // Detaches the handler from the old button before `RunCheck(false)` builds a new
            // button and a new window.
            checkButton.Click -= new EventHandler(CheckButtonClick);
            viewCon.Winx.Close();
            RunCheck(false);
        }

        /// <summary>
        /// Objects with a null `ver` are skipped. With two or more points, the edited vertex list
        /// replaces the entity's vertices and is saved. With fewer points, a polyline is deleted;
        /// other types are left alone. Setting `ver` to null afterwards makes any later call for
        /// the same `ObjDat` return at once.
        /// </summary>
        static void RestoreObject(ObjDat obj)
        {
            if (obj.ver == null) return;

            Entity en = SkyGIS.o.GetEn_(obj.en.ObjectId, OpenMode.ForWrite);
            if (en == null) return;

            ObjDat target = new ObjDat(en, true, false);
            if (obj.ver.ps.Count >= 2)
            {
                target.ver.ps = obj.ver.ps;
                target.ver.SaveVer_();
            }
            else if (obj.type.typeCAD == CadObjType.多段线)
            {
                SkyGIS.o.DelEn_(target.en);
            }
            obj.ver = null;
        }
    }
}
