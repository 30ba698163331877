/*
 * Runs an attachment check on property parcels. It loads closed polylines from the chosen layers
 * (or from given label tags), lets the user confirm binding settings, checks them with a
 * DatErrorChecker and lists the resulting nodes in a ViewCon window with two buttons. The locate
 * button reruns the check inside a read-write transaction without the dialog. The attach button
 * works only when no errors remain, and opens a docked palette that carries Objects and NextAction
 * onward. Counters, buttons and the open view are instance state shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using RalvoDor;
using _2权属线检查 = RalvoDor._2权属线检查;
using SkyGIS.Engine.CadDatOp;
using System.Drawing;
using LanriNex.Engine.DatError;
using LayerFieldBinding;

namespace PropertyLineCheck
{
    class AttachChecker
    {
        /// <summary>
        /// When set, the attach step builds the palette from this source and skips the Excel import
        /// dialog.
        /// </summary>
        public RalvoDor.ExcelAttachSource CadDocument;
        /// <summary>
        /// RunCheckFromItems reads this without a null test, so callers must assign it before
        /// calling.
        /// </summary>
        public RalvoDor.GJdat AttachConfig = null;
        /// <summary>
        /// Parcels being checked; replaced on each load and handed to both the checker and the
        /// attach palette.
        /// </summary>
        public List<ObjDat> Objects;
        List<CadLabeling.CadLabelTag> sourceTags = null;

        /// <summary>
        /// Loads and checks parcels, then shows the error list. A null layers list skips loading,
        /// so the Objects and labelNames from the previous run are checked again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RunCheck(List<string> layers, bool showDialog = true)
        {
            // Counters restart so that a rerun from the locate button does not add to the last
            // totals.
            errorCount = 0;
            noticeCount = 0;
            if (layers != null)
            {
                //读取权属地块信息
                this.Objects = SkyGIS.o.GetAllObjs_(layers.ToArray()).Where(t => t.type.typeCAD == CadObjType.POLYLINE).ToList();
                List<ObjDat> rest;
                // Only polylines that ToPols_ turns into polygons are kept; whatever comes back in
                // rest is dropped and never checked.
                this.Objects = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(this.Objects, out rest, false);

                labelNames = new List<string>();
                foreach (var obj in this.Objects)
                {
                    // ReadVer_, ReadZD_ and ReadDatLab load each object's data before the dialog
                    // or the checker needs it.
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    obj.ReadDatLab(false);
                    labelNames.AddRange(obj.Lab.names_中括号);
                    // Duplicates are removed after each object, so two parcels carrying the same
                    // name in names_中括号 give the dialog one entry.
                    labelNames = RalvoDor.DatServices.sc删除重复<string>(labelNames, t => t).ToList();
                }
            }
            if (showDialog)
            {
                LayerBindingForm bindingForm = new LayerBindingForm(labelNames, AttachConfig);
                bindingForm.ShowDialog();
                // Cancelling the dialog ends the run before anything is checked or any layer
                // visibility changes.
                if (!bindingForm.isOK) { return; }
            }
            CadDatValidation.DatErrorChecker checker;//挂接对象类

            checker = new CadDatValidation.DatErrorChecker(Objects);
            // With scheme 1 the checker also gets the POLYLINE2D objects of the configured attach
            // layer as Polygons; any other value leaves Polygons unset.
            if (AttachConfig.gj挂接方案 == 1)
            {
                string layerName = AttachConfig.gj挂接图层;

                var layerOBJs = SkyGIS.o.GetAllObjs_(new string[] { layerName }).Where(t => t.type.typeCAD == CadObjType.POLYLINE2D).ToList();

                foreach (var ll in layerOBJs)
                {
                    ll.ReadVer_(false);
                    ll.ReadZD_(false);
                }
                checker.Polygons = layerOBJs;
            }

            List<NodeItem> errorNodes = checker.BuildErrorNodes(AttachConfig.gj挂接字段);

            //1：显示错误
            ViewCon.errorList.Clear();
            // The list is cleared first so that nodes from an earlier run do not show up in this
            // window.
            ViewCon.errorList.AddRange(errorNodes);
            // New buttons are made on each run, so handlers are never attached twice to one
            // button.
            locateButton = new Button();
            locateButton.Text = "定位查一查";
            attachButton = new Button();
            attachButton.Text = "挂接修一修";

            {
                locateButton.Click += OnLocateClick;
                attachButton.Click += OnAttachClick;

                // Every layer is hidden, then only AppContext.layer_qs (plus the attach layer
                // under scheme 1) is shown, leaving just what was checked visible.
                cad.图层.隐藏(cad.图层.名称集.ToArray());

                var 显示图层组 = RalvoDor.AppHost.AppContext.layer_qs.ToList();
                if (AttachConfig.gj挂接方案 == 1)
                {
                    显示图层组.Add(AttachConfig.gj挂接图层);
                }
                cad.图层.显示(显示图层组.ToArray());

                ViewCon.isShowMsg = false;
                ErrorView = ViewCon.Show(string.Format("权属挂接  √", AttachConfig.gj挂接方案), "", new System.Windows.Forms.Control[] { locateButton, attachButton });
                // Nodes with isError add to errorCount and the rest add to noticeCount; for
                // example, an error node with ErrorNum 3 and a notice node with ErrorNum 2 give 3
                // and 2.
                foreach (NodeItem node in errorNodes)
                {
                    if (node.isError == true)
                        errorCount += node.ErrorNum;
                    else
                        noticeCount += node.ErrorNum;
                }
                // Any error keeps attaching blocked and its button black; with none, the attach
                // button turns dark green to show it may proceed.
                if (errorCount != 0)
                {
                    attachButton.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    locateButton.ForeColor = System.Drawing.Color.Black;
                    attachButton.ForeColor = System.Drawing.Color.DarkGreen;
                }

                ViewCon.isShowMsg = true;
            }
        }

        //-----------------从挂接要素检查生成错误物体开始执行挂接功能-----------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RunCheckFromItems(List<CadLabeling.CadLabelTag> tags, bool showDialog = true, List<string> names = null)
        {
            // Same flow as RunCheck, but the objects are the Dat of each given tag and the dialog
            // lists the supplied names; nothing is read from layers.
            errorCount = 0;
            noticeCount = 0;
            this.sourceTags = tags;
            this.Objects = new List<ObjDat>();
            List<string> objList = names;

            foreach (CadLabeling.CadLabelTag tag in tags)
            {
                Objects.Add(tag.Dat);
            }


            if (showDialog)
            {
                LayerBindingForm bindingForm = new LayerBindingForm(objList, AttachConfig);
                bindingForm.ShowDialog();
                if (!bindingForm.isOK) { return; }
            }
            CadDatValidation.DatErrorChecker checker;//挂接对象类
            checker = new CadDatValidation.DatErrorChecker(Objects);
            if (AttachConfig.gj挂接方案 == 1)
            {
                string layerName = AttachConfig.gj挂接图层;

                var layerOBJs = SkyGIS.o.GetAllObjs_(new string[] { layerName }).Where(t => t.type.typeCAD == CadObjType.POLYLINE2D).ToList();

                foreach (var ll in layerOBJs)
                {
                    ll.ReadVer_(false);
                    ll.ReadZD_(false);
                }
                checker.Polygons = layerOBJs;
            }

            List<NodeItem> errorNodes = checker.BuildErrorNodes(AttachConfig.gj挂接字段);

            //1：显示错误
            ViewCon.errorList.Clear();
            ViewCon.errorList.AddRange(errorNodes);
            locateButton = new Button();
            locateButton.Text = "定位查一查";
            attachButton = new Button();
            attachButton.Text = "挂接修一修";

            {
                locateButton.Click += OnLocateClick;
                attachButton.Click += OnAttachClick;

                cad.图层.隐藏(cad.图层.名称集.ToArray());

                var 显示图层组 = RalvoDor.AppHost.AppContext.layer_qs.ToList();
                if (AttachConfig.gj挂接方案 == 1)
                {
                    显示图层组.Add(AttachConfig.gj挂接图层);
                }
                cad.图层.显示(显示图层组.ToArray());

                ViewCon.isShowMsg = false;
                ErrorView = ViewCon.Show(string.Format("权属挂接  √", AttachConfig.gj挂接方案), "", new System.Windows.Forms.Control[] { locateButton, attachButton });
                foreach (NodeItem node in errorNodes)
                {
                    if (node.isError == true)
                        errorCount += node.ErrorNum;
                    else
                        noticeCount += node.ErrorNum;
                }
                if (errorCount != 0)
                {
                    attachButton.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    locateButton.ForeColor = System.Drawing.Color.Black;
                    attachButton.ForeColor = System.Drawing.Color.DarkGreen;
                }

                ViewCon.isShowMsg = true;
            }
        }


        public _2权属线检查._1挂接.FunNext NextAction;
        public AttachmentCheck.AttachmentCheckPanel PaletteHost;
        //---------------获取挂接对象--------------
        List<string> labelNames;
        /// <summary>
        /// Set by Start so that Recheck reloads the same layers; RunCheckFromItems leaves it
        /// unchanged.
        /// </summary>
        List<string> lastLayers;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start(List<string> layers, RalvoDor.GJdat config, _2权属线检查._1挂接.FunNext next)
        {

            // These are stored before RunCheck runs; because showDialog defaults to true, the
            // binding dialog opens.
            NextAction = next;
            lastLayers = layers;
            AttachConfig = config;

            RunCheck(layers);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAttachClick(object sender, EventArgs e)
        {
            // Attaching is refused while any error remains; the message goes to the view's tree
            // and the view stays open.
            if (errorCount != 0)
            {
                CoreSYS.Steep.SteepShowhd(this.ErrorView.skyTree1, StringTable.StringTable.GetStringByToken(68248));
                return;
            }

            // A preset CadDocument is used directly; otherwise the user picks an Excel source, and
            // cancelling ends the attach step.
            if (CadDocument != null)
            {
                PaletteHost = new AttachmentCheck.AttachmentCheckPanel(CadDocument, this.Objects, NextAction);
            }
            else
            {
                ExcelImportForms.ExcelImportDialog importDialog = new ExcelImportForms.ExcelImportDialog(AttachConfig);
                importDialog.ShowDialog();
                if (!importDialog.isOK) { return; }
                RalvoDor.AppHost.AppContext.保存();
                PaletteHost = new AttachmentCheck.AttachmentCheckPanel(importDialog.ExcelSource, AttachConfig, this.Objects, NextAction);
            }

            // The error view closes before the palette is created, leaving only the palette on
            // screen.
            if (ErrorView != null)
            {
                ErrorView.Close();
                ErrorView = null;
            }
            PaletteHost.palette = SkyGIS.o.e.ui.CreatePalette("挂接修一修", "挂接修一修", PaletteHost, Autodesk.AutoCAD.Windows.DockSides.Left, Autodesk.AutoCAD.Windows.PaletteSetStyles.Snappable);
        }

        public ViewCon ErrorView;
        Button locateButton;
        Button attachButton;
        /// <summary>
        /// Filled by the last run; OnAttachClick reads errorCount to decide whether attaching may
        /// start.
        /// </summary>
        int errorCount = 0;
        int noticeCount = 0;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLocateClick(object sender, EventArgs e)
        {
            // Locate runs as an engine command, and its callback opens a read-write transaction
            // for Recheck.
            SkyGIS.o.RunCmdT_One(RunLocate);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunLocate(object state)
        {
            TransactionHost.读写(new TransactionHost.ReadWriteFunction(Recheck));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Recheck(事务存取 transaction)
        {
            // The window may already be closed or null, so any failure while closing it is ignored
            // and the recheck still runs.
            try
            {
                ErrorView.Winx.Close();
                ErrorView = null;
            }
            catch (Exception)
            {
            }

            // Reruns without the dialog on the layers from Start, reloading them; if lastLayers is
            // null, the current Objects are checked again.
            RunCheck(this.lastLayers,false);
        }
    }
}
