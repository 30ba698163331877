/*
 * Handles keyboard and mouse input on the attribute grid and applies bulk edits to labelled CAD
 * entities. Arrow keys, WASD and Enter move the active cell, and Ctrl or Ctrl+Alt combinations
 * call the owning panel's copy, paste, edit, help and clear actions. Left clicks collapse the
 * selection to the active cell, and right clicks open the context menu. CellSelectionState
 * restores a saved active cell and region, EntityValueWriter writes one computed value into
 * matching labels, and LabelCreator stamps a name and code onto entities and rebuilds their floor
 * text. Each helper reads public fields that must be set before its method runs.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;
using CoreSYS2;
using SourceGrid;
using RalvoDor;
using Autodesk.AutoCAD.Runtime;
using SkyGIS;
using Autodesk.AutoCAD.EditorInput;
using CadLabeling;
using FieldData;
using CadNoteValidation;

namespace App.Grid {
    internal partial class AttributeGridPanel: UserControl {
        private sealed partial class GridInputHandler {
            internal void OnKeyDown(object sender, KeyEventArgs e)
            {
                Position position = Host.Grid.Selection.ActivePosition;
                // A row of -1 means there is no active cell, so every shortcut, including copy and
                // delete, is ignored.
                if (position.Row == -1)
                {
                    return;
                }
                // The checks are separate ifs with no modifier test, so Enter and Down both move
                // one row down, and Ctrl+S also moves the cell down before the other shortcuts are
                // checked.
                if (e.KeyCode == Keys.Return)
                {
                    Host.Grid.Selection.MoveActiveCell(1, 0);
                }
                if (e.KeyCode == Keys.Left || e.KeyCode == Keys.A)
                {
                    Host.Grid.Selection.MoveActiveCell(0, -1);
                }
                if (e.KeyCode == Keys.Right || e.KeyCode == Keys.D)
                {
                    Host.Grid.Selection.MoveActiveCell(0, 1);
                }
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.W)
                {
                    Host.Grid.Selection.MoveActiveCell(-1, 0);
                }
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.S)
                {
                    Host.Grid.Selection.MoveActiveCell(1, 0);
                }
                Host.Grid.Refresh();
                // Ctrl+Alt+C meets both this test and the next one, so BuildSelectionText runs
                // with false and then with true.
                if (e.Control && e.KeyCode == Keys.C)
                {
                    Host.BuildSelectionText(false);
                }
                if (e.Control && e.Alt && e.KeyCode == Keys.C)
                {
                    Host.BuildSelectionText(true);
                }
                // Ctrl+Alt+Q also meets the plain Ctrl+Q test below, so ShowSteepHelp runs first
                // and OnHelpClicked runs after it.
                if (e.Control && e.Alt && e.KeyCode == Keys.Q)
                {
                    Host.ShowSteepHelp(null, null);
                }
                if (e.Control && e.KeyCode == Keys.V)
                {
                    Host.PasteCells(null, null);
                }
                if (e.Control && e.KeyCode == Keys.G)
                {
                    Host.OnEditSelectedClick(null, null);
                }
                if (e.Control && e.KeyCode == Keys.Q)
                {
                    Host.OnHelpClicked(null, null);
                }
                // Delete clears the selected cells by writing an empty string through the same
                // path used for typed text.
                if (e.KeyCode == Keys.Delete)
                {
                    Host.ApplyTextToSelection("", false, false, false);
                }
            }

            internal void OnMouseDown(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                // A Ctrl+click is left to the grid so it can add to the existing selection.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    return;
                }
                // Each selected range is deselected, and then only the active cell is selected, so
                // a plain left click leaves a single-cell selection.
                foreach (Range range2 in Host.Grid.Selection.GetSelectionRegion())
                {
                    Host.Grid.Selection.SelectRange(range2, false);
                }
                Range range = new Range(Host.Grid.Selection.ActivePosition);
                Host.Grid.Selection.SelectRange(range, true);
            }

            internal void OnMouseUp(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }
                // These menu items are shown only while Host.isRefreshing is true. The flag is
                // reset below, so they appear for one menu opening per time it is set.
                Host.ViewHiddenMenuItem.Visible = Host.isRefreshing;
                Host.ViewOrderMenuItem.Visible = Host.isRefreshing;
                Host.LocateMenuItem.Visible = Host.isRefreshing;
                Host.ViewSeparator.Visible = Host.isRefreshing;
                // When isOneRead is set, these items stay hidden whatever the flag was.
                if (isOneRead)
                {
                    Host.ViewHiddenMenuItem.Visible = false;
                    Host.LocateMenuItem.Visible = false;
                    Host.ViewOrderMenuItem.Visible = false;
                    Host.ViewSeparator.Visible = false;
                }
                Host.isRefreshing = false;
                Host.GridContextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        /// <summary>
        /// Holds a saved active cell and selected region. Owner, curPoint and SelectedRegion must
        /// be set before ApplySelection is called.
        /// </summary>
        private sealed class CellSelectionState {
            public Position curPoint;
            public RangeRegion SelectedRegion;
            public AttributeGridPanel Owner;

            internal void ApplySelection()
            {
                // The handler is detached so that moving the cell and selecting each range do not
                // raise HandleMainSelectionChanged. It is reattached afterwards, and
                // RefreshSelection runs once at the end.
                Owner.Grid.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(Owner.HandleMainSelectionChanged);
                // MoveActiveCell takes offsets, not coordinates. For example, active (2,1) and
                // target (5,3) give a move of (3,2).
                Owner.Grid.Selection.MoveActiveCell(curPoint.Row - Owner.Grid.Selection.ActivePosition.Row, curPoint.Column - Owner.Grid.Selection.ActivePosition.Column);
                // Ranges are added to whatever is already selected, because nothing is cleared
                // first.
                foreach (Range range in SelectedRegion)
                {
                    Owner.Grid.Selection.SelectRange(range, true);
                }
                Owner.Grid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Owner.HandleMainSelectionChanged);
                Owner.RefreshSelection();
            }
        }

        private sealed class EntityValueWriter {
            public List<ObjectId> fwids;
            public List<CadLabelTag> 实例化对象;
            public AttributeGridPanel Owner;

            /// <summary>
            /// The text is computed once from fwids. A null result stops the method before any tag
            /// is touched.
            /// </summary>
            internal void WriteValues(object t)
            {
                string text = RalvoDor.矢量化.CustomBuildingArea_(fwids);
                if (text == null)
                {
                    return;
                }
                foreach (CadLabelTag labelTag in 实例化对象)
                {
                    foreach (DataLabel dataLabel in labelTag.LabOp.dats)
                    {
                        // Every data label with a matching name gets the text, not only the first
                        // one found.
                        if (dataLabel.name == StringTable.StringTable.GetStringByToken(29844))
                        {
                            dataLabel.value = text;
                        }
                    }
                    foreach (DataFieldItem dataFieldItem in labelTag.Fields)
                    {
                        // Cells are refreshed for all of the tag's fields, even when no label
                        // matched.
                        Owner.RefreshCellOnUi(dataFieldItem.DefaultObject as SourceGrid.Cells.Cell, true);
                    }
                }
            }
        }

        private sealed partial class LabelCreator
        {
            /// <summary>
            /// For each tag, this sets the name label, refreshes its cells, writes the code to its
            /// entity and then replaces its floor text label.
            /// </summary>
            internal void CreateLabels(object t)
            {
                using (List<CadLabelTag>.Enumerator enumerator = this.实例化对象.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        // A new context is made for each tag so the WriteLabel callback below sees
                        // that tag and its own FloorCode.
                        AttributeGridPanel.LabelContext context = new AttributeGridPanel.LabelContext();
                        context.Accessors = this;
                        context.Item = enumerator.Current;
                        foreach (DataLabel dataLabel in context.Item.LabOp.dats)
                        {
                            if (StringEquals(dataLabel.name, StringTable.StringTable.GetStringByToken(29978)))
                            {
                                dataLabel.value = this.name;
                            }
                        }
                        foreach (DataFieldItem dataFieldItem in context.Item.Fields)
                        {
                            this.Owner.RefreshCellOnUi(dataFieldItem.DefaultObject as SourceGrid.Cells.Cell, true);
                        }
                        // The code is written and saved only when the entity opened for write is
                        // not null.
                        DBObject en_ = SkyGIS.o.GetEn_(GetObjectId(context.Item.Dat.zd.db), OpenMode.ForWrite);
                        if (IsNotSameWrapper(en_, null))
                        {
                            ObjZD objZD = new ObjZD(en_);
                            objZD.SetZDvalue(StringTable.StringTable.GetStringByToken(84316), this.code, false, false, CADCode.NotSetting);
                            SaveZdData(objZD);
                        }
                        // With an empty FloorText, the tag keeps its floor labels unchanged.
                        if (StringEquals(this.FloorText, ""))
                        {
                            continue;
                        }
                        List<ObjDat> objRefObjDats = context.Item.Dat.body.GetObjRefObjDats(new string[]
                            {
                            StringTable.StringTable.GetStringByToken(16684)
                            });
                        // A single existing label with the same text is kept. With zero, two or
                        // more labels, or different text, all are deleted and a new one is
                        // created.
                        if (objRefObjDats.Count == 1 && StringEquals(objRefObjDats[0].zd.Text, this.FloorText))
                        {
                            continue;
                        }
                        foreach (ObjDat objDat in objRefObjDats)
                        {
                            DeleteObject(objDat);
                        }
                        // A floor code equal to the table string is treated as empty.
                        context.FloorCode = context.Item.Dat.zd.CASS码楼层;
                        if (context.FloorCode == StringTable.StringTable.GetStringByToken(3556))
                        {
                            context.FloorCode = "";
                        }
                        // The new text is filled by context.WriteLabel and then moved so its box
                        // centre sits on the centroid of the tag's geometry.
                        ObjDat objDat2 = ObjDat.CreateDBText(new ObjDat.SetFun1(context.WriteLabel));
                        MoveEntityToPoint(GetEntity(objDat2), objDat2.ver.box.CenV3d, GetCentroid(context.Item.Dat.ver), false);
                        // A composite floor text is split only when there is a floor code.
                        if (context.FloorCode != "")
                        {
                            CadNoteValidation.BuildingNoteChecker.SplitCompositeText(objDat2);
                        }
                    }
                }
            }

            /// <summary>
            /// Tags to process; they must be set before CreateLabels runs.
            /// </summary>
            public List<CadLabelTag> 实例化对象;

            /// <summary>
            /// Written into each matching data label.
            /// </summary>
            public string name;

            /// <summary>
            /// Written into each tag's entity field.
            /// </summary>
            public string code;

            /// <summary>
            /// Target floor label text; an empty value skips the floor step.
            /// </summary>
            public string FloorText;

            public AttributeGridPanel Owner;
        }
    }
}
