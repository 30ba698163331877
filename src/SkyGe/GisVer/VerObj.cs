using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using OSGeo.OGR;
using SkyGe.GisBase;

namespace SkyGe.GisVer
{
	// 一个要素：图形与属性值
	public class VerObj
	{
		private static readonly GeometryFactory Gf = new GeometryFactory();

		public Lay lay;
		public Feature fe;
		public VerGe Ge;
		public object tag;

		// 图层里已有的要素
		public VerObj(Lay lay, Feature fe)
		{
			this.lay = lay;
			this.fe = fe;
		}

		// 一个点，values 依次填图层的字段
		public VerObj(Lay lay, BoundaryPoint p, List<string> values) : this(lay, new List<BoundaryPoint> { p }, values)
		{
		}

		// 按图层类别：点层为点（多于一点为多点），线层为折线，面层为面（ps 首尾不同也按闭合）
		public VerObj(Lay lay, List<BoundaryPoint> ps, List<string> values)
		{
			this.lay = lay;
			fe = new Feature(lay.lay.GetLayerDefn());
			fe.SetGeometry(new OSGeo.OGR.Geometry(ToGeometry(lay.type, ps)));
			int n = System.Math.Min(values.Count, lay.lay.GetLayerDefn().GetFieldCount());
			for (int i = 0; i < n; i++)
			{
				fe.SetField(i, values[i]);
			}
			Ge = new VerGe(fe.GetGeometryRef());
		}

		// 从要素读出图形
		public void ReadVer()
		{
			Ge = new VerGe(fe.GetGeometryRef());
		}

		internal static NetTopologySuite.Geometries.Geometry ToGeometry(GisType type, List<BoundaryPoint> ps)
		{
			Coordinate[] cs = ps.Select(p => new Coordinate(p.x, p.y)).ToArray();
			if (type == GisType.矢量点)
			{
				return cs.Length == 1 ? (NetTopologySuite.Geometries.Geometry)Gf.CreatePoint(cs[0]) : Gf.CreateMultiPointFromCoords(cs);
			}
			if (type == GisType.Line)
			{
				return Gf.CreateLineString(cs);
			}
			if (cs.Length > 0 && !cs[0].Equals2D(cs[cs.Length - 1]))
			{
				cs = cs.Concat(new[] { cs[0].Copy() }).ToArray();
			}
			return Gf.CreatePolygon(cs);
		}
	}
}
