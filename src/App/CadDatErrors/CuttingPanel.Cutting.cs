/*
 * Runs the map-cutting set-up behind this panel. RunCutting loads layer data once through
 * ApplyLayerFilter and fills a copy of layerCache with codes from the first non-null object. It
 * then shows a config dialog: on confirm it builds a CutContext and returns a CutResult wrapping
 * k.DrawCutting; otherwise it returns null. BuildLabelDraws draws every annotation kind in a
 * ZJConf around one object's box, then deletes repeated line annotations flagged 共线不注记. The
 * handlers route tree selection to SetCopyData and the cut button to RunCommand. ApplyLayerFilter
 * must run before layerCache is copied, since isInitialized and layerCache are shared across
 * calls.
 */
#pragma warning disable 1591

namespace App.CadDatErrors
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using SkyGIS;
    using CoreUI;
    using CoreSYS;
    using SkyGIS.Engine;
    using SkyGIS.Engine.CadDatOp;
    using SkyGe.GisBase;
    using RalvoDor;
    using RalvoDor._3输出.导航.MapForm;
    using App.Config.ZDTConfig;

    internal partial class CuttingPanel : UserControl
    {
        /// <summary>
        /// Returns null whenever the dialog is not confirmed, so callers must check for null before
        /// using the result. code.ver.box and code2.ver.box are read unconditionally to build the
        /// dialog, so code and code2 must not be null.
        /// </summary>
        CutResult RunCutting(System.Collections.Generic.List<ObjectId> 批量对象ids, ObjDat code, ObjDat code2, System.Collections.Generic.List<ObjDat> expZbzs, BoundaryPoint expCenP, string mapname, System.Collections.Generic.List<System.Collections.Generic.List<ObjDat>> activeObjs, System.Collections.Generic.Dictionary<int, ObjDat> dicActiveObjs, System.Collections.Generic.Dictionary<int, ObjDat> dicAllObjs, int total = 0, bool is隐藏主裁剪图层 = false, bool 合页输出 = false, bool 合页跳行 = false)
        {
            var k = new CutContext();
            k.dicAllObjs = dicAllObjs;
            k.is隐藏主裁剪图层 = is隐藏主裁剪图层;
            k.合页输出 = 合页输出;
            k.合页跳行 = 合页跳行;

            System.GC.Collect();

            // This runs before layerCache.Copy below, so the copy sees the loaded layers; after
            // the first call it does nothing.
            ApplyLayerFilter();

            var layerNames = CollectLayerNames(activeObjs);
            // A total of 0 means use the number of groups; for example, three inner lists in
            // activeObjs give a total of 3.
            if (total == 0) total = activeObjs.Count;
            // customform is what the dialog and the label browser see; all entries below are added
            // to it, not to layerCache.
            var customform = layerCache.Copy();
            var loaded = false;
            // Only the first non-null ObjDat across all groups is read. The inner break leaves its
            // list, and the loaded flag stops the outer loop from reading later lists.
            foreach (var liscode in activeObjs) if (liscode != null && !loaded)
                    foreach (var g in liscode) if (g != null)
                        {
                            //加载框内代码字典
                            foreach (var item in g.body.ObjItem)
                            {
                                // Only names starting with '*' are used, and the length check
                                // skips empty names. Just the first entry's Lab is added for each
                                // name, and an empty objs adds nothing.
                                if (item.name.Length >= 1 && item.name[0] == '*')
                                {
                                    foreach (var j in item.objs)
                                    {
                                        customform.Add(item.name, j.Lab, false);
                                        break;
                                    }
                                }
                            }

                            // When the object's layerName_虚拟 matches the token 26048 string, its
                            // DatLab and eight more token strings are registered under that same
                            // layer name. Each of the eight uses token 47304 as its last argument.
                            if (g.layerName_虚拟 == StringTable.StringTable.GetStringByToken(26048))
                            {
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), g.DatLab, true);
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47296), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47316), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47326), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47334), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47344), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47354), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(35298), true, StringTable.StringTable.GetStringByToken(47304));
                                customform.Add(StringTable.StringTable.GetStringByToken(26048), StringTable.StringTable.GetStringByToken(47364), true, StringTable.StringTable.GetStringByToken(47304));
                            }
                            // This is set even when the layer name did not match, so a single
                            // object decides the whole dictionary.
                            loaded = true;
                            break;
                        }


            k.zdtForm = new CuttingConfig.CuttingConfigForm(mapname, code.ver.box, code2.ver.box, total);
            k.zdtForm.InitializeView(customform, layerNames);
            k.zdtForm.ShowDialog(this);
            if (!k.zdtForm.Confirmed)
            {
                // A cancelled dialog may still ask for the label browser; either way the method
                // returns null below.
                if (k.zdtForm.CloseRequested)
                {
                    var browser = new LabBrowser();
                    browser.obj = customform.GetLayerDatLabOpObject(StringTable.StringTable.GetStringByToken(26048));
                    // The browser falls back to the token 47282 layer when customform has no
                    // object for the token 26048 layer.
                    if (browser.obj == null) browser.obj = customform.GetLayerDatLabOpObject(StringTable.StringTable.GetStringByToken(47282));
                    browser.form = new LanriNex.CADBase.Tool.ZJDraw.MapForm.LabBrowseForm();
                    browser.form.TopMost = true;
                    browser.form.Show();
                    var screen2 = Screen.FromPoint(Control.MousePosition);
                    // The browser docks to the right edge of the screen under the mouse. Its top
                    // sits at a quarter of the screen height and its height is set to half. For
                    // example, a screen 1080 high at top 0 gives a top of 270 and a height of 540,
                    // spanning 270 to 810.
                    browser.form.Location = new Point(screen2.Bounds.Left + screen2.Bounds.Width - browser.form.Width, screen2.Bounds.Top + screen2.Bounds.Height / 2 / 2);
                    browser.form.Size = new Size(browser.form.Size.Width, screen2.Bounds.Height / 2);
                    browser.form.Shown += new EventHandler(browser.OnLabLoad);
                }
                return null;
            }
            // These three lists are the same instances handed to CurrentData below, so anything
            // added through k is visible there.
            k.curPolObjs = new System.Collections.Generic.List<ObjDat>();
            k.curTxtObjs = new System.Collections.Generic.List<ObjDat>();
            k.curCirObjs = new System.Collections.Generic.List<ObjDat>();
            k.LayerConverter = new SkyEngin.LayerConvert();
            // The three layer groups from AppHost.AppContext are registered under token strings
            // 47282, 47378 and 47392. The same three are used again for AnchorLayer below.
            k.LayerConverter.Add(StringTable.StringTable.GetStringByToken(47282), AppHost.AppContext.layer_qs);
            k.LayerConverter.Add(StringTable.StringTable.GetStringByToken(47378), AppHost.AppContext.zrzLayers);
            k.LayerConverter.Add(StringTable.StringTable.GetStringByToken(47392), AppHost.AppContext.layer_fw);
            k.addIds = new Dictionary<int, ObjDat>();
            // k.DispatchObject is passed to SkyGIS.o.tFor_ with OpenMode.ForWrite. This happens
            // only after the lists, LayerConverter and addIds above have been created.
            SkyGIS.o.tFor_(new SkyGIS.o.ObjMangFunctionObj(k.DispatchObject), OpenMode.ForWrite);
            k.AnchorLayer = new LanriNex.CADBase.Tool.ZJDraw.CuttingConf.AnchorLayerOp();
            k.AnchorLayer.Add(StringTable.StringTable.GetStringByToken(47282), AppHost.AppContext.layer_qs.ToList());
            k.AnchorLayer.Add(StringTable.StringTable.GetStringByToken(47378), AppHost.AppContext.zrzLayers.ToList());
            k.AnchorLayer.Add(StringTable.StringTable.GetStringByToken(47392), AppHost.AppContext.layer_fw.ToList());
            // This is a static field, so each confirmed RunCutting call replaces the anchor layers
            // seen by every other user of AnchorLayerOp.lop.
            LanriNex.CADBase.Tool.ZJDraw.CuttingConf.AnchorLayerOp.lop = k.AnchorLayer;


            k.CurrentData = new SkyEngin.CurDat();
            // CuttingData is read only after the dialog was confirmed.
            k.CurrentData.conf = k.zdtForm.CuttingData;
            k.CurrentData.activeObjs = activeObjs;
            k.CurrentData.dicActiveObjs = dicActiveObjs;
            k.CurrentData.dicAllObjs = k.dicAllObjs;
            k.CurrentData.curPolObjs = k.curPolObjs;
            k.CurrentData.curTxtObjs = k.curTxtObjs;
            k.CurrentData.curCirObjs = k.curCirObjs;
            k.CurrentData.layCon = k.LayerConverter;
            k.CurrentData.zbzs = expZbzs;
            // initTK is called last, after every CurDat field above has been set.
            k.CurrentData.initTK(批量对象ids, code, code2, expCenP);
            // Nothing is drawn here; the caller triggers the drawing by invoking the returned
            // CutResult, which wraps k.DrawCutting.
            return new CutResult(k.DrawCutting);
        }
        /// <summary>
        /// Reads the layers of the three AppContext layer groups into layerCache once per panel;
        /// isInitialized blocks later reloads.
        /// </summary>
        void ApplyLayerFilter()
        {
            if (isInitialized) return;
            var _jiaoLabLayer = new System.Collections.Generic.List<string>();
            _jiaoLabLayer.AddRange(AppHost.AppContext.layer_qs);
            _jiaoLabLayer.AddRange(AppHost.AppContext.zrzLayers);
            _jiaoLabLayer.AddRange(AppHost.AppContext.layer_fw);

            ReadToCad(layerCache, _jiaoLabLayer.ToArray());
            isInitialized = true;
        }
        /// <summary>
        /// Collects the distinct entity layer names of all non-null objects, skipping null groups
        /// and null items. Duplicates are removed with sc删除重复 after every add. Empty or all-null
        /// input gives an empty list.
        /// </summary>
        System.Collections.Generic.List<string> CollectLayerNames(System.Collections.Generic.List<System.Collections.Generic.List<ObjDat>> activeObjs)
        {
            var layerNames = new System.Collections.Generic.List<string>();
            foreach (var liscode in activeObjs) if (liscode != null)
                    foreach (var g in liscode) if (g != null)
                        {
                            layerNames.Add(g.en.Layer);

                            layerNames = layerNames.sc删除重复(o=>o);
                        }
            return layerNames;
        }
        void OnLayerTreeAfterSelect(object sender, EventArgs e)
        {
            TreeNode n = null;
            // Does nothing when no node is selected; otherwise the node's Name, not its Text, is
            // passed to SetCopyData.
            if (this.layerTree.SelectedNode != null)
            {
                n = layerTree.SelectedNode;
                SetCopyData(n.Name);
            }
        }
        void OnCutCommandClick(object sender, EventArgs e)
        {
            // ConfigureAndSaveLayers runs through RunCommand only when TryCollectSelection reports
            // success.
            if (!TryCollectSelection()) return;
            RunCommand(new LanriNex.CmdFun(ConfigureAndSaveLayers), "", true, true);
        }
        /// <summary>
        /// Every object in cachList goes through context.ProcessObject with a progress display
        /// titled by token 48806. The context carries this panel and conf to each call.
        /// </summary>
        void CutObjects(System.Collections.Generic.List<ObjDat> cachList, SkyEngin.ZJConf conf)
        {
            var context = new ConfigContext();
            context.Owner = this;
            context.conf = conf;
            CadDataOps.ObjListExtensions.ForEachWithProgress(cachList, StringTable.StringTable.GetStringByToken(48806), new CadDataOps.ObjListExtensions.ObjAction(context.ProcessObject), 1, true);
        }

        /// <summary>
        /// Sets the outer frame, inner frame, layout areas, output range and clip range all to bv's
        /// own box. The annotations are therefore placed as if bv were the whole sheet.
        /// </summary>
        private void BuildLabelDraws(ObjDat bv, SkyEngin.ZJConf conf)
        {
            var z2 = new CurDatConf();
            z2.外图框 = new ObjDat(bv.ver.box.GetPs());
            z2.内图框 = new ObjDat(bv.ver.box.GetPs());
            z2.版面区 = bv.ver.box;
            z2.图框输出范围 = bv.ver.box;
            z2.版面区加留白 = bv.ver.box;

            var par = new SkyEngin.CurPar();
            par.wtkObj = z2.外图框;
            par.ntkObj = z2.内图框;
            par.当前裁剪对象 = bv;
            par.图框输出范围 = bv.ver.box;
            par.图形裁剪范围 = bv.ver.box;
            par.地块不规则裁剪_原始 = bv.ver.box.GetPs();
            par.地块不规则裁剪_目标 = bv.ver.box.GetPs();

            var d = new System.Collections.Generic.List<SkyEngin.ZJobjs>();
            var c = new LanriNex.curOp();
            c.curs = new System.Collections.Generic.List<LanriNex.curDat>();
            // The curve set holds one entry whose boundary is bv itself, so every Draw call below
            // works on that single boundary.
            var n = new LanriNex.curDat(bv.en, new System.Collections.Generic.List<Entity>() { bv.en });
            n.codeObjDat = bv;
            n.curs2 = new System.Collections.Generic.List<LanriNex.curOKDat>();
            var lg = new LanriNex.curOKDat((Entity)GetEntity(bv), LanriNex.curType.Boundary, bv, false);
            n.curs2.Add(lg);
            c.curs.Add(n);
            // o is passed as the third argument to every Draw call below.
            double o = 1d;

            // Each configured annotation becomes one ZJobjs carrying its own 压盖级别 as 防压盖优先级.
            foreach (var item in conf.单行注记)
            {
                var f = new SkyEngin.ZJobjs();
                f.ds = item.Draw(z2, c, o);
                f.防压盖优先级 = item.定位.压盖级别;
                d.Add(f);
            }
            foreach (var item in conf.多行注记)
            {
                var g = new SkyEngin.ZJobjs();
                g.ds = item.Draw(z2, c, o);
                g.防压盖优先级 = item.定位.压盖级别;
                d.Add(g);
            }
            foreach (var item in conf.分子分母)
            {
                var t = new SkyEngin.ZJobjs();
                t.ds = item.Draw(z2, c, o);
                t.防压盖优先级 = item.定位.压盖级别;
                d.Add(t);
            }
            foreach (var item in conf.分子分母面积)
            {
                var t = new SkyEngin.ZJobjs();
                t.ds = item.Draw(z2, c, o);
                t.防压盖优先级 = item.定位.压盖级别;
                d.Add(t);
            }

            // 拐点注记 and 沿线注记 also get the box centre and a null boxPar.
            BoundaryPoint c1v = bv.ver.box.CenV3d;
            SkyGIS.Engine.CadDatOp.boxPar s0 = null;
            foreach (var item in conf.拐点注记)
            {
                var f = new SkyEngin.ZJobjs();
                f.ds = item.Draw(z2, c, o, par, c1v, s0);
                f.防压盖优先级 = item.定位.压盖级别;
                d.Add(f);
            }

            var isBool = false;
            var srcDats = new System.Collections.Generic.List<CurDrawDat>();
            // isBool becomes true if any 沿线注记 item has 共线不注记. Each drawn piece copies that item's
            // flag into isDel.
            foreach (var item in conf.沿线注记)
            {
                if (item.注记.共线不注记) isBool = true;
                var g = new SkyEngin.ZJobjs();
                g.ds = item.Draw(z2, c, o, par, c1v, s0);
                foreach (var item2 in g.ds)
                {
                    item2.isDel = item.注记.共线不注记;
                }
                srcDats.AddRange(g.ds);
                g.防压盖优先级 = item.定位.压盖级别;
                d.Add(g);
            }
            // Without any flagged item no same-line check is done, and all drawn line annotations
            // stay.
            if (!isBool) return;

            // Drawn pieces are grouped by SameLineAs, and only groups of two or more are kept,
            // since a single piece has nothing to collide with.
            var groups = DatServices.fz分组<CurDrawDat>(srcDats, new DatServices.二参数<CurDrawDat>(DelegateCache.Instance.SameLineAs))
                .Where(DelegateCache.Instance.HasAtLeastTwo)
                .ToList();
            foreach (var group in groups)
            {
                // After sorting by CompareByRemainder, the first flagged piece in each group is
                // kept. Every later flagged piece has its entities deleted and isDelOK set, while
                // unflagged pieces stay. For example, a sorted group of A (flagged), B (not
                // flagged) and C (flagged) keeps A and B and deletes C.
                LinqExp.SortSky<CurDrawDat>(group, new LinqExp.CachedSortComparison<CurDrawDat>(DelegateCache.Instance.CompareByRemainder));
                var found = false;
                for (int i = 0; i < group.Count; i++)
                {
                    if (found)
                    {
                        if (group[i].isDel)
                        {
                            foreach (Entity en in group[i].objs)
                            {
                                SkyGIS.o.DelEn_(en);
                            }
                            group[i].isDelOK = true;
                        }
                    }
                    else if (group[i].isDel)
                    {
                        found = true;
                    }
                }
            }
        }

        /// <summary>
        /// Has an empty body, so calling it changes no state.
        /// </summary>
        private void ClearState()
        {
        }
    }
}
