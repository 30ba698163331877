/*
 * Groups area items that make up one floor layout of a building, and reports their areas, house
 * numbers and floor ranges. MergeDuplicates folds groups with matching items into one and collects
 * each one's floor index in Floors. The per-floor sums are then multiplied by the number of floors
 * for the totals. BuildSummaryText and FloorText turn these values into report text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AreaReport;
using AreaReporting;
using BuildingAreaReports;
using CoreSYS;
using LandParcels2;
using RalvoDor;

namespace HouseAreaCalc
{
	internal class HouseGroup//层
	{
		public FloorAreaSummary Summary;
		public Parcel2 Parcel;
        public List<AreaItem> Items;
        public List<int> Floors;
        public bool NeedShared;

        /// <summary>
        /// Floors starts empty and is only filled by MergeDuplicates, so the totals and floor range
        /// members assume that merge has already run.
        /// </summary>
        public HouseGroup(List<AreaItem> items, bool needShared)
        {
            Items = new List<AreaItem>();
            Floors = new List<int>();
            Items = items;
            NeedShared = needShared;
        }

        public List<string> 房屋结构 => DatServices.sc删除重复((from t in Items where t.IsMain == true select t.SourceEntity.GetFirstBuildingInfo().建筑结构).ToList(), t => t);
        public double 建筑面积_单层 => Items.Sum(t => t.BaseArea);
        /// <summary>
        /// Multiplies the one-floor sum by Floors.Count, so a floor index added twice is counted
        /// twice. For example, BaseArea sums of 50 over floors {2,3,4} give 150.
        /// </summary>
        public double TotalBuildingArea() => Items.Sum(t => t.BaseArea) * Floors.Count;
        public double 分摊面积_单层 => Items.Sum(t => t.UnitArea);
        public double TotalSharedArea() => Items.Sum(t => t.UnitArea) * Floors.Count;
        public double 独有面积_单层 => Items.Sum(t => t.UnitValue);
        public double TotalUniqueArea() => Items.Sum(t => t.UnitValue) * Floors.Count;

        public double FirstRatio() => Items[0].Ratio;
        /// <summary>
        /// Returns an empty string when items carry different ratios or the ratio is not positive.
        /// A shared ratio of 0.015 gives "1.50米处".
        /// </summary>
        public string RatioLabel()
        {
            if (!HasSingleRatio()) { return ""; }
            if (FirstRatio() <= 0) { return ""; }
            return (FirstRatio() * 100).ToString("0.00") + "米处";
        }
        /// <summary>
        /// Compares ratios after rounding to two decimals. Empty Items gives a count of 0, so the
        /// result is false.
        /// </summary>
        public bool HasSingleRatio() => DatServices.sc删除重复(Items, t => t.Ratio.ToString("0.00")).Count == 1;
        public string BuildSummaryText()
        {
            string prefix = "";
            if (Items.Any(t => t.IsPrimary)) { prefix = StringTable.StringTable.GetStringByToken(26284); }
            // Parcel must be set whenever Summary is null, or this dereference fails.
            double metric = Summary != null
                ? Summary.Project.ProjectInfo.TotalParcelMetric()
                : Parcel.ProjectInfo.TotalParcelMetric();
            // The first argument is the sum of the unique and shared totals.
            string shareText = Parcel2.FormatShareSummary(TotalUniqueArea() + TotalSharedArea(),
                TotalUniqueArea(), TotalSharedArea(), metric);

            return prefix + FloorText() + "户 " + shareText;
        }
        /// <summary>
        /// 去除重复的实体【不判断 层】
        /// </summary>
        /// <param name="groups"></param>
        public static List<HouseGroup> MergeDuplicates(List<HouseGroup> groups)
		{
			// The first group of each matching set is kept in first-seen order. Its Floors
			// collects the floor index of every later match as well as its own, and these Floors
			// lists are modified in place.
			List<HouseGroup> result = new List<HouseGroup>();
			foreach (HouseGroup t in groups)
			{
				bool found = false;
				foreach (HouseGroup a in result)
				{
					if (t.IsSameAs(a))
					{
						found = true;
						a.Floors.Add(t.FloorIndex());//可以允许序列出现重复
						break;
					}
				}
                if (found) continue;
                t.Floors.Add(t.FloorIndex());
                result.Add(t);
            }
            return result;
        }

        /// <summary>
        /// 判断实体是否实际重复【return true这里实际不判断层】
        /// </summary>
        public bool IsSameAs(HouseGroup a)
        {
            return AreaItem.SameElements(Items, a.Items);
        }

        public List<SkyGIS.Engine.CadDatOp.ObjDat> Profiles()
        {
            List < SkyGIS.Engine.CadDatOp.ObjDat> profiles = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
            Items.ForEach(b => { profiles.Add(b.Profile); });
            return profiles;
        }

        /// <summary>
        /// Takes the floor from the first item only and throws when Items is empty.
        /// </summary>
        public int FloorIndex() { return Items[0].Index; }
        public double 层高 => Items.Max(t => t.Length);
        public string FloorText() => FormatFloors(StringTable.StringTable.GetStringByToken(26296));
        public List<string> HouseNumbers() =>
            DatServices.sc删除重复((from t in Items where t.IsMain == true || t.IsMain == false select t.Prefix).ToList(), t => t); // 房屋编号
        public List<string> MainHouseNumbers() =>
            DatServices.sc删除重复((from t in Items where t.IsMain == true select t.Prefix).ToList(), t => t); // 房屋编号      公共设施排除
        public List<string> FacilityNumbers() =>
            DatServices.sc删除重复((from t in Items where t.IsMain == false select t.Prefix).ToList(), t => t); // 公共设施编号
        public List<string> GetUnitNames() =>
            DatServices.sc删除重复((from t in Items select t.SourceEntity.ReadDisplayValue()).ToList(), t => t); // 自然幢
        public List<string> GetUseTypes() =>
            DatServices.sc删除重复((from t in Items select t.Label).ToList(), t => t); // 层的代码
        public int GetStartFloor() => Floors.Min();
        public int GetEndFloor() => Floors.Max();
        /// <summary>
        /// Counts both end floors: floors 3 through 5 give 3, even if some floors in between are
        /// absent.
        /// </summary>
        public int GetFloorSpan() => GetEndFloor() - GetStartFloor() + 1;
        public int GetLevel() => FloorIndex();
        public int GetTotalFloors() => Items[0].SourceEntity.总层数;
        public string FormatFloors(string a = "层")
        {
            // A group holding one floor prints as "3层". A longer group prints its first and last
            // values, as in "3-5层". The parts are joined with "、".
            var ranges = FloorAreaReport.GroupConsecutive(Floors); List<string> parts = new List<string>();
            ranges.ForEach(t => { if (t.Count == 1) { parts.Add(t[0].ToString() + a); return; } parts.Add($"{t[0]}-{t[t.Count - 1]}{a}"); });
            return ListHelper.ListToTextDelVoid(parts, "、", "", new int[0]);
        }
    }
}
