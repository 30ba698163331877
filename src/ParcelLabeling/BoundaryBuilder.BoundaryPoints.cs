/*
 * Builds label data for a parcel object and its buildings by walking the parcel's boundary lines
 * and its building hierarchy. When the parcel object has a PolDat, BuildBodies and
 * BuildParcelGroup put each part into parcel.ParcelObject in turn and then restore the original
 * object. BuildParcelGroup stores a new point object in each qualifying line's jzd, and
 * BuildBodies reads that jzd, so it expects the group pass to have run. AttachLabels merges
 * field-built labels into every object, and RunPasses then evaluates the label scripts on those
 * same objects.
 */
namespace ParcelLabeling
{
    using System.Collections.Generic;
    using SkyGIS.Engine.CadDatOp;
    using SkyGe.GisBase;
    using CoreSYS2;
    using LandParcels;
    using CadLabeling;

    internal partial class BoundaryBuilder
    {
        /// <summary>
        /// Appends body entries to the point object of each boundary line. The recursive call
        /// passes false, so each part is walked as a single polygon and is not split again even if
        /// it has its own PolDat.
        /// </summary>
        private void BuildBodies(ParcelBuilding parcel, bool antiClockwise = true)
        {
            if (antiClockwise && parcel.ParcelObject.PolDat != null)
            {
                // The outer object is kept so it can be put back after the loop. Before recursing,
                // each part is given the outer object's DatLab.
                var old = parcel.ParcelObject;
                foreach (ObjDat part in parcel.ParcelObject.PolDat.dats)
                {
                    parcel.ParcelObject = part;
                    parcel.ParcelObject.DatLab = old.DatLab;
                    BuildBodies(parcel, false);
                }
                parcel.ParcelObject = old;
                return;
            }

            for (int i = 0; i < parcel.ParcelObject.ver.四至.lines.Count; i++)
            {
                var line = parcel.ParcelObject.ver.四至.lines[i];
                // Only lines whose start point has shared-point entries get bodies; lines without
                // entries are left unchanged.
                if (line.p1.tem共点队列.Count == 0)
                {
                    continue;
                }

                var dat = line.jzd as ObjDat;
                var allchild = new List<AreaReport3>();
                // Each shared-point entry adds two items in this order: a body built from the
                // entry's jzd DatLab dats, then a renamed copy of the entry's tag Lab. With three
                // entries, allchild holds six items that alternate between the two kinds.
                foreach (var item in line.p1.tem共点队列)
                {
                    var jd = (item.tag as ObjDat).Lab.Copy();
                    jd.name = StringTable.StringTable.GetStringByToken(29656);
                    // The copy's bodys is replaced with an empty list, so the appended entry
                    // carries no nested bodies.
                    jd.bodys = new List<AreaReport3>();

                    var zm = new AreaReport3((item.jzd as ObjDat).DatLab.dats);
                    zm.name = StringTable.StringTable.GetStringByToken(29664);

                    allchild.Add(zm);
                    allchild.Add(jd);
                }

                dat.DatLab.bodys.AddRange(allchild);
            }
        }

