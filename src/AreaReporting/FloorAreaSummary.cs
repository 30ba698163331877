/*
 * Sums area figures over a parcel's unit groups and builds a text summary from them. Each total
 * simply adds up the matching value of every group in Units. The summary reads the first group's
 * first item and Project's info, so Units needs at least one group with an item, and Project must
 * be set.
 */
namespace AreaReporting
{
	internal class FloorAreaSummary
	{
		public LandParcels2.Parcel2 Project;
		public System.Collections.Generic.List<HouseAreaCalc.HouseGroup> Units = new System.Collections.Generic.List<HouseAreaCalc.HouseGroup>();
		public BuildingFloors.BuildingModel2 FirstUnitDetail()
		{
			// Throws if Units or the first group's Items is empty.
			return Units[0].Items[0].SourceEntity;
		}
		public bool IsFirstUnitFlagged()
		{
			return Units[0].NeedShared;
		}
		public AreaReport.AreaItem FindEntryForObject(int unitKey, SkyGIS.Engine.CadDatOp.ObjDat target)
		{
			AreaReport.AreaItem match = default(AreaReport.AreaItem);
			foreach (HouseAreaCalc.HouseGroup unit in Units)
			{
				// Only groups whose FloorIndex equals unitKey are searched; the first item whose
				// Profile matches target is returned, otherwise null.
				if (unit.FloorIndex() == unitKey)
				{
					foreach (AreaReport.AreaItem item in unit.Items)
					{
						if (item.Profile != target)
						{
							continue;
						}
						match = item;
						return match;
					}
				}
			}
			return null;
		}
		public double 建筑面积_单层
		{
			get
			{
				return System.Linq.Enumerable.Sum(Units, t => t.建筑面积_单层);
			}
		}
		public double TotalCountedArea()
		{
			// An empty Units list gives 0 here and in the other sums.
			return System.Linq.Enumerable.Sum(Units, t => t.TotalBuildingArea());
		}
		public double 分摊面积_单层
		{
			get
			{
				return System.Linq.Enumerable.Sum(Units, t => t.分摊面积_单层);
			}
		}
		public double TotalAllocatedArea()
		{
			return System.Linq.Enumerable.Sum(Units, t => t.TotalSharedArea());
		}
		public double 独有面积_单层
		{
			get
			{
				return System.Linq.Enumerable.Sum(Units, t => t.独有面积_单层);
			}
		}
		public double TotalMeasuredArea()
		{
			return System.Linq.Enumerable.Sum(Units, t => t.TotalUniqueArea());
		}
		public string BuildSummaryText()
		{
			string header = FirstUnitDetail().ReadDisplayValue() + StringTable.StringTable.GetStringByToken(21224);
			double baseValue = Project.ProjectInfo.TotalParcelMetric();
			// The first argument adds unique and shared totals, e.g. 80 + 20 passes 100, 80, 20.
			string shareSummary = LandParcels2.Parcel2.FormatShareSummary(TotalMeasuredArea() + TotalAllocatedArea(), TotalMeasuredArea(), TotalAllocatedArea(), baseValue);
			return header + StringTable.StringTable.GetStringByToken(1350) + shareSummary;
		}
	}
}
