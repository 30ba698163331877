/*
 * Collects one owner's floor-by-floor area items from a ParcelBuilding and turns them into
 * labelled drawing objects for area reports. The constructor runs BuildForOwner. It walks every
 * floor except zero for each building model, creates an AreaItem for each main building entry and
 * annex on that floor, and fills in own or shared area from the owner's report. The flat Units
 * list is then grouped two ways: by Index into Buildings and by SourceEntity into Groups, each
 * with a merged twin. GenerateObjects later reads those groups, clones item shapes, stacks label
 * lists onto them and wraps each group in a convex-hull outline; through BuildMergedObjects it
 * merges compatible items into polylines and numbers them. Area totals and share text are summed
 * from Groups, so they depend on construction having run.
 */
using System.Collections.Generic;
using System.Linq;
using AreaReport;
using AreaReporting;
using AreaReporting2;
using BuildingAreaReport;
using BuildingAreaReports;
using BuildingAreas;
using BuildingFloors;
using BuildingModel;
using CadBuildingGrouping;
using CadTopologyTools;
using CoreSYS2;
using HouseAreaCalc;
using Households;
using LandParcels;
using ParcelLabeling;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using UnitAreas;
using Strings = StringTable.StringTable;

namespace LandParcels2
{
    /// <summary>
    /// Holds one owner's share of a parcel building: the raw items, their two groupings, and the
    /// parcel and owner links used for labels.
    /// </summary>
    internal class Parcel2
    {
        /// <summary>
        /// Read by ShareSummary for the reference area. The constructor never sets it, so it must
        /// be assigned before share text is requested.
        /// </summary>
        public Parcel2 Parent;
        /// <summary>
        /// Set by BuildForOwner. Its ParcelObject supplies the label scripts for code and owner
        /// text, and the parcel label attached to generated objects.
        /// </summary>
        public ParcelBuilding ProjectInfo;
        /// <summary>
        /// Flat list of every AreaItem the build kept, in floor, then model, then entry order; all
        /// later groupings are built from it.
        /// </summary>
        public List<AreaItem> Units;
        /// <summary>
        /// One HouseGroup per distinct item Index; each one carries its own FloorIndex in Floors.
        /// </summary>
        public List<HouseGroup> Buildings;
        /// <summary>
        /// Built from a separate set of HouseGroups passed through HouseGroup.MergeDuplicates, so
        /// merging never alters the groups held in Buildings.
        /// </summary>
        public List<HouseGroup> MergedBuildings;
        /// <summary>
        /// One summary per SourceEntity, each split into HouseGroups by Index; PrimaryArea and
        /// SecondaryArea sum over this list.
        /// </summary>
        public List<FloorAreaSummary> Groups;
        /// <summary>
        /// Merged twin of Groups, filled by BuildForOwner from freshly created summaries.
        /// </summary>
        public List<FloorAreaSummary> MergedGroups;
        public List<Parcel2> ChildParcels;
        /// <summary>
        /// Whether this is non-null is passed into every AreaItem and HouseGroup the build creates.
        /// It is also the source of the owner label copied onto generated outlines.
        /// </summary>
        public Household MainOwner;
        public List<Household> Owners;

        // 宗地 building 里户 owner 的不动产（各层面积项），见 BoundaryBuilder.BuildHierarchy
        public Parcel2(ParcelBuilding building, Household owner)
        {
            // Units and MergedGroups must exist before BuildForOwner runs, because it appends to
            // both; the other lists are assigned inside it.
            Units = new List<AreaItem>();
            MergedGroups = new List<FloorAreaSummary>();
            BuildForOwner(building, owner);
        }

        /// <summary>
        /// String-table tokens. When a label's name equals the text of any of these, MergeLabels
        /// joins its values as text instead of adding them, even when both values are numeric.
        /// </summary>
        private static readonly int[] NonSummedLabelTokens = { 24300, 25886, 25902, 25914, 25928, 25946, 25968, 25980, 25992, 26008, 26022, 26036 };

        #region  属性 ---------------  
        public string 宗地号
        {
            get
            {
                // Evaluated on every read rather than cached, so it reflects the parcel object's
                // current labels.
                return ProjectInfo.ParcelObject.Lab.RunScript("宗地编号", "", true, Strings.GetStringByToken(1858));
            }
        }

        public string 权利人
        {
            get
            {
                // Same script call as 宗地号, but with a key taken from the string table; also
                // evaluated on each read.
                return ProjectInfo.ParcelObject.Lab.RunScript(Strings.GetStringByToken(26198), "", true, Strings.GetStringByToken(1858));
            }
        }

        public double TotalArea()
        {
            // Adds the two area kinds over Groups; for example, 80 measured plus 12 allocated
            // gives 92.
            return PrimaryArea() + SecondaryArea();
        }

        #region 面积统计
        public double PrimaryArea()
        {
            // Returns 0 when there are no groups. Groups is assigned by the constructor, so it is
            // not null here after construction.
            if (Groups.Count == 0) return 0;
            // Each summary contributes its TotalMeasuredArea; TotalArea and the share texts treat
            // this as the primary part.
            return Groups.Sum(t => t.TotalMeasuredArea());
        }

        public double SecondaryArea()
        {
            if (Groups.Count == 0) return 0;
            // Allocated area per summary, which is the secondary part of every share text.
            return Groups.Sum(t => t.TotalAllocatedArea());
        }
        #endregion

        #endregion

        public List<ObjDat> GetUnitObjDats()
        {
            // Collects the Profile of each unit in Units order, one entry per item, including
            // items flagged IsUnallocated.
            List<ObjDat> items = new List<ObjDat>();
            foreach (AreaItem item in Units)
            {
                items.Add(item.Profile);
            }
            return items;
        }

        public string OwnerDisplayName()
        {
            // Without a main owner no share text is built, so Parent is not touched on this path.
            if (MainOwner == null)
            {
                return "";
            }
            // Name plus share text. ShareSummary dereferences Parent, so this throws a
            // NullReferenceException if MainOwner is set but Parent is not.
            return MainOwner.姓名 + ShareSummary();
        }

        /// <summary>
        /// Formats three areas, each with its percentage of reference to six decimals, into
        /// template 26096; for example, total 120 against reference 480 gives 25.000000. A zero
        /// reference produces the infinity or NaN results of double division in the text.
        /// </summary>
        public static string FormatShareSummary(double total, double primary, double secondary, double reference)
        {
            return string.Format(Strings.GetStringByToken(26096), new object[]
            {
                BoundaryBuilder.FormatNumber(total), (total / reference * 100d).ToString("f6"),
                BoundaryBuilder.FormatNumber(primary), (primary / reference * 100d).ToString("f6"),
                BoundaryBuilder.FormatNumber(secondary), (secondary / reference * 100d).ToString("f6")
            });
        }

        public string ShareSummary()
        {
            // Shares are measured against the parent's parcel metric rather than this item's own
            // area.
            double reference = Parent.ProjectInfo.TotalParcelMetric();
            return FormatShareSummary(PrimaryArea() + SecondaryArea(), PrimaryArea(), SecondaryArea(), reference);
        }

