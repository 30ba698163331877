namespace SkyGe.CoorExp
{
	// 坐标系：名称和它的 WKT
	public class CoorDat
	{
		public string WKT;
	}
}
