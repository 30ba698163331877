namespace SkyGe.GisVer
{
	// 图层的图形类别
	public enum GisType
	{
		矢量点 = 1,
		Line = 2,
		vecPolygon = 3
	}
}