        public string BuildDescription()
        {
            string separator = Strings.GetStringByToken(1858);
            string code = ProjectInfo.ParcelObject.Lab.RunScript(Strings.GetStringByToken(26158), "", true, separator);
            string owners = ProjectInfo.ParcelObject.Lab.RunScript(Strings.GetStringByToken(26198), "", true, separator);
            // Owner text from the label script is split on the ideographic enumeration comma.
            // Three or more names collapse to the first two plus a count: A、B、C、D becomes A, the
            // separator, B, token 24898, 4 and token 24904.
            List<string> names = owners.Split(new char[] { '、' }).ToList();
            if (names.Count >= 3)
            {
                owners = names[0] + separator + names[1] + Strings.GetStringByToken(24898) + names.Count.ToString() + Strings.GetStringByToken(24904);
            }
            // An empty code or owner text is replaced by a string-table default.
            if (code == "")
            {
                code = Strings.GetStringByToken(26218);
            }
            if (owners == "")
            {
                owners = Strings.GetStringByToken(26230);
            }
            // Here the reference is 建筑面积 itself. The first percentage is therefore always
            // 100.000000 for a non-zero area, and with 建筑面积 200 a primary area of 150 shows
            // 75.000000.
            double area = ProjectInfo.建筑面积;
            return code + Strings.GetStringByToken(17544) + owners + FormatShareSummary(area, PrimaryArea(), SecondaryArea(), area);
        }

