using System.Collections.Generic;
using LanriNex.Engine.DatError;
using RalvoDor.标准;
using SkyGIS.Engine.CadDatOp;

namespace CadBuildingGrouping
{
	/// <summary>
	/// 房屋（及其附属部件）按面积系数与楼层算建筑面积，并在检查树的节点下挂出各层面积
	/// </summary>
	static class FloorAreaCalculator
	{
		/// <summary>房屋：按它自己的楼层</summary>
		public static void AddBuildingArea(ObjDat building, NodeItem parent, out double area)
		{
			AddPartArea(building, parent, building.zd.CASS码楼层, out area);
		}

		/// <summary>部件：按所在房屋的楼层（floors，CASS 码楼层）</summary>
		public static void AddPartArea(ObjDat part, NodeItem parent, string floors, out double area)
		{
			string coefficient = BuildingFloors2.BuildingFloorModel.GetAreaCoefficientText(part);
			AreaFormulas.AreaCalculator calculator = new AreaFormulas.AreaCalculator(coefficient);
			calculator.Load(floors, part.ver.g == null ? part.ver.Arem : part.ver.g.Area);
			area = calculator.建筑面积;
			NodeItem node = new NodeItem(part, parent, string.Format("建筑面积{0}（面积系数 {1}）", ParcelLabeling.BoundaryBuilder.FormatNumber(area), coefficient), true);
			foreach (FloorInfo floor in calculator.Floors)
			{
				new NodeItem(part, node, string.Format("{0}层 {1}", floor.楼层, ParcelLabeling.BoundaryBuilder.FormatNumber(floor.建筑面积)), true);
			}
		}
	}
}
