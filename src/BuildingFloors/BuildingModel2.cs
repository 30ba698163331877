/*
 * Models one building zone as a list of BuildingGroup entries, each a main building plus its
 * annexes built by the constructor from the zone object's references, and rolls them up into
 * per-floor reports, area totals, floor counts, joined text and tree nodes. Floor counts taken
 * over the groups bound the level loops in 幢层面积 and GetJZMJMax, which skip level 0, while
 * SumFloorArea and MaxFloorValue ask each group for one level. Script-driven values come from
 * ObjData's label through ResolveScriptValue, which the read helpers wrap. SortEntries reorders
 * Entries in place, which changes the group GetFirstBuildingInfo reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CoreSYS;
using CoreSYS2;
using RalvoDor;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;
using AreaReporting;
using References;
using Snapshots;
using BuildingModel;
using LandParcels;
using Households;
using ParcelLabeling;
using BuildingFloors2;

namespace BuildingFloors
{
    internal class BuildingModel2
    {
        public FloorAreaSummary Parent;
        public List<ItemReference> Units;
        public List<Snapshot> Annotations;
        public ObjDat ObjData;
        /// <summary>
        /// Filled only by the constructor; nearly every aggregate loops over it, so an empty list
        /// makes counts and sums 0.
        /// </summary>
        public List<BuildingGroup> Entries;
        /// <summary>
        /// Null when the zone has no containing parcel; ApplyNodeLabels only attaches the parcel
        /// object when it is set.
        /// </summary>
        public ParcelBuilding Marker;

        public bool IsSingleUnit()
        {
            return Units.Count == 1;
        }
        public List<AreaReport3> 幢层面积
        {
            get
            {
                List<AreaReport3> arrOut = new List<AreaReport3>();
                // Runs from the deepest basement to the top floor, e.g. 地下层数 2 and 地上层数 3 give
                // levels -2, -1, 1, 2, 3, so five reports.
                for (int i = -地下层数; i <= 地上层数; i++)
                {
                    //跳过0层
                    if (i == 0)
                        continue;
                    AreaReport3 lab = new AreaReport3();
                    lab.name = StringTable.StringTable.GetStringByToken(27950);
                    lab.dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(27962), i.ToString(), false));
                    lab.dats.Add(new DataLabel(StringTable.StringTable.GetStringByToken(20062), SumFloorArea(i).ToString(), false));
                    // Copies the zone label's remaining fields but drops the two names just added,
                    // so the per-level values are not listed twice.
                    lab.dats.AddRange(ObjData.Lab.dats.Where(t => t.name != StringTable.StringTable.GetStringByToken(20062) && t.name != StringTable.StringTable.GetStringByToken(27962)));
                    arrOut.Add(lab);
                }
                return arrOut;
            }
        }
        public List<ItemReference> FindUnitsFor(Household household)
        {
            List<ItemReference> list = new List<ItemReference>();
            foreach (var item in Units)
            {
                // Matches by reference identity, not Equals, so only units anchored to this exact
                // household object are returned.
                if (ReferenceEquals(item.Anchor, household))
                    list.Add(item);
            }
            return list;
        }
        public string ResolveScriptValue()
        {
            // Each step below runs a script on the zone label and falls through to the next only
            // when the result is blank: first a fixed script, then the configured field value,
            // then that field's default if it has one, then a last fixed script whose result is
            // returned even if blank.
            if (ObjData == null)
                return "";
            string separator = StringTable.StringTable.GetStringByToken(1858);
            string value = ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(27974), "", true, separator);
            if (value.Trim() != "")
                return value;
            字段项 field = AppHost.zd字段.自然幢.GetObj(StringTable.StringTable.GetStringByToken(24700));
            value = ObjData.Lab.RunScript(field.字段值, "", true, separator);
            if (value.Trim() == "" && field.默认值.Trim() != "")
            {
                value = ObjData.Lab.RunScript(field.默认值, "", true, separator);
            }
            if (value.Trim() != "")
                return value;
            return ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(27990), "", true, separator);
        }
        public string ReadValue()
        {
            return ResolveScriptValue();
        }
        public int ReadValueAsInt()
        {
            int num = 0;
            // An unparsable or blank result leaves num at 0.
            int.TryParse(ResolveScriptValue(), out num);
            return num;
        }
        public string ReadDisplayValue()
        {
            string value = ReadValue();
            if (value.Trim() == "")
                value = ResolveScriptValue();
            return value;
        }
        public int ReadIntOrDefault()
        {
            int num = 0;
            if (int.TryParse(ReadValue(), out num))
                return num;
            return ReadValueAsInt();
        }
        public int 地上层数
        {
            get
            {
                int a = 0;
                foreach (var item in Entries)
                {
                    // Starts at 0, so groups reporting negative counts never lower the result, and
                    // no groups gives 0.
                    if (item.MainBuilding.地上层数 > a)
                    {
                        a = item.MainBuilding.地上层数;
                    }
                }
                return a;
            }
        }
        public int 地下层数
        {
            get
            {
                int a = 0;
                foreach (var item in Entries)
                {
                    if (item.MainBuilding.地下层数 > a)
                    {
                        a = item.MainBuilding.地下层数;
                    }
                }
                return a;
            }
        }
        public bool HasEntriesWithCount()
        {
            foreach (var item in Entries)
            {
                // True as soon as any main building has a nonzero floor set; no entries gives
                // false.
                if (item.MainBuilding.GetFloorSetSize() != 0)
                    return true;
            }
            return false;
        }
        public int MaxAboveGround()
        {
            int num = 0;
            foreach (var item in Entries)
            {
                // Uses the main building's counted levels, unlike 地上层数, which reads its stored
                // property; the two maxima can differ.
                if (item.MainBuilding.CountAboveGroundLevels() > num)
                    num = item.MainBuilding.CountAboveGroundLevels();
            }
            return num;
        }
        public int MaxBelowGround()
        {
            int num = 0;
            foreach (var item in Entries)
            {
                if (item.MainBuilding.CountBasementLevels() > num)
                    num = item.MainBuilding.CountBasementLevels();
            }
            return num;
        }
        public int 总层数
        {
            get
            {
                return 地上层数 + 地下层数;
            }
        }
        public int SumMaxFloors()
        {
            return MaxAboveGround() + MaxBelowGround();
        }
        public void SortEntries()
        {
            // The configured sort mode picks the key: building area, footprint area, or else each
            // main building's building count, with the comparison reversed for that last case.
            if (AppHost.AppContext.zrzSort == StringTable.StringTable.GetStringByToken(28008))
            {
                LinqExp.SortSky<BuildingGroup>(Entries, (a, b) => a.建筑面积 < b.建筑面积);
                return;
            }
            if (AppHost.AppContext.zrzSort == StringTable.StringTable.GetStringByToken(28024))
            {
                LinqExp.SortSky<BuildingGroup>(Entries, (a, b) => a.建筑占地面积 < b.建筑占地面积);
                return;
            }
            LinqExp.SortSky<BuildingGroup>(Entries, (a, b) => a.MainBuilding.GetBuildingCount() > b.MainBuilding.GetBuildingCount());
        }
        public jzw建筑物 GetFirstBuildingInfo()
        {
            // With no groups a placeholder record is returned whose name and structure both hold
            // the same token string.
            if (Entries.Count == 0)
            {
                return new jzw建筑物 { mc名称 = StringTable.StringTable.GetStringByToken(15514), 建筑结构 = StringTable.StringTable.GetStringByToken(15514) };
            }
            return Entries[0].MainBuilding.GetBuildingRecord();
        }
        public string JoinEntryLines()
        {
            List<string> arrT = new List<string>();
            foreach (var item in Entries)
            {
                arrT.AddRange(item.GetDistinctLayerNames());
            }
            // Duplicates are removed before blanks, so blank variants that survive the dedupe are
            // still dropped by the next filter.
            arrT = DatServices.sc删除重复(arrT, t => t);
            //去空值
            arrT = arrT.Where(t => t.Trim() != "").ToList();
            return ListHelper.ListToText(arrT, StringTable.StringTable.GetStringByToken(1858), "");
        }
        public string JoinStructureNames()
        {
            List<string> arrT = new List<string>();
            foreach (var item in Entries)
            {
                arrT.Add(item.MainBuilding.GetBuildingRecord().建筑结构);
            }
            arrT = DatServices.sc删除重复(arrT, t => t);
            //去空值
            arrT = arrT.Where(t => t.Trim() != "").ToList();
            return ListHelper.ListToText(arrT, StringTable.StringTable.GetStringByToken(1858), "");
        }
        public int CountAllItems()
        {
            int num = 0;
            foreach (var item in Entries)
            {
                // Counts each main building plus its annexes, e.g. two groups with 2 and 0 annexes
                // give 3 + 1 = 4; CollectObjects returns the same number of objects.
                num += 1 + item.Annexes.Count;
            }
            return num;
        }
        public List<ObjDat> CollectObjects()
        {
            var res = new List<ObjDat>();
            foreach (var item in Entries)
            {
                // Objects come group by group, main building first and then its annexes in their
                // stored order.
                res.Add(item.MainBuilding.BuildingObject);
                foreach (var item2 in item.Annexes)
                {
                    res.Add(item2.SourceObj);
                }
            }
            return res;
        }
        public double 建筑面积
        {
            get
            {
                return Entries.Sum(t => t.建筑面积);
            }
        }
        public double TotalEntryArea()
        {
            // Sums each group's GetTotalVolume, which 建筑占地面积 compares with the drawn area.
            return Entries.Sum(t => t.GetTotalVolume());
        }
        public double 图形面积
        {
            get
            {
                return ObjData.ver.Arem;
            }
        }
        public int 顶面层次
        {
            get
            {
                // Returns 地上层数 only when it is exactly one above the counted maximum, e.g. counted
                // 3 and stored 4 gives 4; otherwise 0.
                if (MaxAboveGround() + 1 == 地上层数)
                    return 地上层数;
                return 0;
            }
        }
        public bool IsTopFloor(int m)
        {
            return MaxAboveGround() + 1 == m;
        }
        public double SumFloorArea(int m)
        {
            double num = 0;
            foreach (var item in Entries)
            {
                // Every group gets the same top-floor flag, e.g. MaxAboveGround 3 and m 4 passes
                // true to each group.
                num += item.GetTotalQuantity(m, IsTopFloor(m));
            }
            return num;
        }
        public double MaxFloorValue(int m)
        {
            double num = 0;
            foreach (var item in Entries)
            {
                // Starts at 0, so negative group values never win; the maximum is rounded once
                // after the loop.
                double value = item.GetMaxAtFloor(m);
                if (value > num)
                    num = value;
            }
            return BoundaryBuilder.RoundValue(num);
        }
        public double TotalFloorValues()
        {
            return GetJZMJMax().Sum(t => t);
        }
        public List<double> GetJZMJMax()
        {
            int s = MaxBelowGround();
            int t = MaxAboveGround();
            var arrOut = new List<double>();
            // Bounded by the counted maxima rather than 地上层数 and 地下层数, e.g. 1 basement and 2 above
            // give levels -1, 1, 2 and three values.
            for (int i = -s; i <= t; i++)
            {
                //跳过0层
                if (i == 0)
                    continue;
                arrOut.Add(MaxFloorValue(i));
            }
            return arrOut;
        }

        public List<string> GetDistinctLines(int m)
        {
            List<string> list = new List<string>();
            foreach (var item in Entries)
            {
                list.AddRange(item.GetDistinctNamesAtFloor(m));
            }
            // Unlike JoinEntryLines, blank names are kept here.
            return DatServices.sc删除重复(list, t => t);
        }
        public double 建筑占地面积
        {
            get
            {
                // When the summed group total matches the drawn area within 0.0001 the summed 建筑面积
                // is returned; otherwise the drawn area itself.
                if (Math.Abs(TotalEntryArea() - 图形面积) < 0.0001)
                    return 建筑面积;
                else
                    return 图形面积;
            }
        }
        public void ApplyNodeLabels(NodeItem parent, int s1, bool showAll = false)
        {
            string title;
            NodeItem node;

            title = s1 + "栋";
            // When tagDouble2 is positive the title gains three figures at two decimals: the
            // polygon area, that area minus tagDouble2, and tagDouble2.
            if (ObjData.tagDouble2 > 0)
            {
                title += string.Format("(县{0:0.00},市{1:0.00},特{2:0.00})", ObjData.ver.g.Area, ObjData.ver.g.Area - ObjData.tagDouble2, ObjData.tagDouble2);
            }
            node = null;
            if (ObjData.PolDat != null)
            {
                // A zone with PolDat builds its node from that object's data and gets a suffix;
                // otherwise the node wraps ObjData directly.
                node = new NodeItem(ObjData.PolDat.dats, parent, title + "(镇域)", true);
            }
            else
            {
                node = new NodeItem(ObjData, parent, title, true);
            }
            if (ObjData.tagDouble2 > 0)
            {
                node.SetFontColor(System.Drawing.Color.DarkOrange);
                parent.SetFontColor(System.Drawing.Color.DarkOrange);
            }
            if (showAll)
            {
                // Set after the orange colouring, so with showAll the node ends gray while the
                // parent stays orange.
                node.SetFontColor(System.Drawing.Color.Gray);
            }
            if (Marker != null)
            {
                node.flyObjs = new List<ObjDat> { Marker.ParcelObject };
            }
            int i2 = 1;
            foreach (var item in Entries)
            {
                // Child groups are numbered from 1 in the current Entries order, so sorting first
                // changes their labels.
                item.AppendToNodeTree(node, i2, showAll);
                i2++;
            }
        }
        /// <summary>
        /// 由自然幢对象建幢：幢内每栋主房屋（面积检查归类时挂上，见 CadAreaCheck.ParcelAreaChecker）为一组，连同挂在它下面的附属；
        /// marker 为所在的“户”，不在宗地内时为 null
        /// </summary>
        public BuildingModel2(ObjDat zone, ParcelBuilding marker)
        {
            ObjData = zone;
            Marker = marker;
            Entries = new List<BuildingGroup>();
            foreach (ObjDat main in zone.body.GetObjRef(StringTable.StringTable.GetStringByToken(28098)).objs)
            {
                BuildingGroup group = new BuildingGroup();
                // The back-reference is set before BuildingFloorModel receives the group, so the
                // model can reach this building while it is being built.
                group.Anchor = this;
                group.MainBuilding = new BuildingFloorModel(main, group);
                // Annexes are read from each main building's own reference list, not the zone's,
                // so each stays with its main building.
                foreach (ObjDat annex in main.body.GetObjRef(StringTable.StringTable.GetStringByToken(21334)).objs)
                {
                    group.Annexes.Add(new BuildingAreaReports.FloorAreaReport(annex, group));
                }
                Entries.Add(group);
            }
        }
    }
}
