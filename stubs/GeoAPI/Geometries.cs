// Stand-in for GeoAPI (GeoAPI.Geometries): only the members the code calls, handed on to NetTopologySuite.
using NetTopologySuite.Geometries;

namespace GeoAPI.Geometries
{
	public enum OgcGeometryType
	{
		Point = 1, LineString, Polygon, MultiPoint, MultiLineString, MultiPolygon, GeometryCollection
	}

	public interface IGeometry
	{
		double Area { get; }
		OgcGeometryType OgcGeometryType { get; }
		Coordinate[] Coordinates { get; }
		IGeometry Intersection(IGeometry other);
		IGeometry Union(IGeometry other);
		IGeometry Difference(IGeometry other);
		bool Contains(IGeometry other);
	}

	public interface IPolygon : IGeometry
	{
	}

	// 一个 NetTopologySuite 图形当作 IGeometry 用（原先 NTS 的图形类自己实现 IGeometry）
	public class NtsGeometry : IGeometry
	{
		public readonly Geometry Geometry;

		protected NtsGeometry(Geometry g)
		{
			Geometry = g;
		}

		// g 为 null 时得 null；面得 IPolygon
		public static IGeometry Wrap(Geometry g)
		{
			if (g == null)
			{
				return null;
			}
			return g is Polygon ? new NtsPolygon(g) : new NtsGeometry(g);
		}

		public static Geometry Of(IGeometry g)
		{
			return g == null ? null : ((NtsGeometry)g).Geometry;
		}

		public double Area => Geometry.Area;
		public OgcGeometryType OgcGeometryType => (OgcGeometryType)(int)Geometry.OgcGeometryType;
		public Coordinate[] Coordinates => Geometry.Coordinates;
		public IGeometry Intersection(IGeometry other) => Wrap(Geometry.Intersection(Of(other)));
		public IGeometry Union(IGeometry other) => Wrap(Geometry.Union(Of(other)));
		public IGeometry Difference(IGeometry other) => Wrap(Geometry.Difference(Of(other)));
		public bool Contains(IGeometry other) => Geometry.Contains(Of(other));
		public override string ToString() => Geometry.AsText();
	}

	public class NtsPolygon : NtsGeometry, IPolygon
	{
		internal NtsPolygon(Geometry g) : base(g)
		{
		}
	}
}
