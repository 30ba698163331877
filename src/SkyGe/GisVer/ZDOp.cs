using System.Collections.Generic;
using OSGeo.OGR;

namespace SkyGe.GisVer
{
	// 图层的字段（属性表表头）
	public class ZDOp
	{
		public Lay lay;
		public List<string> zds = new List<string>();

		public ZDOp(Lay lay)
		{
			this.lay = lay;
			UpZD();
		}

		// 名为 name 的字段，没有为 null
		public FieldDefn GetObj(string name)
		{
			FeatureDefn d = lay.lay.GetLayerDefn();
			int i = d.GetFieldIndex(name);
			return i < 0 ? null : d.GetFieldDefn(i);
		}

		// 按图层重读字段名（直接在 lay.lay 上建字段之后）
		public void UpZD()
		{
			FeatureDefn d = lay.lay.GetLayerDefn();
			zds = new List<string>();
			for (int i = 0; i < d.GetFieldCount(); i++)
			{
				zds.Add(d.GetFieldDefn(i).GetName());
			}
		}
	}
}
