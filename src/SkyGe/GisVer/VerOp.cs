namespace SkyGe.GisVer
{
	// 图层的要素
	public class VerOp
	{
		public Lay lay;

		public VerOp(Lay lay)
		{
			this.lay = lay;
		}

		// 第 i 个要素；图形用时 ReadVer
		public VerObj GetObj(int i)
		{
			OSGeo.OGR.Feature fe = lay.lay.GetFeature(i);
			return fe == null ? null : new VerObj(lay, fe);
		}

		// 加为新要素；bUpDc 原为同时更新图层范围，这里范围在写出时算
		public void AddVerObj(VerObj obj, bool bUpDc)
		{
			lay.lay.CreateFeature(obj.fe);
		}
	}
}