        /// <summary>
        /// For a multipart object, this runs context.AssignGroups over every body, starting at
        /// group 1, and then restores the original object. Otherwise it labels the object with the
        /// given group number and builds one point object for each boundary line that has shared
        /// points.
        /// </summary>
        private void BuildParcelGroup(ParcelBuilding parcel, bool antiClockwise = true, int 组号 = 1)
        {
            BuildContext context = new BuildContext();
            context.Owner = this;
            context.Target = parcel;
            context.组号 = 组号;
            if (antiClockwise && context.Target.ParcelObject.PolDat != null)
            {
                context.qsxCode = context.Target.ParcelObject;
                context.初始组号 = 1;
                ForEachBody(context.Target.ParcelObject, new ObjDat.bodyFunction(context.AssignGroups));
                context.Target.ParcelObject = context.qsxCode;
                return;
            }

            context.Target.ParcelObject.GetBodyDat();
            BuildParcelLabels(context.Target, context.组号);

            V3dLine line1, line2bb;
            ObjDat b, prev;
            AreaReport3 d;
            for (int i = 0; i < context.Target.ParcelObject.ver.四至.lines.Count; i++)
            {
                line1 = context.Target.ParcelObject.ver.四至.lines[i];
                line2bb = null;
                if (i == 0)
                {
                    line2bb = context.Target.ParcelObject.ver.四至.lines[context.Target.ParcelObject.ver.四至.lines.Count - 1];
                }
                else
                {
                    line2bb = context.Target.ParcelObject.ver.四至.lines[i - 1];
                }

                // Lines skipped here get no new jzd, so they keep whatever value they already
                // held.
                if (line1.p1.tem共点队列.Count == 0)
                {
                    continue;
                }

                b = new ObjDat();
                ParcelBuilding.CreatePointLabelData(context.Target, b, line1, context.组号);
                // The tag is built from three points around the vertex: this line's start, the
                // previous line's start and this line's end.
                b.zd = BuildTagFromPoints(context.Target.ParcelObject, line1.p1, line2bb.p1, line1.p2);
                foreach (ZDdat p in b.zd.xdat)
                {
                    b.DatLab.dats.Add(new DataLabel(p.name, p.value, false));
                }
                line1.jzd = b;

                // Two parent bodies are added in a fixed order: a renamed copy of this line's
                // boundary-line label first, then one for the previous line's boundary line.
                var jzxLab = (line1.jzx as ObjDat).Lab.Copy();
                jzxLab.bodys = new List<AreaReport3>();
                jzxLab.name = StringTable.StringTable.GetStringByToken(29678);
                b.Lab.parbodys.Add(jzxLab);

                if (i == 0)
                {
                    prev = context.Target.ParcelObject.ver.四至.lines[context.Target.ParcelObject.ver.四至.lines.Count - 1].jzx as ObjDat;
                }
                else
                {
                    prev = context.Target.ParcelObject.ver.四至.lines[i - 1].jzx as ObjDat;
                }

                d = prev.Lab.Copy();
                d.bodys = new List<AreaReport3>();
                d.name = StringTable.StringTable.GetStringByToken(29692);
                b.Lab.parbodys.Add(d);
                // The final dats is the merge of labels built from the boundary-point field
                // definitions against b with b.Lab.dats.
                b.DatLab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(742), CadLabelTag.BuildLabs(RalvoDor.AppHost.zd字段.界址点.dats, b), b.Lab.dats);
            }
        }

        /// <summary>
        /// Labels are merged in a fixed order: the parcel first, then each building, each entry's
        /// main building, and each annex. Every object's Lab.dats becomes a merge of
        /// field-definition labels built for that object with its existing dats.
        /// </summary>
        private void AttachLabels(ParcelBuilding parcel)
        {
            var zdDat = parcel.ParcelObject;
            var zdDats = zdDat.Lab.dats;
            zdDat.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(464), CadLabelTag.BuildLabs(RalvoDor.AppHost.zd字段.宗地.dats, zdDat), zdDats);
            // The script result is cast to string, so a non-string result throws
            // InvalidCastException.
            zdDat.Lab.SetDatsValue(StringTable.StringTable.GetStringByToken(29706), (string)RunLabScript(zdDat, StringTable.StringTable.GetStringByToken(27316)));
            // The parcel's DatLab is recorded in DatLabTertiary once the parcel labels are merged.
            DatLabTertiary = parcel.ParcelObject.DatLab;

            for (int e = 0; e < parcel.Buildings.Count; e++)
            {
                var item = parcel.Buildings[e];
                var dats = item.ObjData.Lab.dats;
                item.ObjData.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(574), CadLabelTag.BuildLabs(RalvoDor.AppHost.zd字段.自然幢.dats, item.ObjData), dats);

                for (int l = 0; l < item.Entries.Count; l++)
                {
                    var xg = item.Entries[l];
                    var w_data1 = xg.MainBuilding;
                    w_data1.BuildingObject.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(29718), CadLabelTag.BuildLabs(((RalvoDor.总表)GetAppField()).逻辑幢.dats, w_data1.BuildingObject), w_data1.BuildingObject.Lab.dats);

