/*
 * Collects drawing entities on the scope layers, runs building-annotation checks on them and shows
 * the thirteen resulting error nodes in a shared result window that has Refresh and Fix buttons.
 * RefreshErrors takes the objects either from a user selection, which it tints green after saving
 * the original colours, or from every object on the scope layers. It converts them with
 * PolsOp.ToPols_, builds the nodes with BuildingNoteChecker and publishes them through the static
 * ViewCon.errorList. Refresh and Fix each run as a document command inside a read-write
 * transaction, close the current window and call RefreshErrors(false) to rebuild without the layer
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CadLayerCheck;
using System.Drawing;
using Autodesk.AutoCAD.DatabaseServices;
using CadAnnotations;
using LayerSelectionForms;
using DatErrorSelection;
using CadNoteValidation;
using SkyGIS.Engine.CadDatOp;
using SkyGIS;
using LanriNex.Engine.DatError;
using LanriNex.Engine.CadDatOp;
using RalvoDor;
using LanriNex;
using TopologyCheck;
namespace CadDataErrors
{
    internal partial class ErrorReviewForm
    {
        /// <summary>
        /// Replaced on every refresh; it holds the checker whose nodes are currently shown.
        /// </summary>
        BuildingNoteChecker noteChecker;

        /// <summary>
        /// Original colour index of each entity tinted green. It is created only on the first
        /// selection-based run, so later refreshes never record the green tint as an original
        /// colour.
        /// </summary>
        List<EntityBinding> savedColors;

        /// <summary>
        /// Set only when the user picks the default-load option in the dialog. It is never cleared,
        /// so later refreshes reuse the same selection.
        /// </summary>
        List<ObjectId> selectedIds;

        ViewCon viewCon;

        Button btnFix;

        Button btnRefresh;

        Button btnCheckAll;

        /// <summary>
        /// Nodes from the latest refresh; btnFix_Click passes them to the selection dialog and runs
        /// their fixes.
        /// </summary>
        NodeItem[] nodes;

        /// <summary>
        /// Passing false skips the layer dialog; the refresh and fix paths use this to rebuild with
        /// the current scope and selection.
        /// </summary>
        public void RefreshErrors(bool 显示汇总 = true)
        {
            // Computed before the dialog so the path without the dialog still has a scope. It is
            // read again once the dialog closes.
            List<string> _layer_fw = LayerCheckForm.ExpandWithVariants(AppHost.AppContext.layer_fw.ToList(), false);
            if (显示汇总)
            {
                LayerSelectForm layerForm = new LayerSelectForm();
                layerForm.ShowDialog();
                if (!layerForm.isOK)
                {
                    return;
                }
                _layer_fw = LayerCheckForm.ExpandWithVariants(AppHost.AppContext.layer_fw.ToList(), false);
                if (layerForm.isLoadDefault)
                {
                    // All layers are hidden and only the scope layers shown, so the selection
                    // prompt offers only scope entities.
                    SkyGIS.o.docGetFocus();
                    cad.图层.隐藏(cad.图层.名称集.ToArray());
                    cad.图层.显示(_layer_fw.ToArray());
                    selectedIds = SkyGIS.o.e.sel.SelectObjs(StringTable.StringTable.GetStringByToken(14588));
                }
            }

            List<ObjDat> _物体 = new List<ObjDat>();
            // True only on the first run with a selection. For example, the first run has a null
            // savedColors and a set selection, giving true, while a later refresh finds
            // savedColors set and gives false.
            bool bl = savedColors == null && selectedIds != null;
            if (selectedIds != null)
            {
                if (bl)
                {
                    savedColors = new List<EntityBinding>();
                }
                foreach (ObjectId id in selectedIds)
                {
                    // Entities are opened for write because their colour may be changed below. Ids
                    // that no longer resolve return null and are skipped.
                    Entity en = SkyGIS.o.GetEn_(id, OpenMode.ForWrite);
                    if (en == null)
                    {
                        continue;
                    }
                    // Keeps the entity only when its layer name exactly matches an entry in the
                    // expanded scope list.
                    if (_layer_fw.Where(z => z == en.Layer).Count() != 0)
                    {
                        ObjDat dat = new ObjDat(en, false, true);
                        if (bl)
                        {
                            savedColors.Add(new EntityBinding(en.ObjectId, en.ColorIndex));
                            dat.en.ColorIndex = CADColorIndex.绿;
                        }
                        _物体.Add(dat);
                    }
                }
            }
            else
            {
                // Without a selection, every object on the scope layers is checked, and hidden
                // ones are made visible so their errors can be seen.
                _物体 = SkyGIS.o.GetAllObjs_(_layer_fw.ToArray());
                foreach (var item in _物体)
                {
                    if (item.en.Visible == false)
                    {
                        item.en.Visible = true;
                    }
                }
            }

            List<ObjDat> 线;
            _物体 = PolsOp.ToPols_(_物体, out 线, false);

            noteChecker = new BuildingNoteChecker(_物体);
            NodeItem unparentedNode = noteChecker.BuildUnparentedNode();
            NodeItem unlabeledNode = noteChecker.BuildUnlabeledNode();
            NodeItem failedNode = noteChecker.BuildFailedNode();
            NodeItem unmatchedTextNode = noteChecker.BuildUnmatchedTextNode();
            NodeItem multiNoteNode = noteChecker.BuildMultiNoteNode();
            NodeItem multiFloorNode = noteChecker.BuildMultiFloorNode();
            NodeItem codeMismatchNode = noteChecker.BuildCodeMismatchNode();
            NodeItem floorMismatchNode = noteChecker.BuildFloorMismatchNode();
            NodeItem singleNoteNode = noteChecker.BuildSingleNoteNode();
            NodeItem singleFloorNode = noteChecker.BuildSingleFloorNode();
            NodeItem compositeTextNode = noteChecker.BuildCompositeTextNode();
            NodeItem missingFloorNode = noteChecker.BuildMissingFloorNode();
            NodeItem missingNoteNode = noteChecker.BuildMissingNoteNode();
            // Cleared first so nodes from an earlier run are not shown again beside the new ones.
            ViewCon.errorList.Clear();

            // The order of this array sets the order in which the error groups appear in the
            // window.
            nodes = new NodeItem[]
            {
                failedNode,
                unparentedNode,
                unlabeledNode,
                unmatchedTextNode,
                multiNoteNode,
                multiFloorNode,
                missingNoteNode,
                missingFloorNode,
                codeMismatchNode,
                floorMismatchNode,
                singleNoteNode,
                singleFloorNode,
                compositeTextNode
            };
            ViewCon.errorList.AddRange(nodes);

            ViewCon.MsgText = string.Format(StringTable.StringTable.GetStringByToken(14974), _物体.Count);
            // Restores the scope-only layer view, which the dialog path may also have set.
            cad.图层.隐藏(cad.图层.名称集.ToArray());
            cad.图层.显示(_layer_fw.ToArray());

            // New buttons are created on every refresh, so each rebuilt window gets fresh controls
            // with a single handler each.
            btnRefresh = new Button();
            btnRefresh.Width = 64;
            btnRefresh.Text = StringTable.StringTable.GetStringByToken(3332);
            btnRefresh.Click += new EventHandler(btnRefresh_Click);

            btnFix = new Button();
            btnFix.Width = 64;
            btnFix.Text = StringTable.StringTable.GetStringByToken(17776);
            TopologyCheckForm.AttachButtonTip(btnFix);
            btnFix.Click += new EventHandler(btnFix_Click);

            btnCheckAll = new Button();
            btnCheckAll.Width = 64;
            btnCheckAll.Text = StringTable.StringTable.GetStringByToken(17800);
            btnCheckAll.Click += new EventHandler(btn_全查_Click);

            ViewCon.isShowMsg = !AppHost.AppContext.fw1_不弹出汇总提示框;
            ViewCon.MsgText = string.Format(StringTable.StringTable.GetStringByToken(14974), _物体.Count);
            viewCon = ViewCon.Show(new LayerSelectForm().Text + StringTable.StringTable.GetStringByToken(15144), new Control[] { btnRefresh, btnFix });
            // The colour-restore handler is wired only when green tints were applied and recorded.
            if (savedColors != null)
            {
                viewCon.ColorEvent += new ViewCon.voidPar0(OnColorEvent);
            }

            string errorText = "";
            // Highlights Fix when CountErrors reports at least one error across the nodes.
            if (NodeSelectionForm.CountErrors(nodes.ToList(), out errorText) > 0)
            {
                btnFix.BackColor = Color.ForestGreen;
                btnFix.ForeColor = Color.White;
            }
        }

        private void btn_全查_Click(object a, EventArgs b)
        {
            if (viewCon.GetErrorCout2() != 0)
            {
                MessageBox.Show(StringTable.StringTable.GetStringByToken(17842));
            }
        }

        private void btnRefresh_Click(object a, EventArgs b)
        {
            SkyGIS.o.RunCmdT_One(new CmdFun(RefreshInDocument));
        }

        private void btnFix_Click(object a, EventArgs b)
        {
            // The dialog receives this list, and every node in the list then runs its RunXF fix
            // once the dialog is accepted.
            List<NodeItem> errorNodes = nodes.ToList();
            NodeSelectionForm form = new NodeSelectionForm(errorNodes);
            form.ShowDialog();
            if (!form.Accepted)
            {
                return;
            }
            SkyGIS.o.RunCmdT_One(new CmdFun(x => TransactionHost.读写(new TransactionHost.ReadWriteFunction(t =>
            {
                foreach (NodeItem node in errorNodes)
                {
                    node.RunXF();
                }
                // The window is closed before the rebuild because RefreshErrors opens a new one.
                viewCon.Winx.Close();
                RefreshErrors(false);
            }))));
        }

        /// <summary>
        /// Only placeholder buttons are made here. RefreshErrors must run before any handler uses
        /// viewCon or nodes.
        /// </summary>
        public ErrorReviewForm()
        {
            btnFix = new Button();
            btnRefresh = new Button();
            btnCheckAll = new Button();
        }

        void OnColorEvent()
        {
            SkyGIS.o.RunCmdT_One(new CmdFun(RestoreColors));
        }

        /// <summary>
        /// Writes each saved colour back and skips entities that can no longer be opened. The list
        /// is kept, so a later restore reapplies the same colours.
        /// </summary>
        void RestoreColors(object a)
        {
            foreach (EntityBinding c in savedColors)
            {
                Entity en = SkyGIS.o.GetEn_(c.TargetId, OpenMode.ForWrite);
                if (en == null)
                {
                    continue;
                }
                en.ColorIndex = c.Ordinal;
            }
        }

        void RefreshInDocument(object a)
        {
            TransactionHost.读写(new TransactionHost.ReadWriteFunction(ReloadErrors));
        }

        private void ReloadErrors(事务存取 a)
        {
            // Detaches the handler from the current button before RefreshErrors replaces it with a
            // new one.
            btnRefresh.Click -= new EventHandler(btnRefresh_Click);
            viewCon.Winx.Close();
            RefreshErrors(false);
        }
    }

}
