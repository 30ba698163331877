using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	public partial class ObjVer
	{
		// 把折点写进多段线（新建还未入图的也可）；闭合时末尾重复的首点不写
		public static void SetPolyline(Polyline pl, List<BoundaryPoint> ps, bool closed)
		{
			List<BoundaryPoint> vs = ps;
			if (closed && ps.Count > 1 && ps[0].Sameto(ps[ps.Count - 1]))
			{
				vs = ps.Take(ps.Count - 1).ToList();
			}
			while (pl.NumberOfVertices > 0)
			{
				pl.RemoveVertexAt(pl.NumberOfVertices - 1);
			}
			for (int i = 0; i < vs.Count; i++)
			{
				pl.AddVertexAt(i, new Point2d(vs[i].x, vs[i].y), vs[i].bulge, 0, 0);
			}
			pl.Closed = closed;
		}
	}
}