                    for (int p = 0; p < xg.Annexes.Count; p++)
                    {
                        var w_data = xg.Annexes[p];
                        w_data.SourceObj.Lab.dats = MergeLabLists(StringTable.StringTable.GetStringByToken(29718), CadLabelTag.BuildLabs(((RalvoDor.总表)GetAppField()).逻辑幢.dats, w_data.SourceObj), w_data.SourceObj.Lab.dats);
                    }
                }

                {
                    // Each of the four lookups here adds a renamed copy of the first referenced
                    // object's Lab to parbodys, but only when at least one object is found. A
                    // missing reference simply adds nothing.
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29376));
                    if (rr.objs.Count >= 1)
                    {
                        var k = rr.oneObj.Lab.Copy();
                        k.name = StringTable.StringTable.GetStringByToken(29376);
                        item.ObjData.Lab.parbodys.Add(k);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29386));
                    if (rr.objs.Count >= 1)
                    {
                        var k = rr.oneObj.Lab.Copy();
                        k.name = StringTable.StringTable.GetStringByToken(29386);
                        item.ObjData.Lab.parbodys.Add(k);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29396));
                    if (rr.objs.Count >= 1)
                    {
                        var p = rr.oneObj.Lab.Copy();
                        p.name = StringTable.StringTable.GetStringByToken(29396);
                        item.ObjData.Lab.parbodys.Add(p);
                    }
                }

                {
                    var rr = item.ObjData.body.GetObjRef(StringTable.StringTable.GetStringByToken(29406));
                    if (rr.objs.Count >= 1)
                    {
                        var p = rr.oneObj.Lab.Copy();
                        p.name = StringTable.StringTable.GetStringByToken(29406);
                        item.ObjData.Lab.parbodys.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// Six passes run in the pattern true, true, false, repeated twice. Each pass overwrites
        /// label values, so later passes work on the results of earlier ones. Only the false passes
        /// consume defValue.
        /// </summary>
        private void RunPasses(ParcelBuilding parcel)
        {
            ApplyLabelScripts(parcel, true);
            ApplyLabelScripts(parcel, true);
            ApplyLabelScripts(parcel, false);
            ApplyLabelScripts(parcel, true);
            ApplyLabelScripts(parcel, true);
            ApplyLabelScripts(parcel, false);
        }

        /// <summary>
        /// The flag is passed both to every RunDatScripts call and to the writer. After the labels,
        /// the parcel's bodies are walked with writer.WriteObjects, which receives the same flag.
        /// </summary>
        private void ApplyLabelScripts(ParcelBuilding parcel, bool 是否保留)
        {
            LineObjectWriter writer = new LineObjectWriter();
            writer.Writer = this;
            writer.是否保留 = 是否保留;
            RunDatScripts(parcel.ParcelObject, writer.是否保留);

            // The same hierarchy order as in AttachLabels is used: each building, then its main
            // buildings, then its annexes.
            for (int d = 0; d < parcel.Buildings.Count; d++)
            {
                var item = parcel.Buildings[d];
                RunDatScripts(item.ObjData, writer.是否保留);
                for (int f = 0; f < item.Entries.Count; f++)
                {
                    var xg = item.Entries[f];
                    RunDatScripts(xg.MainBuilding.BuildingObject, writer.是否保留);
                    for (int j = 0; j < xg.Annexes.Count; j++)
                    {
                        RunDatScripts(xg.Annexes[j].SourceObj, writer.是否保留);
                    }
                }
            }

            parcel.ParcelObject.ForBody(new ObjDat.bodyFunction(writer.WriteObjects));
        }

        /// <summary>
        /// For each label whose value passes CheckStringFlag, the value is replaced by the script
        /// result. When the flag is false, a usable defValue is also evaluated into the value.
        /// </summary>
        private void RunDatScripts(ObjDat dat, bool 是否保留)
        {
            var lab = dat.Lab;
            foreach (var item in lab.dats)
            {
                if (CheckStringFlag(item.value))
                {
                    item.value = lab.RunScript(item.value, "", true, 是否保留, StringTable.StringTable.GetStringByToken(1858));
                }

                if (item.defValue == null || !StringNotEquals(item.defValue, "") || 是否保留)
                {
                    continue;
                }

                item.value = lab.RunScript(item.defValue, "", true, true, StringTable.StringTable.GetStringByToken(1858));
                // Clearing defValue means a later false pass in RunPasses does not evaluate it
                // again or overwrite the value.
                item.defValue = null;
            }
        }
    }
}
