using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace RalvoDor
{
	public partial class 矢量处理
	{
		// 不闭合图元（线）的最小包围：它的折点的最小外包矩形（可斜放）的四个角
		private static Point3dCollection GetEntityPoints(Transaction tr, Entity en)
		{
			List<BoundaryPoint> ps = new ObjVer(en, null).ps;
			Point3dCollection r = new Point3dCollection();
			foreach (BoundaryPoint p in new ObjVer(ps, null).GetMiniBoxForV3D())
			{
				r.Add(new Point3d(p.x, p.y, 0));
			}
			return r;
		}
	}
}
