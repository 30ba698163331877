/*
 * Builds label data for a parcel's boundary lines and for building floors, and reorders the parcel
 * list. BuildParcelLabels treats the parcel's boundary lines as a closed ring, attaching a
 * labelled ObjDat to each line's jzx. It then splits the ring into runs of consecutive lines that
 * share a script-computed key, turns each run into a description through a second script, and
 * stores the descriptions and copies of each line's Lab on the parcel's Lab. AddBodyLabels relies
 * on jzx having been set by that earlier pass. GroupAndSortParcels rewrites Parcels in group
 * order, and CollectFloorLabels gathers named values for one floor.
 */
namespace ParcelLabeling
{
    using BuildingFloors2;
    using CoreSYS2;
    using LandParcels;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Strings = global::StringTable.StringTable;

    internal partial class BoundaryBuilder
    {
        /// <summary>
        /// Runs in two passes: the first labels every line and groups consecutive lines by key, and
        /// the second builds one description per group and collects those descriptions under their
        /// 所属四至. The side and JZX body labels are added last, once every line in 四至.lines carries
        /// its ObjDat.
        /// </summary>
        private void BuildParcelLabels(ParcelBuilding parcel, int index)
        {
            List<List<SkyGe.GisBase.V3dLine>> groups = new List<List<SkyGe.GisBase.V3dLine>>();
            // The script text comes from the app context and is evaluated once per line to produce
            // that line's grouping key.
            string groupScript = ((RalvoDor.记忆)GetAppContext()).sz分组依据;
            List<SkyGe.GisBase.V3dLine> currentGroup = new List<SkyGe.GisBase.V3dLine>();
            string previousKey = "";
            // Runs before the loop because the loop reads each line's 所属四至 to form the grouping
            // key.
            parcel.ParcelObject.ver.四至.Create所属四至();
            List<SkyGIS.Engine.CadDatOp.ObjDat> lineObjects = new List<SkyGIS.Engine.CadDatOp.ObjDat>();

            for (int n = 0; n < CountLines(parcel.ParcelObject.ver.四至.lines); n++)
            {
                SkyGe.GisBase.V3dLine previous;
                if (n == 0)
                    previous = parcel.ParcelObject.ver.四至.lines[parcel.ParcelObject.ver.四至.lines.Count - 1];
                else
                    previous = parcel.ParcelObject.ver.四至.lines[n - 1];

                SkyGe.GisBase.V3dLine next;
                if (n == parcel.ParcelObject.ver.四至.lines.Count - 1)
                    next = parcel.ParcelObject.ver.四至.lines[0];
                else
                    next = parcel.ParcelObject.ver.四至.lines[n + 1];

                SkyGe.GisBase.V3dLine line = parcel.ParcelObject.ver.四至.lines[n];
                SkyGIS.Engine.CadDatOp.ObjDat lineObject = new SkyGIS.Engine.CadDatOp.ObjDat();
                ParcelBuilding.CreateLineLabelData(parcel, lineObject, line, index);
                // The check receives the start point of the previous line and the end point of the
                // next line, so it sees the span across both corners of this line.
                lineObject.zd = CheckIntersectionObj(parcel.ParcelObject, line, previous.p1, next.p2);

                foreach (SkyGIS.Engine.CadDatOp.ZDdat point in lineObject.zd.xdat)
                {
                    // Each point in the intersection result becomes a label named after the point,
                    // added with the flag false.
                    lineObject.DatLab.dats.Add(new DataLabel(point.name, point.value, false));
                }

                // Labels built from the configured 界址线 definitions come first, and the existing
                // lab's labels are appended only where their names are new. The assignment that
                // follows replaces the list, so the point labels added above survive only if these
                // two sources carry them.
                List<DataLabel> mergedLabels = MergeLabLists(Strings.GetStringByToken(686), CadLabeling.CadLabelTag.BuildLabs(((RalvoDor.总表)GetAppField()).界址线.dats, lineObject), ((AreaReport3)GetLab(lineObject)).dats);
                lineObject.DatLab.dats = mergedLabels;
                // Stored on the line so the grouping pass and AddBodyLabels can reach the label
                // through jzx.
                line.jzx = lineObject;
                lineObjects.Add(lineObject);
                // Assigned before the group script runs, so it holds the current line's label when
                // the key is evaluated.
                CurrentPlotLab = lineObject.Lab;

                string key = (string)RunLabScriptWithArgs(GetLab(lineObject), groupScript, "", true, Strings.GetStringByToken(1858));
                // Appending 所属四至 ensures lines with the same script result but a different 所属四至
                // never share a group.
                key += line.所属四至;

                // The first line always opens a group, so the empty starting previousKey is never
                // compared. Keys A, A, B, A give the groups [0,1], [2], [3]. The last run is not
                // merged with the first even when their keys match.
                if (currentGroup.Count == 0)
                {
                    currentGroup.Add(line);
                }
                else if (key == previousKey)
                {
                    currentGroup.Add(line);
                }
                else
                {
                    groups.Add(currentGroup);
                    currentGroup = new List<SkyGe.GisBase.V3dLine>();
                    currentGroup.Add(line);
                }

                previousKey = key;
            }

            // Called only after every line object has been built and attached.
            ParcelBuilding.LinkNeighborLabels(lineObjects);

            if (currentGroup.Count != 0)
            {
                groups.Add(currentGroup);
            }

            List<List<string>> descriptionGroups = new List<List<string>>();
            List<string> groupKeys = new List<string>();
            List<string> descriptions = new List<string>();
            string lastKey = "";

            foreach (List<SkyGe.GisBase.V3dLine> group in groups)
            {
                AreaReport3 body = new AreaReport3();
                // This key uses only the first line's 所属四至, not the script result, so adjacent
                // groups split by the script can still share one description list.
                string key = group[0].所属四至 + Strings.GetStringByToken(29728);
                List<AreaReport3> innerLabs = new List<AreaReport3>();
                List<AreaReport3> allLabs = new List<AreaReport3>();

                for (int k = 0; k < group.Count; k++)
                {
                    SkyGIS.Engine.CadDatOp.ObjDat lineObject = group[k].jzx as SkyGIS.Engine.CadDatOp.ObjDat;

                    // The first and last lines of the group are copied under their own names. In a
                    // one-line group, the same line is copied twice.
                    if (k == 0)
                    {
                        AreaReport3 first = lineObject.Lab.Copy();
                        first.name = Strings.GetStringByToken(29736);
                        body.parbodys.Add(first);
                    }
                    else
                    {
                        // Holds every line except the first, and the last line is included, so the
                        // inner merge is empty for a one-line group.
                        innerLabs.Add(lineObject.Lab);
                    }

                    if (k == group.Count - 1)
                    {
                        AreaReport3 last = lineObject.Lab.Copy();
                        last.name = Strings.GetStringByToken(29742);
                        body.parbodys.Add(last);
                    }

                    allLabs.Add(lineObject.Lab);
                }

                AreaReport3 mergedInner = AreaReport3.MergeDatLab(innerLabs);
                mergedInner.name = Strings.GetStringByToken(29748);
                AreaReport3 mergedAll = AreaReport3.MergeDatLab(allLabs);
                mergedAll.name = Strings.GetStringByToken(29754);
                body.parbodys.Add(mergedInner);
                body.parbodys.Add(mergedAll);

                // The body now holds four entries: first copy, last copy, merged inner and merged
                // all. The description script reads them through body.
                string description = body.RunScript(RalvoDor.AppHost.AppContext.sz四至描述, "", true, Strings.GetStringByToken(1858));
                ActiveBodyLab = body;

                // Consecutive groups with equal keys collect into one list. Keys A, A, B give
                // [[d1, d2], [d3]] with keys [A, B].
                if (key != lastKey)
                {
                    if (CountStrings(descriptions) != 0)
                    {
                        descriptionGroups.Add(descriptions);
                        groupKeys.Add(lastKey);
                    }

                    descriptions = new List<string>();
                }

                descriptions.Add(description);
                lastKey = key;
            }

            // Flushes the final list, which the loop only stores when a different key arrives.
            if (descriptions.Count != 0)
            {
                descriptionGroups.Add(descriptions);
                groupKeys.Add(lastKey);
            }

            for (int k = 0; k < descriptionGroups.Count; k++)
            {
                // Descriptions rejected by IsNonEmptyText are dropped, and the rest are joined
                // with a separator token into one label value.
                string text = CoreSYS.ListHelper.ListToText<string>(descriptionGroups[k].Where(DelegateCache.IsNonEmptyText ?? (DelegateCache.IsNonEmptyText = new Func<string, bool>(DelegateCache.Instance.IsNonEmptyTextAlt))).ToList(), Strings.GetStringByToken(29760), "", new int[0]);
                string groupKey = groupKeys[k];
                parcel.ParcelObject.Lab.dats.Add(new DataLabel(Strings.GetStringByToken(29766) + groupKey, text, false));
            }

            AddBodyLabels(parcel, Strings.GetStringByToken(29772), parcel.ParcelObject.ver.四至.东);
            AddBodyLabels(parcel, Strings.GetStringByToken(29778), parcel.ParcelObject.ver.四至.南);
            AddBodyLabels(parcel, Strings.GetStringByToken(29784), parcel.ParcelObject.ver.四至.西);
            AddBodyLabels(parcel, Strings.GetStringByToken(29790), parcel.ParcelObject.ver.四至.北);
            // The JZX lines are added with an empty side, so their names are just the base token.
            AddBodyLabels(parcel, "", parcel.ParcelObject.ver.JZX);
        }

