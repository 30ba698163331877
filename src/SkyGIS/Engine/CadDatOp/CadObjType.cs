namespace SkyGIS.Engine.CadDatOp
{
	// 图元类别。各版本代码对同一类别用了不同的名字，同值并列
	public enum CadObjType
	{
		未知 = 0,
		多段线 = 1, Polyline = 多段线, POLYLINE = 多段线, PLINE = 多段线, Poly = 多段线, Rect = 多段线, 直线集合 = 多段线, 面状 = 多段线, OP_CRH = 多段线,
		Polyline2d = 2, POLYLINE2D = Polyline2d,
		直线 = 3, 线 = 直线, Line = 直线,
		文本 = 4, 文字 = 文本, DBText = 文本, Text = 文本, TEXT = 文本,
		MText = 5,
		圆 = 6,
		LEADER = 7,
	}
}
