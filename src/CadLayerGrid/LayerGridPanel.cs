/*
 * Keeps a list of allocation records, each holding a key, an amount text and a label, and shows
 * them as rows of a three-column grid on the panel's preview grid. RebuildGrid redraws the grid
 * from Entries and looks up each key in the KEY field of the main and annex objects of the
 * building found for the current parcel, showing that object's floor name in place of the raw key.
 * Finishing an edit in the value column writes every row back into its record.
 * ApplyLayerVisibility sets which floor objects are visible, lets the user pick objects, adds a
 * record for each new key and rebuilds the grid. Serialize and DeserializeEntries turn the list
 * into text and back using the two separator characters, and Attach must run first because the
 * other instance methods read Form, cad配置 and Session.
 */
using Allocation;
using App.Allocation;
using BuildingAreaReports;
using BuildingFloors;
using BuildingFloors2;
using BuildingModel;
using CadLayerPanel;
using LandParcels;
using PropertyAreas;
using SkyGIS.Engine.CadDatOp;
using Telemetry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CadLayerGrid
{
    internal class LayerGridPanel
    {
        /// <summary>
        /// Order matters: Entries[i] is shown in grid row i + 1 and is written out in this order by
        /// SerializeEntries.
        /// </summary>
        public List<AllocationRecord> Entries = new List<AllocationRecord>();

        /// <summary>
        /// Joins the fields inside one record, while LineSeparator joins records. A Remark,
        /// AmountText or Label holding either character would be split at that point on reload.
        /// Both are static and writable, so changing them changes the format for every instance.
        /// </summary>
        public static char FieldSeparator = '↙';
        public static char LineSeparator = '↘';

        public LayerPanelView Form;
        private SensorReading cad配置;
        public AllocationSettings Session;

        /// <summary>
        /// Both views are created together on the first RebuildGrid and then reused by every later
        /// rebuild.
        /// </summary>
        private SourceGrid.Cells.Views.Cell viewreadonly = null;
        private SourceGrid.Cells.Views.Cell viewinput = null;

        /// <summary>
        /// Stores the view, configuration and session, then builds the grid straight away, so these
        /// three must be set before the first draw.
        /// </summary>
        public void Attach(LayerPanelView myFrom, SensorReading myCad, AllocationSettings session)
        {
            Form = myFrom;

            cad配置 = myCad;

            Session = session;

            RebuildGrid(null);
        }

        /// <summary>
        /// Clears the grid and rebuilds it from Entries. When obj is given, the row holding that
        /// same record instance (compared by reference) is selected; when it is null, the first row
        /// is selected if there is one.
        /// </summary>
        public void RebuildGrid(AllocationRecord obj = null)
        {
            SourceGrid.Grid grid;

            Form.HostPanel.SetRightGridEvents(true);

            if (viewinput == null)
            {
                viewinput = new SourceGrid.Cells.Views.Cell();

                viewreadonly = new SourceGrid.Cells.Views.Cell();
                viewreadonly.ForeColor = System.Drawing.Color.Red;
                viewreadonly.BackColor = System.Drawing.Color.LightPink;
            }

            grid = Form.HostPanel.PreviewGrid;
            grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            grid.FixedRows = 1;
            grid.FixedColumns = 1;

            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.Selection.EnableMultiSelection = true;

            grid.Font = new System.Drawing.Font("SimHei", 9);

            // Shrinking to zero first drops every existing cell, so no rows are left over from a
            // longer list. The grid is then sized to one header row plus one row per record in
            // three columns, so 2 records give 3 rows.
            grid.Redim(0, 0);
            grid.Redim(Entries.Count + 1, 3);
            grid.Tag = this;

            SourceGrid.Cells.Header numHeader = new SourceGrid.Cells.Header("序号");
            grid[0, 0] = numHeader;

            SourceGrid.Cells.Header keyHeader = new SourceGrid.Cells.Header("KEY");
            SourceGrid.Cells.Header valHeader = new SourceGrid.Cells.Header("诀切");
            grid[0, 1] = keyHeader;
            grid[0, 2] = valHeader;

            // One editor is shared by all value cells. Its Validated handler saves the whole grid,
            // not only the edited cell.
            SourceGrid.Cells.Editors.TextBox editorb = new SourceGrid.Cells.Editors.TextBox(typeof(string));

            editorb.Validated += new SourceGrid.CellContextEventHandler(Editor_Validated);

            // The selection label is shown only while the list is empty.
            if (Entries.Count != 0)
            {
                Form.HostPanel.SelectionLabel.Visible = false;
            }
            else
            {
                Form.HostPanel.SelectionLabel.Visible = true;
            }

            BuildingModel2 zObj;

            // This is null when no building of the current parcel matches; every key column then
            // shows the raw Remark.
            zObj = 定制图库获取当前理维数据();

            for (int i = 0; i < Entries.Count; i++)
            {
                int row = i + 1;
                SourceGrid.Cells.Header num = new SourceGrid.Cells.Header(row.ToString());
                // The row header carries the record itself. GetSelectedCell and SaveFileData_ read
                // it back from column 0 to map a row to its record.
                num.Tag = Entries[i];

                SourceGrid.Cells.Cell fcode, fval;
                fcode = new SourceGrid.Cells.Cell(Entries[i].Remark);
                // The Tag keeps the raw key even when the displayed Value is later swapped for a
                // floor name. Because SaveFileData_ reads the Tag, the floor name never replaces
                // the stored key.
                fcode.Tag = Entries[i].Remark;

                fval = new SourceGrid.Cells.Cell(Entries[i].AmountText);

                fval.Editor = editorb;

                fval.View = viewinput;

                if (zObj != null)
                {
                    ObjDat outobj = null;
                    string val = "";

                    // Each group checks its main building first, and a match there ends the whole
                    // search. A match in an annex ends only the annex loop, so later groups are
                    // still searched and a later match replaces outobj and val.
                    foreach (BuildingGroup gGpgI in zObj.Entries)
                    {
                        if (gGpgI.MainBuilding.BuildingObject.zd.GetZDvalue("KEY", "", CADCode.UInt返回Str) == Entries[i].Remark)
                        {
                            outobj = gGpgI.MainBuilding.BuildingObject;

                            val = (string)gGpgI.MainBuilding.GetFloorName(Session.ParseCount());

                            break;
                        }

                        foreach (FloorAreaReport tf in gGpgI.Annexes)
                        {
                            if (tf.SourceObj.zd.GetZDvalue("KEY", "", CADCode.UInt返回Str) == Entries[i].Remark)
                            {
                                outobj = tf.SourceObj;

                                val = tf.GetFloorName(Session.ParseCount());

                                break;
                            }
                        }
                    }

                    // Only a matched object changes the row: the key cell shows its floor name and
                    // the value cell's Tag holds the object.
                    if (outobj != null)
                    {
                        fcode.Value = val;
                        fval.Tag = outobj;
                    }
                }

                grid[row, 0] = num;

                grid[row, 1] = fcode;

                grid[row, 2] = fval;

                if (obj != null && obj == Entries[i])
                {
                    grid.Selection.SelectRow(row, true);
                }
            }

            grid.AutoSizeCells();

            grid.AutoSizeCells();
            // The first row is selected by default only when no record was requested.
            if (Entries.Count >= 1 && obj == null)
            {
                grid.Selection.SelectRow(1, true);
            }

            OnRangeRegionChanged(null, null);
        }

        public void OnRangeRegionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
        }

        private void Editor_Validated(object sender, SourceGrid.CellContextEventArgs e)
        {
            SaveFileData_();
        }

        /// <summary>
        /// Walks every row after the header and copies the key from the key cell's Tag and the
        /// amount from the value cell's Value into the record held in column 0. Null values become
        /// "" through ToText. It then marks the current target's editor as loaded.
        /// </summary>
        private void SaveFileData_()
        {
            SourceGrid.Grid grid;

            grid = Form.HostPanel.PreviewGrid;

            for (int i = 1; i < grid.Rows.Count; ++i)
            {
                AllocationRecord val = grid[i, 0].Tag as AllocationRecord;
                val.Remark = ToText(grid[i, 1].Tag);
                val.AmountText = ToText(grid[i, 2].Value);
            }

            Form.CurrentTarget.Editor.IsLoaded = true;
        }

        private string ToText(object value)
        {
            if (value == null)
            {
                return "";
            }
            return value.ToString();
        }

        /// <summary>
        /// Returns the first building of the current target whose ResolveScriptValue equals
        /// cad配置.Label, or null when none does. Form.CurrentTarget.Source is expected to be a
        /// ParcelBuilding; otherwise the as cast gives null and the loop throws.
        /// </summary>
        private BuildingModel2 定制图库获取当前理维数据()
        {
            foreach (BuildingModel2 zObj in (Form.CurrentTarget.Source as ParcelBuilding).Buildings)
            {
                if (zObj.ResolveScriptValue() == cad配置.Label)
                {
                    return zObj;
                }
            }
            return null;
        }

        public void ApplyLayerVisibility()
        {
            // The loaded flag is set before the lookup, so it stays set even when no building is
            // found and the method returns early.
            Form.CurrentTarget.Editor.IsLoaded = true;

            BuildingModel2 zObj = 定制图库获取当前理维数据();

            if (zObj == null)
            {
                System.Windows.Forms.MessageBox.Show("未找到当前地块的建筑数据");
                return;
            }

            // The layer list holds each configured name plus the same name with "-Virtual" added,
            // so "A" gives both "A" and "A-Virtual".
            List<string> visLays = new List<string>();

            visLays.AddRange(RalvoDor.AppHost.AppContext.layer_fw);

            var layerTmp = new List<string>();

            foreach (string i in visLays)
            {
                layerTmp.Add(i + "-Virtual");
            }

            visLays.AddRange(layerTmp);

            // First hides every entity on those layers. Then, for the session count, it shows each
            // main building or annex whose floor range includes that count and whose formula for
            // it is not flagged 是否镂空. For each such object it shows the layer objects on the
            // object's own layer, its first child object and each of its bodies, which are opened
            // for write.
            SkyGIS.o.ObjMangFunction showFloors = delegate(object t)
            {
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity item in SkyGIS.o.d.layer.GetLayerEndID(visLays.ToArray()))
                {
                    item.Visible = false;
                }

                foreach (BuildingGroup k in zObj.Entries)
                {
                    if (k.MainBuilding.IsFloorWithinCounts(Session.ParseCount())
                        && !k.MainBuilding.GetOrCreateFloorSet().GetFormula(Session.ParseCount()).是否镂空)
                    {
                        foreach (ObjDat entity in k.MainBuilding.BuildingObject.body.GetObjRef("图层").objs)
                        {
                            if (entity.layerName == k.MainBuilding.BuildingObject.en.Layer)
                            {
                                entity.en.Visible = true;
                            }
                        }

                        ObjDat enLayer = BuildingFloorModel.GetFirstChildObject(k.MainBuilding.BuildingObject);

                        if (enLayer != null)
                        {
                            enLayer.en.Visible = true;
                        }

                        k.MainBuilding.BuildingObject.ForBody((body, par) =>
                        {
                            var en = SkyGIS.o.GetEn_(body.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                            if (en != null)
                            {
                                en.Visible = true;
                            }
                        });
                    }

                    foreach (FloorAreaReport item in k.Annexes)
                    {
                        if (item.IsFloorWithinBounds(Session.ParseCount())
                            && !item.GetAreaCalculator().GetFormula(Session.ParseCount()).是否镂空)
                        {
                            foreach (ObjDat entity in item.SourceObj.body.GetObjRef("图层").objs)
                            {
                                if (entity.layerName == item.SourceObj.en.Layer)
                                {
                                    entity.en.Visible = true;
                                }
                            }

                            ObjDat enLayer = BuildingFloorModel.GetFirstChildObject(item.SourceObj);

                            if (enLayer != null)
                            {
                                enLayer.en.Visible = true;
                            }

                            item.SourceObj.ForBody((body, par) =>
                            {
                                var en = SkyGIS.o.GetEn_(body.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);

                                if (en != null)
                                {
                                    en.Visible = true;
                                }
                            });
                        }
                    }
                }
            };

            // Saves the names of layers that are not off, so the same SetLayerVis call can be
            // repeated with that list once the selection is done. The panel is disabled while the
            // user picks objects, so the grid cannot be edited mid-pick.
            SkyGIS.o.ObjMangFunction collect = delegate(object t)
            {
                List<string> returnl = new List<string>();

                foreach (LanriNex.Engine.Exp.Layer x in SkyGIS.o.d.layer.layers)
                {
                    if (x.IsOff)
                        continue;
                    returnl.Add(x.Name);
                }

                SkyGIS.o.d.layer.SetLayerVis(false, visLays, "", "", "", "");

                Form.HostPanel.Enabled = false;

                var dmas = SkyGIS.o.e.sel.SelectObjs("转入Layer");

                Form.HostPanel.Enabled = true;

                SkyGIS.o.d.layer.SetLayerVis(false, returnl, "", "", "", "");

                // An empty pick only prints a message. The entities are still shown again and the
                // grid is still rebuilt, with no new row selected.
                if (dmas.Count == 0)
                {
                    SkyGIS.o.e.sel.OutMsg("当前无有效栏图范围");
                }

                // Shows again the entities that showFloors hid on the listed layers.
                foreach (Autodesk.AutoCAD.DatabaseServices.Entity item in SkyGIS.o.d.layer.GetLayerEndID(visLays.ToArray()))
                {
                    item.Visible = true;
                }

                List<ObjDat> okObjs = new List<ObjDat>();

                // Each picked id is compared by OldId against every body of every object in the
                // building. An object is added once per match, so it can appear several times
                // before the next step.
                foreach (var id in dmas)
                {
                    foreach (BuildingGroup xObj in zObj.Entries)
                    {
                        foreach (ObjDat ljzObj in xObj.GetAllObjects())
                        {
                            ljzObj.ForBody((body, par) =>
                            {
                                if (body.en.Id.OldId == id.OldId)
                                {
                                    okObjs.Add(ljzObj);
                                }
                            });
                        }
                    }
                }

                okObjs = RalvoDor.DatServices.sc删除重复<ObjDat>(okObjs, x => x);

                AllocationRecord corobj = null;

                foreach (ObjDat h in okObjs)
                {
                    // An object without a key gets a new GUID, which is saved at once so that
                    // RebuildGrid can later match the row back to this object.
                    ZDdat ti = h.zd.GetZDdat("KEY", true);

                    if (ti.value == null || ti.value.Trim() == "")
                    {
                        ti.value = Guid.NewGuid().ToString();

                        h.zd.SaveObjZD_();
                    }

                    // Objects whose key already has a record are skipped, so picking the same
                    // object again adds no duplicate row.
                    if (Entries.Where(x => x.Remark == ti.value).Count() != 0)
                    {
                        continue;
                    }

                    corobj = new AllocationRecord();

                    corobj.Remark = ti.value;

                    corobj.AmountText = "地图编号";

                    Entries.Add(corobj);
                }

                // corobj is the last record added, so its row is selected. If nothing was added it
                // is null and the first row is selected instead.
                RebuildGrid(corobj);
            };

            // showFloors runs now, while collect is queued through AddFunOne and runs separately
            // afterwards.
            SkyGIS.o.LockCAD_t(showFloors, true, true);

            SkyGIS.o.e.eve.sRun.AddFunOne(() =>
            {
                SkyGIS.o.LockCAD_t(collect, true, true);
            }, 100);
        }

        /// <summary>
        /// Removes the record of the selected row and reselects a nearby row. The row index is read
        /// before RebuildGrid because the rebuild replaces every cell. For example, deleting row 3
        /// of 3 leaves 3 grid rows, so the index is clamped to 2. When the list becomes empty the
        /// index falls to 0 and nothing is reselected.
        /// </summary>
        public void DeleteSelectedRow()
        {
            SourceGrid.Grid grid = Form.HostPanel.PreviewGrid;
            SourceGrid.Cells.ICell cell;

            object selected = GetSelectedCell(grid, out cell);

            if (selected == null)
            {
                return;
            }

            AllocationRecord record = selected as AllocationRecord;

            if (record == null)
            {
                return;
            }

            Entries.Remove(record);

            int row = cell.Row.Index;

            Form.CurrentTarget.Editor.IsLoaded = true;

            RebuildGrid(null);

            if (row >= grid.RowsCount)
            {
                row = grid.RowsCount - 1;
            }

            if (row <= 0)
            {
                return;
            }

            grid.Selection.ResetSelection(false);
            grid.Selection.SelectRow(row, true);
        }

        /// <summary>
        /// Uses only the first position of the first selection range. It returns the column-0 Tag
        /// of that row, normally the row's record, and hands back the column-0 cell through
        /// headerCell; when nothing is selected it returns null.
        /// </summary>
        public static object GetSelectedCell(SourceGrid.Grid grid, out SourceGrid.Cells.ICell headerCell)
        {
            SourceGrid.Cells.Cell cell = null;

            headerCell = null;

            foreach (SourceGrid.Range range in grid.Selection.GetSelectionRegion())
            {
                SourceGrid.PositionCollection positions = range.GetCellsPositions();

                cell = grid[positions[0]] as SourceGrid.Cells.Cell;

                break;
            }

            if (cell == null)
            {
                return null;
            }

            headerCell = grid[cell.Row.Index, 0];

            return grid[cell.Row.Index, 0].Tag;
        }

        public string Serialize()
        {
            return SerializeEntries(this);
        }

        /// <summary>
        /// Each record is written as Remark, AmountText and Label joined by FieldSeparator, and
        /// records are joined by LineSeparator with none after the last. Two records ("k1","5","a")
        /// and ("k2","7",null) give "k1↙5↙a↘k2↙7↙". An empty list gives "".
        /// </summary>
        public static string SerializeEntries(LayerGridPanel panel)
        {
            string returnStr = "";

            for (int i = 0; i < panel.Entries.Count; i++)
            {
                string lineEnd = LineSeparator.ToString();

                if (i == panel.Entries.Count - 1)
                {
                    lineEnd = "";
                }

                returnStr += string.Format("{0}{1}{2}{3}{4}{5}",
                    panel.Entries[i].Remark, FieldSeparator, panel.Entries[i].AmountText, FieldSeparator, panel.Entries[i].Label, lineEnd);
            }

            return returnStr;
        }

        /// <summary>
        /// Builds a new panel that is not attached, so it can only be used to carry Entries. Pieces
        /// with fewer than two fields are skipped, so empty text gives an empty list. Label is set
        /// only when a third field exists, any further fields are ignored, and a null Label saved
        /// as "" comes back as "".
        /// </summary>
        public static LayerGridPanel DeserializeEntries(string text)
        {
            LayerGridPanel tmp = new LayerGridPanel();

            string[] tmp_ = text.Split(LineSeparator);

            for (int i = 0; i < tmp_.Length; ++i)
            {
                string[] istr = tmp_[i].Split(FieldSeparator);

                if (istr.Length < 2)
                    continue;

                AllocationRecord val = new AllocationRecord();

                val.Remark = istr[0];
                val.AmountText = istr[1];
                if (istr.Length >= 3)
                {
                    val.Label = istr[2];
                }

                tmp.Entries.Add(val);
            }

            return tmp;
        }
    }
}