        /// <summary>
        /// Copies each line's Lab, renames the copy to the base token plus side, and appends the
        /// copies to the parcel's bodys in list order. Each line must already carry an ObjDat in
        /// jzx, or the cast yields null and the access throws.
        /// </summary>
        private void AddBodyLabels(ParcelBuilding parcel, String side, List<SkyGe.GisBase.V3dLine> lines)
        {
            List<AreaReport3> labs = new List<AreaReport3>();

            for (Int32 k = 0; k < lines.Count; k++)
            {
                AreaReport3 lab = (lines[k].jzx as SkyGIS.Engine.CadDatOp.ObjDat).Lab.Copy();
                lab.name = Strings.GetStringByToken(686) + side;
                labs.Add(lab);
            }

            parcel.ParcelObject.Lab.bodys.AddRange(labs);
        }

        /// <summary>
        /// Partitions Parcels with a pairwise equality check, sorts each partition with a pairwise
        /// comparison, then rebuilds Parcels by concatenating the partitions in the order fz分组
        /// returned them.
        /// </summary>
        private void GroupAndSortParcels()
        {
            List<List<ParcelBuilding>> groups = RalvoDor.DatServices.fz分组<ParcelBuilding>(Parcels, DelegateCache.LabelScriptComparerAlt ?? (DelegateCache.LabelScriptComparerAlt = new RalvoDor.DatServices.二参数<ParcelBuilding>(DelegateCache.Instance.CompareScriptResultsEqual)));

            foreach (List<ParcelBuilding> group in groups)
            {
                CoreSYS.LinqExp.SortSky<ParcelBuilding>(group, DelegateCache.LabelScriptNumericComparisonAlt ?? (DelegateCache.LabelScriptNumericComparisonAlt = new CoreSYS.LinqExp.CachedSortComparison<ParcelBuilding>(DelegateCache.Instance.CompareScriptValueGreater)));
            }

            // A new list replaces the old one, so any other holder of the previous list keeps the
            // old order.
            Parcels = new List<ParcelBuilding>();

            foreach (List<ParcelBuilding> group in groups)
            {
                Parcels.AddRange(group);
            }
        }

