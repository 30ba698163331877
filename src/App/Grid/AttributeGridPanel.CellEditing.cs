/*
 * Handles the attribute grid's export, import, edit, reset and copy commands, and stores
 * boundary-line tag text in an object's extended data. Export and import change the shared flag
 * RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成, run RefreshData, and pass it a delegate that puts
 * the old value back. Edits go through ApplyTextToSelection, which writes to each editable tagged
 * cell in the selection and then redraws the changed cells. ValidateLoopTags and SaveLoopTags
 * build one text line per tagged boundary line, store it under a SegmentIndex key, add an entry
 * through AddDefaultEntry and then save with SaveObjZD_.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;
using SegmentIndexing;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        void OnExportClick(object a, EventArgs b)
        {
            // The current flag value is saved so that the delegate can restore it after
            // RefreshData, which runs with the flag forced to true.
            bool back = RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成;

            RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成 = true;

            ActionHandler beo
                = delegate ()
                {
                    RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成 = back;

                };

            RefreshData(true, false, beo);

        }
        void OnImportClick(object a, EventArgs b)
        {

            // This mirrors OnExportClick, but the flag is forced to false during the refresh.
            bool back = RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成;
            RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成 = false;
            ActionHandler bep = delegate ()
            {
                RalvoDor.AppHost.AppContext.sz禁用耗时字段属性自动生成 = back;

            };

            RefreshData(true, false, bep);


        }
        /// <summary>
        /// Cuts the string into pieces of 250 characters, and the last piece may be shorter. For
        /// example, 600 characters give pieces of 250, 250 and 100. An empty string gives an empty
        /// list.
        /// </summary>
        private List<string> SplitIntoChunks(string s)
        {
            List<string> r = new List<string> ();
            int i = 0;
            while ( i < s.Length )
            {
                int len = 250;
                if (i + len > s.Length)
                {
                    len = s.Length - i;
                }
                string vvv = s.Substring(i, len);
                r.Add(vvv);
                i += len;
            }
            return r;
        }

        /// <summary>
        /// Stores lx in v's extended data as pieces of 250 characters. Piece 0 goes under colname,
        /// and piece k goes under colname plus the token-24892 separator plus k. For example, a
        /// text of 600 characters is written to colname, colname+sep+"1" and colname+sep+"2".
        /// </summary>
        public static void WriteTagValues(SkyGIS.Engine.CadDatOp.ObjDat v, string lx, string colname)
        {

                List<string> ll = new List<string>();
                int i = 0;
                while (i < lx.Length)
                {
                    int len = 250;
                    if (i + len > lx.Length)
                    {
                        len = lx.Length - i;
                    }
                    string vvv = lx.Substring(i, len);
                    ll.Add(vvv);
                    i += len;
                }

                // The pieces are joined again and compared with lx, and a message box is shown if
                // they differ.
                string joined = "";
                foreach (string part in ll)
                {
                    joined += part;
                }

                if (joined != lx)
                {

                    MessageBox.Show("没有完全清理地物询问拓展属性。");

                }

                // All earlier entries for this column, including numbered continuation entries,
                // are emptied before writing. If the old value had more pieces than the new one,
                // the extra entries remain but hold "".
                for (int k = 0; k < v.zd.xdat.Count; k++)
                {

                    if (v.zd.xdat[(k)].name == colname || v.zd.xdat[(k)].name.StartsWith(colname + StringTable.StringTable.GetStringByToken(24892)))
                    {
                        v.zd.xdat[(k)].value = "";
                    }

                }

                for (int k = 0; k < ll.Count; k++)
                {
                    string newn = colname;
                    if (k > 0)
                    {
                        newn = colname + StringTable.StringTable.GetStringByToken(24892) + k.ToString();
                    }

                    ((SkyGIS.Engine.CadDatOp.ZDdat)GetNamedZdData(v.zd, newn, true, SkyGIS.Engine.CadDatOp.CADCode.CODE_扩展数据, false)).value = ll[k];

                }

        }

        /// <summary>
        /// GetZdData is called and its result is not used. Add then appends a new coordinate-type
        /// entry at the origin under SegmentIndex.FirstKey every time, without checking whether one
        /// exists already.
        /// </summary>
        public static void AddDefaultEntry(SkyGIS.Engine.CadDatOp.ObjDat v)
        {
            GetZdData(v.zd, SegmentIndex.FirstKey, false);
            v.zd.xdat.Add(new SkyGIS.Engine.CadDatOp.ZDdat(SegmentIndex.FirstKey, SkyGIS.Engine.CadDatOp.CADCode.CODE_扩展数据坐标, new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0)));

        }

        bool ValidateLoopTags(SkyGIS.Engine.CadDatOp.ObjDat v)
        {

            List<string> rr = new List<string>();
            for (int i = 0; i < v.ver.四至.lines.Count; i++)
            {
                V3dLine a = null, b = null;
                if (i == 0)
                {
                    a = v.ver.四至.lines[v.ver.四至.lines.Count - 1];

                }
                else
                {

                    a = v.ver.四至.lines[i - 1];
                }
                b = null;
                if (i == v.ver.四至.lines.Count - 1)
                {
                    b = v.ver.四至.lines[0];
                }
                else
                {
                    b = v.ver.四至.lines[i + 1];
                }


                V3dLine t = v.ver.四至.lines[i];

                if (t.tagText != null && t.tagText.Trim() != "")
                {


                    rr.Add(t.tagText + string.Format(":({0},{1})->({2},{3})", a.p1.x, a.p1.y, b.p2.x, b.p2.y));
                }
            }

            // If no line has a tag, which includes a boundary with no lines, nothing is written
            // and the method returns true without saving.
            if (rr.Count != 0)
            {

                string s = CoreSYS.ListHelper.ListToText<string>(rr, "\n", "");
                // The joined text goes to SegmentIndex.ThirdKey through SetDatAttribute. The
                // method's result is whatever SaveObjZD_ returns.
                SetDatAttribute(v, s, SegmentIndex.ThirdKey);
                AddDefaultEntry(v);

                return v.zd.SaveObjZD_();

            }

            return true;

        }

        /// <summary>
        /// Works like ValidateLoopTags, but it reads the tag of each line's start point,
        /// p1.tagText. It skips lines whose p1.tem共点队列 is empty and writes in 250-character pieces
        /// under SegmentIndex.SecondKey through WriteTagValues.
        /// </summary>
        bool SaveLoopTags(SkyGIS.Engine.CadDatOp.ObjDat v)
        {

            V3dLine a = null, b = null;
            List<string> rr = new List<string>();

            string tt = null;

            for (int i = 0; i < v.ver.四至.lines.Count; i++)
            {

                if (i == 0)
                {
                    a = v.ver.四至.lines[v.ver.四至.lines.Count - 1];

                }
                else
                {

                    a = v.ver.四至.lines[i - 1];
                }
                b = null;
                if (i == v.ver.四至.lines.Count - 1)
                {
                    b = v.ver.四至.lines[0];
                }
                else
                {
                    b = v.ver.四至.lines[i + 1];
                }


                V3dLine t = v.ver.四至.lines[i];
                if (t.p1.tem共点队列.Count == 0)
                {
                    continue;
                }

                if (t.p1.tagText != null && t.p1.tagText.Trim() != "")
                {
                    rr.Add(t.p1.tagText + string.Format(":({0},{1})->({2},{3})", a.p1.x, a.p1.y, b.p2.x, b.p2.y));
                }
            }

            if (rr.Count != 0)
            {

                tt = CoreSYS.ListHelper.ListToText<string>(rr, "\n", "");
                WriteTagValues(v, tt, SegmentIndex.SecondKey);
                AddDefaultEntry(v);
                return v.zd.SaveObjZD_();

            }

            return true;

        }

        void OnInitializeExport(object a, EventArgs b)
        {
            // The button stays disabled while ApplyGridValues runs inside the LockCAD_t call, so
            // it cannot be clicked again during that time.
            ExportButton3.Enabled = false;

            SkyGIS.o.LockCAD_t(new SkyGIS.o.ObjMangFunction(ApplyGridValues), true, true);

            ExportButton3.Enabled = true;
        }

        void OnResetClick(object a, EventArgs b)
        {

            // An empty text with every option off writes "" to each editable tagged cell in the
            // selection.
            ApplyTextToSelection("", false, false, false);

        }
        /// <summary>
        /// Returns the name of each entry in cellTags wrapped in square brackets, plus the
        /// names_中括号 of the first entry in LoadedLabels only, because of the break, with duplicates
        /// removed.
        /// </summary>
        List<string> CollectFieldNames()
        {
            List<string> ff = new List<string>();

            foreach (var i in cellTags)
            {

                ff.Add(string.Format("[{0}]", i.FieldDefinition.字段名));
            }

            foreach (var i in LoadedLabels)
            {
                ff.AddRange(i.Dat.Lab.names_中括号);

                ff = RalvoDor.DatServices.sc删除重复<string>(ff, p => p);
                break;
            }


            ff = RalvoDor.DatServices.sc删除重复<string>(ff, p => p);
            return ff;
        }


        void OnEditSelectedClick(object a, EventArgs b)
        {
            LabInput.LabInputForm d;
            CoreSYS2.AreaReport3 field = null;

            // The break only leaves the inner loop. As a result, field ends up as the Lab of the
            // first tagged cell, outside column 0, in the last selected range that contains such a
            // cell.
            foreach (SourceGrid.Range i in Grid.Selection.GetSelectionRegion())
            {
                foreach (SourceGrid.Position pp in i.GetCellsPositions())
                {
                    FieldData.DataFieldItem cc;

                    if (pp.Column == 0)
                    {
                        continue;
                    }

                    cc = (Grid[pp] as SourceGrid.Cells.Cell).Tag as FieldData.DataFieldItem;
                    if (cc == null)
                    {
                        continue;
                    }

                    field = cc.ItemGroup.Dat.Lab;
                    break;
                }
            }


            // When a label is found, its own input form is used and the form's ParseRequested
            // value controls script evaluation. Otherwise a plain text form is shown that offers
            // the collected field names.
            if (field != null)
            {

                d = new LabInput.LabInputForm();
                d.LoadLab(field);
                d.ShowDialog(this);

                if (d.Confirmed)
                {
                    ApplyTextToSelection(d.InputText, d.ParseRequested, false, false);
                }

                return;

            }

            App.TextInput.TextInputForm input = new App.TextInput.TextInputForm(CollectFieldNames());
            input.ShowDialog(this);

            if (input.IsConfirmed)
            {
                ApplyTextToSelection(input.SavedText, input.禁用新建, false, false);
            }

        }

        /// <summary>
        /// a is the text to write. b runs a through RunDatScript for each cell, and the result is
        /// written. c takes priority and writes back the field definition's 字段值. d writes back
        /// cc.OriginalValue. Column 0 and untagged cells are skipped.
        /// </summary>
        void ApplyTextToSelection(string a, bool b = false, bool c = false, bool d = false)
        {
            List<SourceGrid.Cells.Cell> memoryRow;
            memoryRow = new List<SourceGrid.Cells.Cell>();
            foreach (SourceGrid.Range range in this.Grid.Selection.GetSelectionRegion())
            {
                foreach (SourceGrid.Position pos in range.GetCellsPositions())
                {
                    FieldData.DataFieldItem cc;

                    SourceGrid.Cells.Cell v;

                    if (pos.Column == 0)
                    {
                        continue;
                    }

                    v = this.Grid[pos] as SourceGrid.Cells.Cell;

                    cc = v.Tag as FieldData.DataFieldItem;



                    if (cc == null)
                    {
                        continue;
                    }
                    // Read-only cells are not changed, but they are still added to the list so
                    // that their display is refreshed.
                    if (cc.FieldDefinition.类型 == RalvoDor.autoType.只读字段)
                    {
                        memoryRow.Add(v);
                        continue;
                    }

                    string ss = "";

                    if (c)
                    {
                        AttachHostItem(cc, cc.FieldDefinition.字段值);

                    }
                    else if (d)
                    {
                        cc.WritePropertyValue(cc.OriginalValue);
                    }
                    else
                    {

                        if ( (b))
                        {

                            ss = (string)RunDatScript(GetObjectLab(cc.ItemGroup.Dat), a, "", true, "错误");
                        }
                        else
                        {
                            ss = a;
                        }

                        AttachHostItem(cc, ss);

                    }



                    memoryRow.Add(v);

                }
            }

            // Duplicates are removed because overlapping selection ranges can list the same cell
            // more than once. Without this, a cell would be refreshed several times.
            memoryRow = RalvoDor.DatServices.sc删除重复<SourceGrid.Cells.Cell>(memoryRow, i=>i);

            foreach (var i in memoryRow)
            {

                RefreshCellOnUi(i, true);
            }
            Grid.Refresh();
        }

        /// <summary>
        /// Copies exactly one selected range to the clipboard. Rows are joined with "\n" and cells
        /// within a row are separated by the token-56928 string. A 2×2 range gives
        /// "A&lt;sep&gt;B\nC&lt;sep&gt;D". When a is true, values come from ReadPropertyValue and
        /// the cut message is shown. Otherwise the cached values are used and the copy message is
        /// shown.
        /// </summary>
        void BuildSelectionText(bool a)
        {
            SourceGrid.RangeRegion rr;
            StringBuilder ss;
            SourceGrid.Range r;
            int i;
            int ii;
            FieldData.DataFieldItem v;
            rr = Grid.Selection.GetSelectionRegion();
            // If no range is selected or more than one is, a bubble message is shown and the
            // clipboard is left unchanged.
            if (GetRangeCount(rr) != 1)
            {
                RalvoDor.UiHelper.qpk气泡框(Grid, "请先选择一个范围");

                return;


            }

            ss = new StringBuilder();
            r = rr[0];


            i = r.Start.Row;
            for (; i <= r.End.Row; i++)
            {
                ii = r.Start.Column;
                for (; ii <= r.End.Column; ii++)
                {
                    v = Grid[i, ii].Tag as FieldData.DataFieldItem;
                    string cellText = null;
                    // An untagged cell adds no text, but the separators around it are still added,
                    // so the column positions stay aligned.
                    if (v != null && a)
                    {
                        cellText = v.ReadPropertyValue();
                    }
                    else if (v != null)
                    {
                        cellText = v.GetCachedValue();
                    }
                    ss.Append(cellText);

                    if (ii != r.End.Column)
                    {
                        ss.Append(StringTable.StringTable.GetStringByToken(56928));
                    }
                }


                if (i != r.End.Row)
                {
                    ss.Append("\n");
                }

            }

            Clipboard.SetText(ss.ToString());


            if (!a)
            {
                RalvoDor.cad.sc("复制成功");
                CoreSYS.Steep.SteepShow("复制成功");
                return;
            }
            RalvoDor.cad.sc("剪切成功");
            CoreSYS.Steep.SteepShow("剪切成功");
        }
    }
}