        /// <summary>
        /// Builds the label list for one HouseGroup, optionally with parcel totals and summary
        /// totals. Every label is inserted at index 0, so the returned order is the reverse of the
        /// code order: summary labels first, then parcel labels, then house labels, ending with the
        /// 25264 name label.
        /// </summary>
        private List<DataLabel> BuildGroupLabels(HouseGroup house, Parcel2 parcel, FloorAreaSummary summary)
        {
            string separator = Strings.GetStringByToken(1858);
            List<DataLabel> labels = new List<DataLabel>();
            string name = "";
            // If any item is primary, the name label uses a fixed token; a group with no primary
            // item is named by its floor text.
            if (house.Items.Where(t => t.IsPrimary).Count() > 0)
            {
                name = Strings.GetStringByToken(25254);
            }
            else
            {
                name = house.FloorText();
            }
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25264), name, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25276), house.FloorText(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25288), house.层高.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25304), house.Floors.Count.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25316), CoreSYS.Z.ListToTextDelVoid<string>(house.GetUnitNames(), separator, "", new int[0]), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25328), CoreSYS.Z.ListToTextDelVoid<string>(house.GetUseTypes(), separator, "", new int[0]), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25346), CoreSYS.Z.ListToTextDelVoid<string>(house.HouseNumbers(), separator, "", new int[0]), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25364), CoreSYS.Z.ListToTextDelVoid<string>(house.房屋结构, separator, "", new int[0]), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25376), house.建筑面积_单层.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25394), house.分摊面积_单层.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25412), house.独有面积_单层.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25430), house.GetStartFloor().ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25448), house.GetEndFloor().ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25466), house.GetFloorSpan().ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(24300), house.GetLevel().ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25484), house.GetTotalFloors().ToString(), false));
            // Parcel totals are added only when a parcel is passed; GenerateObjects always passes
            // this.
            if (parcel != null)
            {
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25498), parcel.TotalArea().ToString(), false));
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25514), parcel.PrimaryArea().ToString(), false));
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25530), parcel.SecondaryArea().ToString(), false));
            }
            // Summary labels appear only in the per-summary mode of GenerateObjects, which passes
            // the summary; the per-house mode passes null.
            if (summary != null)
            {
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25546), summary.TotalMeasuredArea().ToString(), false));
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25562), summary.TotalAllocatedArea().ToString(), false));
                // measured is measured plus allocated area, and difference is counted area minus
                // that sum; counted 100, measured 80 and allocated 15 give 95 and 5.
                double measured = summary.TotalMeasuredArea() + summary.TotalAllocatedArea();
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25578), measured.ToString(), false));
                double difference = summary.TotalCountedArea() - measured;
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25596), difference.ToString(), false));
                labels.Insert(0, new DataLabel(Strings.GetStringByToken(25614), summary.TotalCountedArea().ToString(), false));
            }
            return labels;
        }

        /// <summary>
        /// Item labels are inserted in reverse code order, so the 25818 length label ends up first.
        /// </summary>
        private List<DataLabel> BuildItemLabels(AreaItem item)
        {
            List<DataLabel> labels = new List<DataLabel>();
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25630), item.Prefix, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25646), item.Label, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25662), item.是否主体, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25678), item.BaseArea.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25694), item.UnitArea.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25710), item.UnitValue.ToString(), false));
            string allocatedMark = "";
            string ownMark = "";
            // Exactly one of the three mark labels receives token 4630: the unallocated mark for
            // unallocated items, the own mark when UnitValue exceeds 1e-05, otherwise the
            // allocated mark. The other two get 25726 for unallocated items, or 4636 otherwise.
            string unallocatedMark = Strings.GetStringByToken(4636);
            if (item.IsUnallocated)
            {
                allocatedMark = Strings.GetStringByToken(25726);
                ownMark = Strings.GetStringByToken(25726);
                unallocatedMark = Strings.GetStringByToken(4630);
            }
            else
            {
                unallocatedMark = Strings.GetStringByToken(4636);
                allocatedMark = Strings.GetStringByToken(4630);
                ownMark = Strings.GetStringByToken(4636);
                // 1e-05 treats tiny own values as zero, the same threshold the include filters in
                // GenerateObjects use.
                if (item.UnitValue > 1e-05)
                {
                    allocatedMark = Strings.GetStringByToken(4636);
                    ownMark = Strings.GetStringByToken(4630);
                }
            }
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25736), unallocatedMark, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25752), allocatedMark, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25768), ownMark, false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25784), item.Ratio.ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25800), item.Percent().ToString(), false));
            labels.Insert(0, new DataLabel(Strings.GetStringByToken(25818), item.Length.ToString(), false));
            return labels;
        }

        /// <summary>
        /// Decides whether item b may join a group that already holds a; the checks run in order
        /// and the first decisive one wins. Differing entity handles refuse, and so does the global
        /// merge switch being off. Differing IsUnallocated refuses next.
        /// </summary>
        bool CanMerge(AreaItem a, AreaItem b)
        {
            if (a.EntityHandle() != b.EntityHandle()) return false;
            if (!RalvoDor.AppHost.AppContext.fct_合并逻辑幢) return false;
            if (a.IsUnallocated != b.IsUnallocated) return false;
            // A formula mark containing 合并 accepts the pair at once when its switch is on,
            // skipping the prefix, coefficient and owner checks below.
            if (b.FormulaMark().Contains("合并") && RalvoDor.AppHost.AppContext.fct_合并逻辑幢_备注为合并) return true;
            if (RalvoDor.AppHost.AppContext.fct_合并逻辑幢_结构名称相同)
            {
                if (b.Prefix != a.Prefix) return false;
            }
            if (RalvoDor.AppHost.AppContext.fct_合并逻辑幢_面积公式相同)
            {
                // Coefficients are compared as six-decimal strings, so 0.5 and 0.5000004 count as
                // equal while 0.5 and 0.500001 do not.
                if (b.Formula.系数.ToString("f6") != a.Formula.系数.ToString("f6")) return false;
            }
            // When both items have exactly one owner, b's owners must contain all of a's. An item
            // with one owner is not blocked here against an item with several.
            if (RalvoDor.AppHost.AppContext.fct_独有户主相同 && b.户主.Count == 1)
            {
                if (a.户主.Count == 1 && !b.ContainsAll(a)) return false;
            }
            if (RalvoDor.AppHost.AppContext.fct_分摊户主相同)
            {
                // The shared-owner rule applies only when both sides have more than one owner;
                // mixed counts pass.
                if (b.户主.Count > 1 && a.户主.Count > 1 && !b.ContainsAll(a)) return false;
            }
            return true;
        }

        /// <summary>
        /// Groups items by SourceEntity reference, builds merged objects for each group
        /// independently and concatenates the results. Numbering from AddIndexLabels therefore
        /// restarts in every source group.
        /// </summary>
        private List<ObjDat> BuildUnitObjects(List<AreaItem> items, ref List<ObjDat> created, out List<ObjDat> mainObjects, out List<ObjDat> annexObjects)
        {
            List<ObjDat> result = new List<ObjDat>();
            mainObjects = new List<ObjDat>();
            annexObjects = new List<ObjDat>();
            foreach (List<AreaItem> group in RalvoDor.DatServices.fz分组<AreaItem>(items, (x, y) => x.SourceEntity == y.SourceEntity))
            {
                List<ObjDat> groupMain, groupAnnex;
                List<ObjDat> objects = BuildMergedObjects(group, ref created, out groupMain, out groupAnnex);
                mainObjects.AddRange(groupMain);
                annexObjects.AddRange(groupAnnex);
                result.AddRange(objects);
            }
            return result;
        }

        /// <summary>
        /// Symmetric overlap test: the inner span from ObjDatClassifier must reach MoJu, 0.2, in
        /// both argument orders, with 0.001 passed as tolerance.
        /// </summary>
        private bool IsOverlapping(AreaItem a, AreaItem b)
        {
            double MoJu = 0.2;
            return ObjDatClassifier.GetMaxInnerSpan(b.Profile.ver.ps, a.Profile.ver.ps, 0.001) >= MoJu &&
                ObjDatClassifier.GetMaxInnerSpan(a.Profile.ver.ps, b.Profile.ver.ps, 0.001) >= MoJu;
        }

        /// <summary>
        /// Grows one cluster from the first item. Each pass adds the first remaining item that
        /// overlaps any cluster member, then restarts, until a pass adds nothing. Overlap is
        /// followed transitively: if A overlaps B and B overlaps C, all three join even if A and C
        /// do not touch. Items never reached come back through rest.
        /// </summary>
        private List<AreaItem> SplitConnected(List<AreaItem> items, out List<AreaItem> rest)
        {
            rest = new List<AreaItem>();
            // Zero or one item returns the input list itself, with an empty rest.
            if (items.Count <= 1)
            {
                return items;
            }
            List<AreaItem> Lists = new List<AreaItem>() { items[0] };
            List<AreaItem> newLists = items.ToList();
            newLists.RemoveAt(0);
            bool isAdded;
            do
            {
                isAdded = false;
                for (int i = 0; i < newLists.Count; i++)
                {
                    AreaItem target = newLists[i];
                    bool tm = false;
                    foreach (AreaItem wants in Lists)
                    {
                        if (IsOverlapping(target, wants))
                        {
                            tm = true;
                            break;
                        }
                    }
                    if (tm)
                    {
                        isAdded = true;
                        Lists.Add(target);
                        newLists.Remove(target);
                        // Breaking after one addition restarts the scan, so later items are
                        // checked against the grown cluster; the loop ends after a full pass with
                        // no addition.
                        break;
                    }
                }
            } while (isAdded);
            rest = newLists;
            return Lists;
        }

        /// <summary>
        /// Peels clusters off with SplitConnected until nothing is left, so every item lands in
        /// exactly one cluster. An empty input yields one empty cluster; BuildMergedObjects passes
        /// only non-empty groups.
        /// </summary>
        private List<List<AreaItem>> SplitAllConnected(List<AreaItem> items)
        {
            var groups = new List<List<AreaItem>>();
            var Waiting = items.ToList();
            List<AreaItem> nextParcels;

            do
            {
                var only1 = SplitConnected(Waiting, out nextParcels);

                groups.Add(only1);
                if (nextParcels.Count < 1)
                    return groups;
                Waiting = nextParcels;
            } while (true);
        }

        /// <summary>
        /// Turns one source group's items into final objects in three stages: greedy grouping by
        /// CanMerge, splitting each group into overlapping clusters, then emitting either the
        /// items' own Target clones or merged polylines. The results are sorted and given index
        /// labels, with main objects first.
        /// </summary>
        private List<ObjDat> BuildMergedObjects(List<AreaItem> items, ref List<ObjDat> created, out List<ObjDat> mainObjects, out List<ObjDat> annexObjects)
        {
            List<List<AreaItem>> groups = new List<List<AreaItem>>();
            foreach (AreaItem item in items)
            {
                // An item joins the first existing group that has any member CanMerge accepts it
                // with; otherwise it starts a new group. A match with a single member is enough.
                bool interesting = true;
                foreach (List<AreaItem> group in groups)
                {
                    foreach (AreaItem other in group)
                    {
                        if (CanMerge(other, item))
                        {
                            interesting = false;
                        }
                    }
                    if (!interesting)
                    {
                        group.Add(item);
                        break;
                    }
                }
                if (interesting)
                {
                    groups.Add(new List<AreaItem>() { item });
                }
            }
            List<List<AreaItem>> split = new List<List<AreaItem>>();
            foreach (List<AreaItem> group in groups)
            {
                // Mergeable items that do not overlap spatially end up in separate clusters, so
                // only spatially connected items are merged together.
                split.AddRange(SplitAllConnected(group));
            }
            groups = split;

            List<ObjDat> main = new List<ObjDat>();
            List<ObjDat> annex = new List<ObjDat>();
            for (int x = 0; x < groups.Count; x++)
            {
                List<AreaItem> group = groups[x];
                // The source entity of each cluster's first item gets its DatLab name set to token
                // 574. This renames the shared source object, not a clone.
                group[0].SourceEntity.ObjData.DatLab.name = Strings.GetStringByToken(574);
                // Single items, or all items when the merge switch is off, pass their Target
                // through unchanged, sorted into main or annex by IsMain. Items without a Target
                // are skipped.
                if (group.Count == 1 || !RalvoDor.AppHost.AppContext.fct_合并逻辑幢)
                {
                    foreach (AreaItem item in group)
                    {
                        if (item.Target != null)
                        {
                            if (item.IsMain)
                            {
                                main.Add(item.Target);
                            }
                            else
                            {
                                annex.Add(item.Target);
                            }
                        }
                    }
                }
                else
                {
                    List<ObjDat> targets = new List<ObjDat>();
                    foreach (AreaItem item in group)
                    {
                        if (item.Target != null)
                        {
                            targets.Add(item.Target);
                        }
                    }
                    if (targets.Count > 0)
                    {
                        List<ObjDat> remaining = new List<ObjDat>();
                        // PolylineGrouper builds the merged outlines from the clones. Only these
                        // new polylines are appended to created; single-item Targets are not.
                        List<ObjDat> polylines = PolylineGrouper.BuildPolylinesFromObjects(targets, ref remaining);
                        List<AreaReport3> parentBodies = new List<AreaReport3>();
                        List<AreaReport3> bodies = new List<AreaReport3>();
                        List<List<DataLabel>> labelSets = new List<List<DataLabel>>();
                        foreach (AreaItem item in group)
                        {
                            if (item.Target != null)
                            {
                                ObjDat target = item.Target;
                                labelSets.Add(target.Lab.dats);
                                parentBodies.AddRange(target.Lab.parbodys);
                                bodies.AddRange(target.Lab.bodys);
                            }
                        }
                        // Parent and child bodies from all members are pooled and deduplicated, so
                        // each report body appears once on the merged result.
                        parentBodies = RalvoDor.DatServices.sc删除重复<AreaReport3>(parentBodies, t => t);
                        bodies = RalvoDor.DatServices.sc删除重复<AreaReport3>(bodies, t => t);
                        List<DataLabel> mergedLabels = MergeLabels(labelSets);
                        // Every polyline from this cluster receives the same label-list and
                        // body-list instances, and all are filed as main or annex according to the
                        // cluster's first item.
                        foreach (ObjDat polyline in polylines)
                        {
                            created.Add(polyline);
                            polyline.Lab.dats = mergedLabels;
                            polyline.Lab.bodys = bodies;
                            polyline.Lab.parbodys = parentBodies;
                            if (group[0].IsMain)
                            {
                                main.Add(polyline);
                            }
                            else
                            {
                                annex.Add(polyline);
                            }
                        }
                    }
                }
            }
            // Both lists are ordered by the numeric value of the 26262 script; values that fail to
            // parse are read as 0 by ReadNumber.
            CoreSYS.LinqExp.SortSky<ObjDat>(main, CompareMain);
            CoreSYS.LinqExp.SortSky<ObjDat>(annex, CompareAnnex);
            // Main objects get numbered 25846 labels and blank 25858 labels, and annex objects get
            // the reverse, so both lists carry both names. The blank label is inserted later, so
            // it sits before the numbered one.
            AddIndexLabels(main, Strings.GetStringByToken(25846), false);
            AddIndexLabels(main, Strings.GetStringByToken(25858), true);
            AddIndexLabels(annex, Strings.GetStringByToken(25858), false);
            AddIndexLabels(annex, Strings.GetStringByToken(25846), true);
            mainObjects = main;
            annexObjects = annex;
            List<ObjDat> all = new List<ObjDat>();
            all.AddRange(main);
            all.AddRange(annex);
            // A running number across main, then annex, ends up first in each label list. With two
            // main objects and one annex they get 1, 2 and 3, while 25846 shows 1 and 2 on the
            // main objects and 25858 shows 1 on the annex.
            AddIndexLabels(all, Strings.GetStringByToken(25872), false);
            return all;
        }

        /// <summary>
        /// Prepends one label per object, numbered from 1 in list order. When blank is set the
        /// value is empty, so the column exists without a number.
        /// </summary>
        private void AddIndexLabels(List<ObjDat> objects, string name, bool blank = false)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (!blank)
                {
                    objects[i].DatLab.dats.Insert(0, new DataLabel(name, (i + 1).ToString(), false));
                }
                else
                {
                    objects[i].DatLab.dats.Insert(0, new DataLabel(name, "", false));
                }
            }
        }

        private double ReadNumber(ObjDat obj, string script)
        {
            // A failed parse leaves value at 0, so objects whose script text is not numeric sort
            // together.
            string text = obj.DatLab.RunScript(script, "", true, Strings.GetStringByToken(1858));
            double value = 0d;
            double.TryParse(text, out value);
            return value;
        }

        /// <summary>
        /// Combines label lists by name: the first occurrence of a name is copied into the result
        /// and later ones are folded into it. Numeric pairs are added unless the name contains a
        /// dot or matches a NonSummedLabelTokens text; other differing values are joined with
        /// separator 1858. So 12.5 and 7.5 become 20, while X and Y become X, the separator, Y.
        /// </summary>
        private List<DataLabel> MergeLabels(List<List<DataLabel>> labelSets)
        {
            List<DataLabel> merged = new List<DataLabel>();
            foreach (List<DataLabel> labels in labelSets)
            {
                foreach (DataLabel label in labels)
                {
                    DataLabel existing = FindLabel(merged, label.name);
                    if (existing == null)
                    {
                        existing = new DataLabel(label.name, label.value, false);
                        merged.Add(existing);
                    }
                    else
                    {
                        double first, second;
                        if (double.TryParse(existing.value, out first) && double.TryParse(label.value, out second)
                            && !existing.name.Contains('.')
                            && !NonSummedLabelTokens.Any(token => existing.name == Strings.GetStringByToken(token)))
                        {
                            existing.value = (first + second).ToString();
                        }
                        else if (existing.value != label.value && existing.value.Trim() != "")
                        {
                            existing.value = existing.value + Strings.GetStringByToken(1858) + label.value;
                        }
                    }
                }
            }
            return merged;
        }

        /// <summary>
        /// Linear search that returns the first label with exactly this name, or null.
        /// </summary>
        private DataLabel FindLabel(List<DataLabel> labels, string name)
        {
            foreach (DataLabel label in labels)
            {
                if (label.name == name)
                {
                    return label;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns new labels named prefix plus token 24892 plus the original name, with the same
        /// values; the input list is left unchanged.
        /// </summary>
        private List<DataLabel> PrefixLabels(List<DataLabel> labels, string prefix)
        {
            List<DataLabel> result = new List<DataLabel>();
            foreach (DataLabel label in labels)
            {
                result.Add(new DataLabel(prefix + Strings.GetStringByToken(24892) + label.name, label.value, false));
            }
            return result;
        }

        /// <summary>
        /// Appends to target a renamed copy of each object's Lab, so the outline lists its units as
        /// bodies under one name.
        /// </summary>
        private void AddBodies(ObjDat target, List<ObjDat> objects, string name)
        {
            foreach (ObjDat obj in objects)
            {
                AreaReport3 body = obj.Lab.Copy();
                body.name = name;
                target.DatLab.bodys.Add(body);
            }
        }

        /// <summary>
        /// Builds one outline per house group: from Buildings, or from MergedBuildings when merged
        /// is set, when byHouse is true, and otherwise per house inside each summary. Unit objects
        /// are attached as the outline's bodies. The include flags pick which items contribute
        /// shapes, and includeEmpty keeps outlines whose own area sums to 0. created collects each
        /// new outline and merged polyline. In summary mode a null follows each summary, so callers
        /// must skip nulls.
        /// </summary>
        public List<ObjDat> GenerateObjects(bool byHouse, bool merged, bool includeOwn, bool includeShared, bool includeUnallocated, bool includeEmpty, ref List<ObjDat> created, string layerName = "")
        {
            List<ObjDat> result = new List<ObjDat>();
            if (byHouse)
            {
                List<HouseGroup> houses = Buildings;
                if (merged)
                {
                    houses = MergedBuildings;
                }
                foreach (HouseGroup house in houses)
                {
                    // The outline starts as a clone of the parcel object; its ver is rebuilt from
                    // the shape vertices and pointed back at the clone.
                    ObjDat outline = ProjectInfo.ParcelObject.CloneObjDat();
                    outline.ver = new ObjVer(outline.ver.GetShpVers());
                    outline.ver.obj = outline;
                    outline.layerName_虚拟 = Strings.GetStringByToken(26048);
                    AreaReport3 outlineLabels = new AreaReport3();
                    // A fresh AreaReport3 with a copied dats list lets house labels be prepended
                    // without inserting them into the list the clone started with.
                    outlineLabels.dats = outline.DatLab.dats.ToList();
                    outline.DatLab = outlineLabels;
                    List<DataLabel> houseLabels = BuildGroupLabels(house, this, null);
                    outlineLabels.dats.InsertRange(0, houseLabels);
                    List<DataLabel> prefixed = PrefixLabels(houseLabels, Strings.GetStringByToken(26060));
                    List<BoundaryPoint> points = new List<BoundaryPoint>();
                    // ownTotal adds UnitValue over every item, including items the filters below
                    // exclude, so includeEmpty judges the whole house.
                    double ownTotal = 0d;
                    foreach (AreaItem item in house.Items)
                    {
                        bool include = true;
                        ownTotal += item.UnitValue;
                        // Unallocated items depend only on includeUnallocated. Other items must
                        // pass both checks, so an item with both own and shared area needs
                        // includeOwn and includeShared.
                        if (!includeUnallocated && item.IsUnallocated)
                        {
                            include = false;
                        }
                        else
                        {
                            if (!includeOwn && item.UnitValue > 1e-05)
                            {
                                include = false;
                            }
                            if (!includeShared && item.UnitArea > 1e-05)
                            {
                                include = false;
                            }
                        }
                        if (include)
                        {
                            points.AddRange(item.Profile.ver.ps);
                            // Each included item gets a fresh clone as Target. Its item labels
                            // come first, then the prefixed house labels, then the clone's
                            // existing labels; AttachBodies runs after Target is set.
                            ObjDat copy = item.Profile.CloneObjDat();
                            copy.DatLab = copy.Lab.Copy();
                            item.Target = copy;
                            item.AttachBodies();
                            AreaReport3 itemLabels = new AreaReport3();
                            itemLabels.dats = copy.DatLab.dats.ToList();
                            itemLabels.dats.InsertRange(0, prefixed);
                            itemLabels.dats.InsertRange(0, BuildItemLabels(item));
                            itemLabels.parbodys = copy.Lab.parbodys;
                            itemLabels.bodys = copy.Lab.bodys;
                            copy.DatLab = itemLabels;
                        }
                    }
                    bool hasArea = true;
                    // With includeEmpty off, a house whose own values sum to 0 or less produces no
                    // outline, even if some items passed the filters.
                    if (!includeEmpty && ownTotal <= 0d)
                    {
                        hasArea = false;
                    }
                    if (points.Count != 0 && hasArea)
                    {
                        List<ObjDat> mainObjects, annexObjects;
                        // Unit objects are built from all the house's items, and
                        // BuildMergedObjects only emits items whose Target is set.
                        List<ObjDat> unitObjects = BuildUnitObjects(house.Items, ref created, out mainObjects, out annexObjects);
                        // The first point is repeated before the hull is taken. The outline
                        // geometry is the convex hull of all included item vertices, so concave
                        // house shapes are filled out.
                        points.Add(points[0]);
                        List<BoundaryPoint> hull = new ObjVer(points, null).GetConvexHull();
                        // The hull is applied to a copy of the outline's entity, which is then
                        // cleaned, turned clockwise, boxed and saved before the outline takes over
                        // the entity and points; a polyline entity is closed.
                        Autodesk.AutoCAD.DatabaseServices.Entity entity = SkyGIS.o.CopyEntity_(outline.en);
                        ObjDat shape = new ObjDat(entity, true, true);
                        shape.ver.ps = hull;
                        shape.ver.删除回头线和直线点();
                        shape.ver.删除回头线和直线点();
                        shape.ver.get转换为顺时针();
                        shape.ver.box = new SortBox(hull);
                        shape.ver.SaveVer_();
                        Autodesk.AutoCAD.DatabaseServices.Polyline polyline = shape.en as Autodesk.AutoCAD.DatabaseServices.Polyline;
                        if (polyline != null)
                        {
                            polyline.Closed = true;
                        }
                        outline.db_ = entity;
                        outline.ver.ps = shape.ver.ps;
                        outline.ver.box = new SortBox(outline.ver.ps);
                        // 四至 and PolsObjDats are cleared once the geometry has changed.
                        outline.ver.四至 = null;
                        outline.PolsObjDats = null;
                        created.Add(outline);
                        foreach (ObjDat unit in unitObjects)
                        {
                            unit.layerName_虚拟 = layerName;
                            // In this mode the parcel label is added to a unit's bodys and
                            // parbodys only when no entry with the same name exists. Merged
                            // polylines that share body lists therefore receive it once.
                            if (unit.Lab.bodys.Where(t => t.name == ProjectInfo.ParcelObject.Lab.name).Count() == 0)
                            {
                                unit.Lab.bodys.Add(ProjectInfo.ParcelObject.Lab);
                            }
                            if (unit.Lab.parbodys.Where(t => t.name == ProjectInfo.ParcelObject.Lab.name).Count() == 0)
                            {
                                unit.Lab.parbodys.Add(ProjectInfo.ParcelObject.Lab);
                            }
                        }
                        // Units are registered under layerName on the outline's body and also
                        // listed as renamed body copies; tagObjDat points back to the parcel
                        // object.
                        outline.body = new ObjRefOp<ObjDat>();
                        outline.body.Adds(layerName, unitObjects);
                        AddBodies(outline, unitObjects, Strings.GetStringByToken(26070));
                        outline.DatLab.parbodys.Add(ProjectInfo.ParcelObject.Lab);
                        outline.DatLab.bodys.Add(ProjectInfo.ParcelObject.Lab);
                        outline.tagObjDat = ProjectInfo.ParcelObject;
                        result.Add(outline);
                    }
                }
            }
            else
            {
                List<FloorAreaSummary> summaries = Groups;
                if (merged)
                {
                    summaries = MergedGroups;
                }
                foreach (FloorAreaSummary summary in summaries)
                {
                    foreach (HouseGroup house in summary.Units)
                    {
                        // In summary mode the outline clones the first unit detail's object
                        // instead of the parcel object, and the house labels include the summary
                        // totals.
                        ObjDat outline = summary.FirstUnitDetail().ObjData.CloneObjDat();
                        outline.layerName_虚拟 = Strings.GetStringByToken(26048);
                        AreaReport3 outlineLabels = new AreaReport3();
                        outlineLabels.dats = outline.DatLab.dats.ToList();
                        outline.DatLab = outlineLabels;
                        List<DataLabel> houseLabels = BuildGroupLabels(house, this, summary);
                        outlineLabels.dats.InsertRange(0, houseLabels);
                        List<DataLabel> prefixed = PrefixLabels(houseLabels, Strings.GetStringByToken(26060));
                        List<BoundaryPoint> points = new List<BoundaryPoint>();
                        double ownTotal = 0d;
                        foreach (AreaItem item in house.Items)
                        {
                            ownTotal += item.UnitValue;
                            bool include = true;
                            if (!includeUnallocated && item.IsUnallocated)
                            {
                                include = false;
                            }
                            else
                            {
                                if (!includeOwn && item.UnitValue > 1e-05)
                                {
                                    include = false;
                                }
                                if (!includeShared && item.UnitArea > 1e-05)
                                {
                                    include = false;
                                }
                            }
                            if (include)
                            {
                                points.AddRange(item.Profile.ver.ps);
                                ObjDat copy = item.Profile.CloneObjDat();
                                copy.DatLab = copy.Lab.Copy();
                                // Here bodys and parbodys are copied into new lists before the
                                // item is attached.
                                copy.DatLab.bodys = copy.DatLab.bodys.ToList();
                                copy.DatLab.parbodys = copy.DatLab.parbodys.ToList();
                                item.Target = copy;
                                item.AttachBodies();
                                AreaReport3 itemLabels = new AreaReport3();
                                itemLabels.dats = copy.DatLab.dats.ToList();
                                itemLabels.dats.InsertRange(0, prefixed);
                                itemLabels.dats.InsertRange(0, BuildItemLabels(item));
                                itemLabels.parbodys = copy.Lab.parbodys;
                                itemLabels.bodys = copy.Lab.bodys;
                                copy.DatLab = itemLabels;
                            }
                        }
                        bool hasArea = true;
                        if (!includeEmpty && ownTotal <= 0d)
                        {
                            hasArea = false;
                        }
                        if (points.Count != 0 && hasArea)
                        {
                            List<ObjDat> mainObjects, annexObjects;
                            List<ObjDat> unitObjects = BuildUnitObjects(house.Items, ref created, out mainObjects, out annexObjects);
                            points.Add(points[0]);
                            List<BoundaryPoint> hull = new ObjVer(points, null).GetConvexHull();
                            Autodesk.AutoCAD.DatabaseServices.Entity entity = SkyGIS.o.CopyEntity_(outline.en);
                            ObjDat shape = new ObjDat(entity, true, true);
                            shape.ver.ps = hull;
                            shape.ver.删除回头线和直线点();
                            shape.ver.删除回头线和直线点();
                            shape.ver.get转换为顺时针();
                            shape.ver.box = new SortBox(hull);
                            shape.ver.SaveVer_();
                            Autodesk.AutoCAD.DatabaseServices.Polyline polyline = shape.en as Autodesk.AutoCAD.DatabaseServices.Polyline;
                            if (polyline != null)
                            {
                                polyline.Closed = true;
                            }
                            outline.db_ = entity;
                            outline.ver.ps = shape.ver.ps;
                            outline.ver.box = new SortBox(outline.ver.ps);
                            outline.ver.四至 = null;
                            outline.PolsObjDats = null;
                            created.Add(outline);
                            foreach (ObjDat unit in unitObjects)
                            {
                                unit.layerName_虚拟 = layerName;
                                // Unlike house mode, the parcel label is appended here without a
                                // same-name check.
                                unit.Lab.bodys.Add(ProjectInfo.ParcelObject.Lab);
                                unit.Lab.parbodys.Add(ProjectInfo.ParcelObject.Lab);
                            }
                            outline.body = new ObjRefOp<ObjDat>();
                            outline.body.Adds(layerName, unitObjects);
                            AddBodies(outline, unitObjects, Strings.GetStringByToken(26070));
                            // Parent bodies carry both the first unit detail's marker parcel and
                            // its object, and tagObjDat points to the unit detail object.
                            outline.DatLab.parbodys.Add(summary.FirstUnitDetail().Marker.ParcelObject.Lab);
                            outline.DatLab.parbodys.Add(summary.FirstUnitDetail().ObjData.Lab);
                            outline.DatLab.bodys.Add(ProjectInfo.ParcelObject.Lab);
                            outline.tagObjDat = summary.FirstUnitDetail().ObjData;
                            result.Add(outline);
                        }
                    }
                    // Separator entry closing each summary's outlines; it is added even when the
                    // summary produced no outline.
                    result.Add(null);
                }
            }
            // A copy of the owner's label, renamed by token 26086, is added to every non-null
            // outline's bodies; nulls from summary mode are skipped.
            if (MainOwner != null)
            {
                AreaReport3 owner = MainOwner.DataLabel.Copy();
                owner.name = Strings.GetStringByToken(26086);
                foreach (ObjDat obj in result)
                {
                    if (obj != null)
                    {
                        obj.Lab.bodys.Add(owner);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// One HouseGroup per item list; the flag tells each group whether a main owner exists.
        /// </summary>
        private List<HouseGroup> CreateHouseGroups(List<List<AreaItem>> groups)
        {
            List<HouseGroup> houses = new List<HouseGroup>();
            foreach (List<AreaItem> group in groups)
            {
                houses.Add(new HouseGroup(group, MainOwner != null));
            }
            return houses;
        }

        private List<FloorAreaSummary> CreateFloorSummaries(List<List<AreaItem>> groups)
        {
            List<FloorAreaSummary> summaries = new List<FloorAreaSummary>();
            foreach (List<AreaItem> group in groups)
            {
                FloorAreaSummary summary = new FloorAreaSummary();
                // Within one source group, items are split by Index and ordered by the first
                // item's Index before they become that summary's house groups.
                List<List<AreaItem>> levels = RalvoDor.DatServices.fz分组<AreaItem>(group, (x, y) => x.Index == y.Index);
                CoreSYS.LinqExp.SortSky<List<AreaItem>>(levels, (x, y) => x[0].Index > y[0].Index);
                foreach (List<AreaItem> level in levels)
                {
                    summary.Units.Add(new HouseGroup(level, MainOwner != null));
                }
                summaries.Add(summary);
            }
            return summaries;
        }

        /// <summary>
        /// Sets back-references: summaries to this parcel, houses to their summary, items to their
        /// house, and each Buildings group to this parcel. Groups and Buildings must be built
        /// first. An item's Context is set only through Groups, because the Buildings loop sets
        /// Parcel only.
        /// </summary>
        private void LinkParents()
        {
            foreach (FloorAreaSummary summary in Groups)
            {
                summary.Project = this;
                foreach (HouseGroup house in summary.Units)
                {
                    house.Summary = summary;
                    foreach (AreaItem item in house.Items)
                    {
                        item.Context = house;
                    }
                }
            }
            foreach (HouseGroup house in Buildings)
            {
                house.Parcel = this;
            }
        }

        /// <summary>
        /// Builds the item list for all households rather than one owner. For each floor from minus
        /// 地下层数 to 地上层数, skipping 0, and each building model, it gathers every household's report
        /// unit for that floor. Their 独有建筑面积 and 分摊建筑面积 are summed into each item. With 地下层数 2 and
        /// 地上层数 5, the floors are -2, -1 and 1 to 5.
        /// </summary>
        private void Build(ParcelBuilding building)
        {
            ProjectInfo = building;
            List<AreaReportBuilder> builders = new List<AreaReportBuilder>();
            foreach (Household household in building.HouseholdPanel.WorkingRoot.Sections)
            {
                builders.Add(building.HouseholdPanel.Zones.FindGroup(household));
            }
            for (int floor = 0 - ProjectInfo.地下层数; floor <= ProjectInfo.地上层数; floor++)
            {
                if (floor == 0) continue;
                foreach (BuildingModel2 model in building.Buildings)
                {
                    List<BuildingReport> reports = new List<BuildingReport>();
                    foreach (AreaReportBuilder builder in builders)
                    {
                        BuildingReport report = builder.FindBuilding(model);
                        if (report == null) continue;
                        reports.Add(report);
                    }
                    List<Unit> units = new List<Unit>();
                    foreach (BuildingReport report in reports)
                    {
                        Unit unit = report.FindUnit(floor);
                        if (unit == null) continue;
                        units.Add(unit);
                    }
                    // topFloor starts fresh per model and floor. Once an entry or annex is
                    // included through the floor-range test, it is cleared for all later entries
                    // and annexes of this model on this floor.
                    bool topFloor = model.IsTopFloor(floor);
                    foreach (BuildingGroup entry in model.Entries)
                    {
                        bool include = false;
                        // An entry is taken on a top floor when its floor set is non-empty. On
                        // other floors it is taken when the floor is inside its counts and differs
                        // from its floor set size.
                        if (topFloor && entry.MainBuilding.GetFloorSetSize() != 0)
                        {
                            include = true;
                        }
                        else if (entry.MainBuilding.IsFloorWithinCounts(floor) && floor != entry.MainBuilding.GetFloorSetSize())
                        {
                            include = true;
                            topFloor = false;
                        }
                        if (include)
                        {
                            AreaItem item = new AreaItem(model, entry.MainBuilding, floor, MainOwner != null, topFloor);
                            // Items whose formula has 是否镂空 set are dropped and do not enter Units.
                            if (!item.Formula.公式.是否镂空)
                            {
                                Units.Add(item);
                                List<BuildingAreaSummary> parts = new List<BuildingAreaSummary>();
                                foreach (Unit unit in units)
                                {
                                    BuildingAreaSummary part = unit.FindPart(entry.MainBuilding.BuildingObject);
                                    if (part == null) continue;
                                    parts.Add(part);
                                }
                                item.BaseItems = parts;
                                // Own and shared areas are totals across all households' parts for
                                // this building object.
                                item.UnitValue = parts.Sum(t => t.独有建筑面积);
                                item.UnitArea = parts.Sum(t => t.分摊建筑面积);
                            }
                        }
                        foreach (FloorAreaReport annex in entry.Annexes)
                        {
                            bool includeAnnex = false;
                            if (topFloor && annex.GetFloorSetSize() != 0)
                            {
                                includeAnnex = true;
                            }
                            else if (annex.IsFloorWithinBounds(floor) && floor != annex.GetFloorSetSize())
                            {
                                includeAnnex = true;
                                topFloor = false;
                            }
                            if (includeAnnex)
                            {
                                AreaItem annexItem = new AreaItem(model, annex, floor, MainOwner != null, topFloor);
                                if (!annexItem.Formula.公式.是否镂空)
                                {
                                    Units.Add(annexItem);
                                    List<BuildingAreaSummary> parts = new List<BuildingAreaSummary>();
                                    foreach (Unit unit in units)
                                    {
                                        BuildingAreaSummary part = unit.FindPart(annex.SourceObj);
                                        if (part == null) continue;
                                        parts.Add(part);
                                    }
                                    annexItem.BaseItems = parts;
                                    annexItem.UnitValue = parts.Sum(t => t.独有建筑面积);
                                    annexItem.UnitArea = parts.Sum(t => t.分摊建筑面积);
                                }
                            }
                        }
                    }
                }
            }

            // Units are grouped by Index into Buildings, and a second, independent set of groups
            // is merged into MergedBuildings, so both can coexist.
            List<List<AreaItem>> levelGroups = RalvoDor.DatServices.fz分组<AreaItem>(Units, (x, y) => x.Index == y.Index);
            CoreSYS.LinqExp.SortSky<List<AreaItem>>(levelGroups, (x, y) => x[0].Index > y[0].Index);
            Buildings = CreateHouseGroups(levelGroups);
            foreach (HouseGroup house in Buildings)
            {
                house.Floors.Add(house.FloorIndex());
            }
            MergedBuildings = HouseGroup.MergeDuplicates(CreateHouseGroups(levelGroups));

            List<List<AreaItem>> sourceGroups = RalvoDor.DatServices.fz分组<AreaItem>(Units, (x, y) => x.SourceEntity == y.SourceEntity);
            // Source groups are ordered by the integer read from each group's first SourceEntity.
            CoreSYS.LinqExp.SortSky<List<AreaItem>>(sourceGroups, (x, y) => x[0].SourceEntity.ReadValueAsInt() > y[0].SourceEntity.ReadValueAsInt());
            Groups = CreateFloorSummaries(sourceGroups);
            foreach (FloorAreaSummary summary in Groups)
            {
                foreach (HouseGroup house in summary.Units)
                {
                    house.Floors.Add(house.FloorIndex());
                }
            }
            foreach (FloorAreaSummary summary in Groups)
            {
                // Each summary's first unit detail gets the summary as its Parent.
                summary.FirstUnitDetail().Parent = summary;
            }
            // Merged summaries are built from fresh summaries, so MergeDuplicates does not reuse
            // the house groups held in Groups.
            foreach (FloorAreaSummary summary in CreateFloorSummaries(sourceGroups))
            {
                FloorAreaSummary mergedSummary = new FloorAreaSummary();
                mergedSummary.Units = HouseGroup.MergeDuplicates(summary.Units);
                MergedGroups.Add(mergedSummary);
            }
        }

        /// <summary>
        /// Builds the item list for one owner. Each floor and model is checked against the owner's
        /// own report unit, and a main item is kept only when that unit exists. It gets own or
        /// shared area from the owner's matching part, or is flagged IsUnallocated when there is no
        /// part. The grouping afterwards follows the same steps as Build.
        /// </summary>
        private void BuildForOwner(ParcelBuilding building, Household owner)
        {
            ProjectInfo = building;
            MainOwner = owner;
            List<AreaReportBuilder> builders = new List<AreaReportBuilder>();
            foreach (Household household in building.HouseholdPanel.WorkingRoot.Sections)
            {
                builders.Add(building.HouseholdPanel.Zones.FindGroup(household));
            }
            // FindGroup on the owner gives the builder whose reports supply the owner's units; the
            // builders for all sections supply the other parts.
            AreaReportBuilder ownerBuilder = building.HouseholdPanel.Zones.FindGroup(owner);
            for (int floor = 0 - ProjectInfo.地下层数; floor <= ProjectInfo.地上层数; floor++)
            {
                if (floor == 0) continue;
                foreach (BuildingModel2 model in building.Buildings)
                {
                    BuildingReport ownReport = ownerBuilder.FindBuilding(model);
                    Unit ownUnit = null;
                    if (ownReport != null)
                    {
                        ownUnit = ownReport.FindUnit(floor);
                    }
                    List<BuildingReport> reports = new List<BuildingReport>();
                    foreach (AreaReportBuilder builder in builders)
                    {
                        BuildingReport report = builder.FindBuilding(model);
                        if (report == null) continue;
                        reports.Add(report);
                    }
                    List<Unit> units = new List<Unit>();
                    foreach (BuildingReport report in reports)
                    {
                        Unit unit = report.FindUnit(floor);
                        if (unit == null) continue;
                        units.Add(unit);
                    }
                    bool topFloor = model.IsTopFloor(floor);
                    foreach (BuildingGroup entry in model.Entries)
                    {
                        bool include = false;
                        if (topFloor && entry.MainBuilding.GetFloorSetSize() != 0)
                        {
                            include = true;
                        }
                        else if (entry.MainBuilding.IsFloorWithinCounts(floor) && floor != entry.MainBuilding.GetFloorSetSize())
                        {
                            include = true;
                            topFloor = false;
                        }
                        if (include)
                        {
                            AreaItem item = new AreaItem(model, entry.MainBuilding, floor, owner != null, topFloor);
                            if (!item.Formula.公式.是否镂空)
                            {
                                // Without an owner unit on this floor, the main item is not added
                                // to Units, though its parts list is still filled below.
                                if (ownUnit != null)
                                {
                                    BuildingAreaSummary ownPart = ownUnit.FindPart(entry.MainBuilding.BuildingObject);
                                    if (ownPart != null)
                                    {
                                        // The part is linked back to its item through AreaContext.
                                        ownPart.AreaContext = item;
                                        Units.Add(item);
                                        // A part with no shared area gives the owner the whole
                                        // BaseArea as own value. Otherwise the allocator's
                                        // percentage sets Ratio and UnitArea; BaseArea 80 with
                                        // 分摊百分比 0.25 gives 20.
                                        if (ownPart.HasNoSharedArea())
                                        {
                                            item.UnitValue = item.BaseArea;
                                        }
                                        else
                                        {
                                            item.Ratio = ownPart.AreaAllocator.分摊百分比;
                                            item.UnitArea = item.BaseArea * item.Ratio;
                                        }
                                    }
                                    else
                                    {
                                        // When the owner has a unit on this floor but no part for
                                        // this building object, the item is kept as unallocated,
                                        // with own and shared area left as constructed.
                                        item.IsUnallocated = true;
                                        Units.Add(item);
                                    }
                                }
                                List<BuildingAreaSummary> parts = new List<BuildingAreaSummary>();
                                foreach (Unit unit in units)
                                {
                                    BuildingAreaSummary part = unit.FindPart(entry.MainBuilding.BuildingObject);
                                    if (part == null) continue;
                                    parts.Add(part);
                                }
                                item.Items = parts;
                            }
                        }
                        foreach (FloorAreaReport annex in entry.Annexes)
                        {
                            bool includeAnnex = false;
                            if (topFloor && annex.GetFloorSetSize() != 0)
                            {
                                includeAnnex = true;
                            }
                            else if (annex.IsFloorWithinBounds(floor) && floor != annex.GetFloorSetSize())
                            {
                                includeAnnex = true;
                                topFloor = false;
                            }
                            if (includeAnnex)
                            {
                                AreaItem annexItem = new AreaItem(model, annex, floor, owner != null, topFloor);
                                // Annexes also need an owner unit, and their parts list is filled
                                // only when the owner's part exists.
                                if (!annexItem.Formula.公式.是否镂空 && ownUnit != null)
                                {
                                    BuildingAreaSummary ownPart = ownUnit.FindPart(annex.SourceObj);
                                    if (ownPart != null)
                                    {
                                        ownPart.AreaContext = annexItem;
                                        Units.Add(annexItem);
                                        if (ownPart.HasNoSharedArea())
                                        {
                                            annexItem.UnitValue = annexItem.BaseArea;
                                        }
                                        else
                                        {
                                            annexItem.Ratio = ownPart.AreaAllocator.分摊百分比;
                                            annexItem.UnitArea = annexItem.BaseArea * annexItem.Ratio;
                                        }
                                        List<BuildingAreaSummary> parts = new List<BuildingAreaSummary>();
                                        foreach (Unit unit in units)
                                        {
                                            BuildingAreaSummary part = unit.FindPart(annex.SourceObj);
                                            if (part == null) continue;
                                            parts.Add(part);
                                        }
                                        annexItem.Items = parts;
                                    }
                                    else
                                    {
                                        annexItem.IsUnallocated = true;
                                        Units.Add(annexItem);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // From here the grouping matches Build: Buildings and MergedBuildings by Index, Groups
            // and MergedGroups by SourceEntity.
            List<List<AreaItem>> levelGroups = RalvoDor.DatServices.fz分组<AreaItem>(Units, (x, y) => x.Index == y.Index);
            CoreSYS.LinqExp.SortSky<List<AreaItem>>(levelGroups, (x, y) => x[0].Index > y[0].Index);
            Buildings = CreateHouseGroups(levelGroups);
            foreach (HouseGroup house in Buildings)
            {
                house.Floors.Add(house.FloorIndex());
            }
            MergedBuildings = HouseGroup.MergeDuplicates(CreateHouseGroups(levelGroups));

            List<List<AreaItem>> sourceGroups = RalvoDor.DatServices.fz分组<AreaItem>(Units, (x, y) => x.SourceEntity == y.SourceEntity);
            CoreSYS.LinqExp.SortSky<List<AreaItem>>(sourceGroups, (x, y) => x[0].SourceEntity.ReadValueAsInt() > y[0].SourceEntity.ReadValueAsInt());
            Groups = CreateFloorSummaries(sourceGroups);
            foreach (FloorAreaSummary summary in Groups)
            {
                foreach (HouseGroup house in summary.Units)
                {
                    house.Floors.Add(house.FloorIndex());
                }
            }
            foreach (FloorAreaSummary summary in CreateFloorSummaries(sourceGroups))
            {
                FloorAreaSummary mergedSummary = new FloorAreaSummary();
                mergedSummary.Units = HouseGroup.MergeDuplicates(summary.Units);
                MergedGroups.Add(mergedSummary);
            }
        }

        /// <summary>
        /// Compares by the numeric 26262 script value through ReadNumber; CompareAnnex uses the
        /// same key for annex objects.
        /// </summary>
        private bool CompareMain(ObjDat a, ObjDat b)
        {
            return ReadNumber(a, Strings.GetStringByToken(26262)) < ReadNumber(b, Strings.GetStringByToken(26262));
        }

        private bool CompareAnnex(ObjDat a, ObjDat b)
        {
            return ReadNumber(a, Strings.GetStringByToken(26262)) < ReadNumber(b, Strings.GetStringByToken(26262));
        }
    }
}