        /// <summary>
        /// Returns a new list: every entry of primaryLabels keeps its place, including duplicates,
        /// and each extra label is appended only when no entry in the growing result has its name.
        /// For primary [a, b] and extra [b, c, c], the result is [a, b, c]. Appended labels are new
        /// DataLabel objects that copy name, value and 图形.
        /// </summary>
        public static List<DataLabel> MergeLabLists(String name, List<DataLabel> primaryLabels, List<DataLabel> extraLabels)
        {
            List<DataLabel> result = primaryLabels.ToList();

            foreach (DataLabel dat in extraLabels)
            {
                Boolean isNew = true;

                foreach (DataLabel existing in result)
                {
                    if (dat.name == existing.name)
                    {
                        isNew = false;
                        break;
                    }
                }

                if (isNew)
                {
                    result.Add(new DataLabel(dat.name, dat.value, dat.图形));
                }
            }

            return result;
        }

        /// <summary>
        /// Fills labels through AddDatLabel, which receives the list by ref on every call. The
        /// index is zero-based and is shown one-based.
        /// </summary>
        private List<String> CollectFloorLabels(BuildingFloorModel floor, SkyGIS.Engine.CadDatOp.ObjDat target, Int32 index, Int32 count)
        {
            List<String> labels = new List<String>();
            AddDatLabel(target, Strings.GetStringByToken(25946), target.en.ObjectId.OldId.ToString(), ref labels);
            // With index 0 and count 3, the value is the anchor script result, the separator
            // token, 1, the separator token again, and 3. The next label omits the count.
            AddDatLabel(target, Strings.GetStringByToken(29796), floor.Selection.Anchor.ObjData.Lab.RunScript(Strings.GetStringByToken(29810), "", true, Strings.GetStringByToken(1858)) + Strings.GetStringByToken(3380) + (index + 1).ToString() + Strings.GetStringByToken(3380) + count.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29830), floor.Selection.Anchor.ObjData.Lab.RunScript(Strings.GetStringByToken(29810), "", true, Strings.GetStringByToken(1858)) + Strings.GetStringByToken(3380) + (index + 1).ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(25968), (index + 1).ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(25980), count.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29844), floor.面积系数, ref labels);
            // Each area is added twice, once through FormatNumber and once as raw ToString text.
            AddDatLabel(target, Strings.GetStringByToken(29858), FormatNumber(floor.图形面积), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29872), floor.图形面积.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29888), FormatNumber(floor.建筑占地面积), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29902), floor.建筑占地面积.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29918), FormatNumber(floor.建筑面积), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29932), floor.建筑面积.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29948), FormatNumber(floor.BuildingObject.tagDouble2), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29962), floor.BuildingObject.tagDouble2.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29978), floor.部件名称, ref labels);
            AddDatLabel(target, Strings.GetStringByToken(29992), floor.JoinPartNames(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(30008), floor.Selection.GetAllObjects().Count.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(30020), Strings.GetStringByToken(21580), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(30034), floor.GetBuildingRecord().建筑结构, ref labels);
            AddDatLabel(target, Strings.GetStringByToken(25992), floor.GetBuildingRecord().dm代码, ref labels);
            AddDatLabel(target, Strings.GetStringByToken(30048), floor.GetBuildingRecord().zjwb注记文本, ref labels);
            // Joins the above- and below-ground counts with a separator, then removes two token
            // strings from the combined text.
            AddDatLabel(target, Strings.GetStringByToken(30062), (floor.地上层数.ToString() + Strings.GetStringByToken(24892) + floor.地下层数.ToString()).Replace(Strings.GetStringByToken(30076), "").Replace(Strings.GetStringByToken(3556), ""), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(26008), floor.地上层数.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(26022), floor.地下层数.ToString(), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(26036), floor.总层数.ToString(), ref labels);
            // Chooses between two tokens depending on whether GetFloorSetSize returns nonzero. The
            // label after it always takes the first of these tokens.
            AddDatLabel(target, Strings.GetStringByToken(30084), floor.GetFloorSetSize() != 0 ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630), ref labels);
            AddDatLabel(target, Strings.GetStringByToken(30100), Strings.GetStringByToken(4636), ref labels);
            return labels;
        }
    }
}
