/*
 * Writes the boundary lines of parcel bodies to export layers as records, and holds the state for
 * a browse form. LineRowBuilder adds one two-point record per line of bodyObj.ver.四至, with label
 * values from script runs, sequence numbers, coordinates and length. BoundaryExportState merges
 * runs of consecutive lines that share a key into one polyline record, combining each configured
 * field column across the run. Both write through Layer.verOp.AddVerObj, and LineRowBuilder's
 * RowCounter carries over between calls. BrowseState loads a report into the owner form's
 * BrowseForm and clears that reference when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Data;
using SkyCADEngine;

using SkyGe.GisBase;

using CoreSYS;
using CoreSYS2;
using CoreUI;

using LanriNex.Engine;

using acDv=Autodesk.AutoCAD.DatabaseServices;
using acEv = Autodesk.AutoCAD.EditorInput;
using netCV = System.Collections.Concurrent;
using SkyGe.GisVer;
using SkyGIS.Engine.CadDatOp;
using RalvoDor;

using LandParcels;
using BuildingFloors;
using FieldData;

namespace App.Export
{
	partial class ExportForm : TitleCenForm
    {
        /// <summary>
        /// Carries the parcel building whose ParcelObject label script fills the first column, and
        /// the layer state that LineRowBuilder writes into.
        /// </summary>
        private sealed class BodyContext
        {
            public ParcelBuilding Script;
            public LayerExportState LayerContext;
        }

        /// <summary>
        /// One instance serves many bodies, because RowCounter keeps counting across BuildLineRows
        /// calls.
        /// </summary>
        private sealed class LineRowBuilder
        {
            public BuildingModel2 ObjectSource;
            public int RowCounter;
            public BodyContext Context;

            /// <summary>
            /// Adds one record per line in list order, carrying the line's two end points and
            /// eleven values.
            /// </summary>
            internal void BuildLineRows(ObjDat bodyObj, ObjDat par)
            {
                int lineCount = bodyObj.ver.四至.lines.Count;
                for (int index = 0; index < lineCount; index++)
                {
                    V3dLine line = bodyObj.ver.四至.lines[index];
                    List<string> values = new List<string>();
                    values.Add(Context.Script.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(27316), "", true, StringTable.StringTable.GetStringByToken(1858)));
                    values.Add(ObjectSource.ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(27974), "", true, StringTable.StringTable.GetStringByToken(1858)));
                    values.Add(ObjectSource.ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(29810), "", true, StringTable.StringTable.GetStringByToken(1858)));
                    values.Add((index + 1).ToString());
                    // The last line gets a fixed table string as its end label instead of a
                    // following index, because no line lineCount + 1 exists; three lines give end
                    // labels 2, 3 and that string.
                    if (index == lineCount - 1)
                    {
                        values.Add(StringTable.StringTable.GetStringByToken(3556));
                    }
                    else
                    {
                        values.Add((index + 2).ToString());
                    }
                    // Each end point is written y first, then x.
                    values.Add(line.p1.y.ToString());
                    values.Add(line.p1.x.ToString());
                    values.Add(line.p2.y.ToString());
                    values.Add(line.p2.x.ToString());
                    values.Add(line.Dis.ToString());
                    // Every line of this body gets the same counter value.
                    values.Add(RowCounter.ToString());
                    VerObj verObj = new VerObj(Context.LayerContext.Layer, new List<BoundaryPoint>() { line.p1, line.p2 }, values);
                    Context.LayerContext.Layer.verOp.AddVerObj(verObj, false);
                }
                // The counter goes up once per call, after the loop, so a body with four lines
                // yields four rows that share one number, and the next body gets the next number.
                RowCounter++;
            }
        }

        private sealed class BoundaryExportState
        {
            public string LabName;
            public Lay Layer;
            public ObjDat.bodyFunction BodyFunction;

            /// <summary>
            /// Splits the lines into runs by key, then writes one record per run whose values are
            /// the combined field columns plus two joined lists.
            /// </summary>
            internal void BuildLineGroups(ObjDat bodyObj, ObjDat par)
            {
                List<List<V3dLine>> groups = new List<List<V3dLine>>();
                List<V3dLine> current = new List<V3dLine>();
                string previousKey = "";
                // This must run before the loop, because the key reads line.所属四至.
                bodyObj.ver.四至.Create所属四至();
                for (int index = 0; index < bodyObj.ver.四至.lines.Count; index++)
                {
                    V3dLine line = bodyObj.ver.四至.lines[index];
                    string key = (line.jzx as ObjDat).Lab.RunScript(LabName, "", true, StringTable.StringTable.GetStringByToken(1858));
                    key += line.所属四至;
                    // Grouping follows consecutive runs, not distinct keys: keys A, A, B, A give
                    // three groups. The Count check stops the first line from flushing an empty
                    // group.
                    if (current.Count != 0 && key != previousKey)
                    {
                        groups.Add(current);
                        current = new List<V3dLine>();
                    }
                    current.Add(line);
                    previousKey = key;
                }
                // The last run is flushed here. Every group holds at least one line, so rows[0]
                // below exists.
                if (current.Count != 0)
                {
                    groups.Add(current);
                }

                foreach (List<V3dLine> group in groups)
                {
                    List<List<string>> rows = new List<List<string>>();
                    List<BoundaryPoint> points = new List<BoundaryPoint>();
                    List<string> laterValuesB = new List<string>();
                    List<string> laterValuesA = new List<string>();
                    for (int y = 0; y < group.Count; y++)
                    {
                        V3dLine line = group[y];
                        ObjDat lineObj = line.jzx as ObjDat;
                        List<string> row = new List<string>();
                        for (int k = 0; k < AppHost.zd字段.界址线.dats.Count; k++)
                        {
                            字段项 field = AppHost.zd字段.界址线.dats[k];
                            string value = DataFieldItem.ResolveAndRun(field, lineObj, false);
                            // For these four fields, only the run's first line keeps its value and
                            // the other rows get blanks.
                            if (field.字段名 == StringTable.StringTable.GetStringByToken(55812) || field.字段名 == StringTable.StringTable.GetStringByToken(55822) || field.字段名 == StringTable.StringTable.GetStringByToken(84260) || field.字段名 == StringTable.StringTable.GetStringByToken(84274))
                            {
                                row.Add(y == 0 ? value : "");
                            }
                            else if (field.字段名 == StringTable.StringTable.GetStringByToken(55832) || field.字段名 == StringTable.StringTable.GetStringByToken(55842) || field.字段名 == StringTable.StringTable.GetStringByToken(84288) || field.字段名 == StringTable.StringTable.GetStringByToken(84302))
                            {
                                // For these four fields, only the run's last line keeps its value.
                                row.Add(y == group.Count - 1 ? value : "");
                            }
                            else
                            {
                                row.Add(value);
                            }
                            // From the second line on, the values of two of the first-line-only
                            // fields are also collected. These are the values that the columns
                            // blank out.
                            if (y != 0)
                            {
                                if (field.字段名 == StringTable.StringTable.GetStringByToken(84274))
                                {
                                    laterValuesB.Add(value);
                                }
                                if (field.字段名 == StringTable.StringTable.GetStringByToken(84260))
                                {
                                    laterValuesA.Add(value);
                                }
                            }
                        }
                        rows.Add(row);
                        // Points are the first line's p1 followed by each line's p2, so a run of
                        // three lines gives a four-point path.
                        if (y == 0)
                        {
                            points.Add(line.p1);
                        }
                        points.Add(line.p2);
                    }

                    string separator = StringTable.StringTable.GetStringByToken(1858);
                    List<string> values = new List<string>();
                    // Each row has one entry per field, so col also indexes AppHost.zd字段.界址线.dats.
                    for (int col = 0; col < rows[0].Count; col++)
                    {
                        List<string> column = new List<string>();
                        for (int r = 0; r < rows.Count; r++)
                        {
                            column.Add(rows[r][col]);
                        }
                        string text = "";
                        // A column whose 字段值 contains this token is summed: "1.5", "" and "2" give
                        // 3.5.
                        if (AppHost.zd字段.界址线.dats[col].字段值.Contains(StringTable.StringTable.GetStringByToken(27588)))
                        {
                            double sum = 0d;
                            foreach (string item in column)
                            {
                                double number = 0d;
                                // TryParse leaves number at 0 on failure, so blank or non-numeric
                                // items add nothing.
                                double.TryParse(item, out number);
                                sum += number;
                            }
                            text = sum.ToString();
                        }
                        else
                        {
                            // The column goes through DatServices.sc删除重复 and then the
                            // Callbacks.FirstFilter predicate before being joined. Both delegates
                            // are created on first use and cached in Callbacks.
                            column = DatServices.sc删除重复<string>(column, Callbacks.OneArgHandler ?? (Callbacks.OneArgHandler = new DatServices.一参数<string>(Callbacks.Instance.ReturnText)));
                            column = column.Where(Callbacks.FirstFilter ?? (Callbacks.FirstFilter = new Func<string, bool>(Callbacks.Instance.IsNotEmpty))).ToList();
                            text = ListHelper.ListToText<string>(column, separator, "", new int[0]);
                        }
                        values.Add(text);
                    }
                    // These two lists come after the field columns, so values has one entry per
                    // field plus two.
                    values.Add(ListHelper.ListToText<string>(laterValuesB, separator, "", new int[0]));
                    values.Add(ListHelper.ListToText<string>(laterValuesA, separator, "", new int[0]));
                    VerObj verObj = new VerObj(Layer, points, values);
                    Layer.verOp.AddVerObj(verObj, false);
                }
            }
        }

        /// <summary>
        /// Links the owner form's BrowseForm to a report and clears the form reference when it
        /// closes.
        /// </summary>
        private sealed class BrowseState
        {
            public ExportForm OwnerForm;
            public AreaReport3 Lab;
            public EventHandler ClosedHandler;

            internal void OnLoad(object sender, EventArgs e)
            {
                // The Closed handler is created once and cached, so later loads reuse the same
                // delegate instance.
                OwnerForm.BrowseForm.Closed += ClosedHandler ?? (ClosedHandler = new EventHandler(ClearForm));
                OwnerForm.BrowseForm.labView1.LoadLab(Lab);
            }

            internal void ClearForm(object sender, EventArgs e)
            {
                // Sets the owner's BrowseForm reference to null once the form has closed.
                OwnerForm.BrowseForm = null;
            }

            internal void ClearFormOnClose(object sender, EventArgs e)
            {
                OwnerForm.BrowseForm = null;
            }
        }
    }
}
