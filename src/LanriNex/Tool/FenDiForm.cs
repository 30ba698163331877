using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Buffer;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool
{
	using Geometry = NetTopologySuite.Geometries.Geometry; // the product's namespace Geometry (CoordinatePair, Polygons) would hide NTS's type
	// 分摊构面。这里只有沿线构面用的 V_L_M；对话框（Excel分摊构面）另写
	public partial class FenDiForm
	{
		// 沿线 ps 构宽 width 的面：两侧各 width/2，端头平齐、拐角尖接。返回外环，不重复首点
		public static List<BoundaryPoint> V_L_M(List<BoundaryPoint> ps, double width)
		{
			Geometry line = ObjVer.ToNts(ps, false);
			if (line == null || width <= 0)
			{
				return new List<BoundaryPoint>();
			}
			BufferParameters bp = new BufferParameters { EndCapStyle = EndCapStyle.Flat, JoinStyle = JoinStyle.Mitre };
			Polygon face = line.Buffer(width / 2, bp) as Polygon;
			if (face == null)
			{
				return new List<BoundaryPoint>();
			}
			List<BoundaryPoint> r = ObjVer.ToPs(face.Shell.Coordinates);
			r.RemoveAt(r.Count - 1);
			return r;
		}
	}
}
