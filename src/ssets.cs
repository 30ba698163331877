namespace AreaReporting
{
	internal class FloorAreaSummary
	{
		public LandParcels2.Parcel2 Project;
		public System.Collections.Generic.List<HouseAreaCalc.HouseGroup> Units;
		public BuildingFloors.BuildingModel2 FirstUnitDetail()
		{
			return Units[0].N8q6Fifvf4[0].SourceEntity;
		}
		public bool IsFirstUnitFlagged()
		{
			return Units[0].O6Tmz10Ei9;
		}
		public AreaReport.AreaItem FindEntryForObject(int unitKey, SkyGIS.Engine.CadDatOp.ObjDat target)
		{
			AreaReport.AreaItem match = default(AreaReport.AreaItem);
			foreach (HouseAreaCalc.HouseGroup unit in Units)
			{
				if (unit.fNhmEEkCU1() == unitKey)
				{
					foreach (AreaReport.AreaItem item in unit.N8q6Fifvf4)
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
			return System.Linq.Enumerable.Sum(Units, t => t.x9mm4xLQpB());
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
			return System.Linq.Enumerable.Sum(Units, t => t.KOfmCGWtpR());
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
			return System.Linq.Enumerable.Sum(Units, t => t.wOam0HI1vX());
		}
		public string BuildSummaryText()
		{
			string header = FirstUnitDetail().ReadDisplayValue() + StringTable.StringTable.GetStringByToken(21224);
			double baseValue = Project.ProjectInfo.w4pIlN8FY1();
			string shareSummary = (string)LandParcels2.Parcel2.FormatShareSummary(TotalMeasuredArea() + TotalAllocatedArea(), TotalMeasuredArea(), TotalAllocatedArea(), baseValue);
			return header + StringTable.StringTable.GetStringByToken(1350) + shareSummary;
		}
	}
}
