namespace ParcelLabeling
{
	internal partial class BoundaryBuilder
	{
		// 从一个对象取出它的边线（FormList.CollectLines 用）
		public delegate System.Collections.Generic.List<SkyGe.GisBase.V3dLine> LineExtractor(SkyGIS.Engine.CadDatOp.ObjDat obj);

		// 面积、长度、层高写入注记与报表时保留两位小数
		public static string FormatNumber(double v)
		{
			return CoreSYS.RoundOp.RoundText(v, 2, CoreSYS.RoundType.四舍五入);
		}

		public static double RoundValue(double v)
		{
			return CoreSYS.RoundOp.Round(v, 2, CoreSYS.RoundType.四舍五入);
		}
	}
}
