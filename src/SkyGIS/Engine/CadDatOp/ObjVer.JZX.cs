using System.Collections.Generic;
using System.Linq;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjVer
	{
		// 界址线：相邻折点连成的线段（ReadJZX 读出）
		public List<V3dLine> JZX = new List<V3dLine>();

		// 相邻折点连成线段；闭合时末点连回首点。again 为假且已读过时用已读的
		public List<V3dLine> ReadJZX(bool again)
		{
			if (!again && JZX.Count > 0)
			{
				return JZX;
			}
			var lines = new List<V3dLine>();
			for (int i = 0; i + 1 < ps.Count; i++)
			{
				lines.Add(new V3dLine(ps[i], ps[i + 1]));
			}
			if (isClosed && ps.Count > 2 && !ps[0].Sameto(ps[ps.Count - 1]))
			{
				lines.Add(new V3dLine(ps[ps.Count - 1], ps[0]));
			}
			JZX = lines;
			return lines;
		}

		// objs 中包围盒与本对象的包围盒重叠（容差 tolerance）的其他对象
		public List<ObjDat> GetBoxObjs(List<ObjDat> objs, double tolerance)
		{
			return objs.Where(o => o.ver != this && o.ver.box != null && box.包围盒是否重叠(o.ver.box, tolerance)).ToList();
		}
	}
}
