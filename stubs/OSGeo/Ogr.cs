// Stand-in for GDAL/OGR's C# binding (OSGeo.OGR): the geometry and the shapefile driver, handed on to NetTopologySuite and NetTopologySuite.IO.Esri.Shapefile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NetTopologySuite.Features;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Nts = NetTopologySuite.Geometries;

namespace OSGeo.OGR
{
	public enum wkbGeometryType
	{
		wkbUnknown = 0, wkbPoint = 1, wkbLineString = 2, wkbPolygon = 3, wkbMultiPoint = 4, wkbMultiLineString = 5, wkbMultiPolygon = 6
	}

	public enum FieldType
	{
		OFTInteger = 0, OFTReal = 2, OFTString = 4
	}

	public class Geometry : IDisposable
	{
		public readonly Nts.Geometry g;

		public Geometry(Nts.Geometry g)
		{
			this.g = g;
		}

		private static Geometry Of(Nts.Geometry g)
		{
			return g == null ? null : new Geometry(g);
		}

		public double GetArea()
		{
			return g.Area;
		}

		public Geometry Union(Geometry other)
		{
			return Of(g.Union(other.g));
		}

		public Geometry Intersection(Geometry other)
		{
			return Of(g.Intersection(other.g));
		}

		public void Dispose()
		{
		}
	}

	public class FieldDefn
	{
		private readonly string name;
		private readonly FieldType type;
		private int width;

		public FieldDefn(string name, FieldType type)
		{
			this.name = name;
			this.type = type;
		}

		public string GetName() => name;
		public void SetWidth(int width) => this.width = width;

		internal DbfField ToDbf()
		{
			switch (type)
			{
				case FieldType.OFTInteger: return new DbfNumericInt32Field(name);
				case FieldType.OFTReal: return new DbfNumericDoubleField(name);
				default: return new DbfCharacterField(name, width > 0 ? Math.Min(width, 254) : 254);
			}
		}

		internal static FieldDefn Of(DbfField f)
		{
			FieldType t = f.FieldType == DbfType.Character || f.FieldType == DbfType.Date || f.FieldType == DbfType.Logical ? FieldType.OFTString
				: f.NumericScale == 0 && f.Length < 10 ? FieldType.OFTInteger : FieldType.OFTReal;
			return new FieldDefn(f.Name, t) { width = f.Length };
		}
	}

	public class FeatureDefn
	{
		internal readonly List<FieldDefn> fields = new List<FieldDefn>();

		public int GetFieldCount() => fields.Count;
		public FieldDefn GetFieldDefn(int i) => fields[i];
		public int GetFieldIndex(string name) => fields.FindIndex(f => f.GetName() == name);
	}

	public class Feature : IDisposable
	{
		private readonly FeatureDefn defn;
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal long fid = -1;
		private Geometry geometry;

		public Feature(FeatureDefn defn)
		{
			this.defn = defn;
		}

		public void SetGeometry(Geometry g) => geometry = g;
		public Geometry GetGeometryRef() => geometry;
		public void SetField(string name, string value) => values[name] = value;
		public void SetField(int i, string value) => SetField(defn.GetFieldDefn(i).GetName(), value);

		public string GetFieldAsString(string name)
		{
			object v;
			return values.TryGetValue(name, out v) && v != null ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : "";
		}

		public string GetFieldAsString(int i) => GetFieldAsString(defn.GetFieldDefn(i).GetName());

		public void Dispose()
		{
		}
	}

	// 一个图层即一个 .shp（连同 .shx、.dbf）；要素放在内存，数据源 FlushCache 或 Dispose 时写出
	public class Layer : IDisposable
	{
		private readonly string path;
		private readonly wkbGeometryType type;
		private readonly FeatureDefn defn = new FeatureDefn();
		private readonly List<Feature> features = new List<Feature>();
		internal bool changed;

		internal Layer(string path, wkbGeometryType type)
		{
			this.path = path;
			this.type = type;
		}

		public string GetName() => Path.GetFileNameWithoutExtension(path);
		public FeatureDefn GetLayerDefn() => defn;
		public wkbGeometryType GetGeomType() => type;
		public long GetFeatureCount(int force) => features.Count;
		public Feature GetFeature(long fid) => fid >= 0 && fid < features.Count ? features[(int)fid] : null;

		public int CreateField(FieldDefn field, int approxOK)
		{
			defn.fields.Add(field);
			changed = true;
			return 0;
		}

		public int CreateFeature(Feature f)
		{
			f.fid = features.Count;
			features.Add(f);
			changed = true;
			return 0;
		}

		public int SetFeature(Feature f)
		{
			if (f.fid < 0 || f.fid >= features.Count)
			{
				return 1;
			}
			features[(int)f.fid] = f;
			changed = true;
			return 0;
		}

		internal static Layer Read(string shp)
		{
			Layer lay = new Layer(shp, wkbGeometryType.wkbUnknown);
			using (var r = Shapefile.OpenRead(shp))
			{
				lay = new Layer(shp, TypeOf(r.ShapeType));
				foreach (DbfField f in r.Fields)
				{
					lay.defn.fields.Add(FieldDefn.Of(f));
				}
				while (r.Read(out bool deleted))
				{
					if (deleted)
					{
						continue;
					}
					Feature fe = new Feature(lay.defn) { fid = lay.features.Count };
					fe.SetGeometry(new Geometry(r.Geometry));
					foreach (DbfField f in r.Fields)
					{
						fe.values[f.Name] = f.Value;
					}
					lay.features.Add(fe);
				}
			}
			return lay;
		}

		internal void Write()
		{
			DbfField[] fields = defn.fields.Select(f => f.ToDbf()).ToArray();
			var options = new ShapefileWriterOptions(ShapeOf(type), fields) { Encoding = Encoding.UTF8 };
			using (ShapefileWriter w = Shapefile.OpenWrite(path, options))
			{
				foreach (Feature fe in features)
				{
					var at = new AttributesTable();
					foreach (DbfField f in fields)
					{
						object v;
						fe.values.TryGetValue(f.Name, out v);
						at.Add(f.Name, Value(f, v));
					}
					w.Write(new NetTopologySuite.Features.Feature(fe.GetGeometryRef()?.g, at));
				}
			}
			changed = false;
		}

		private static object Value(DbfField f, object v)
		{
			if (v == null || v is string && (string)v == "" && f.FieldType != DbfType.Character)
			{
				return null;
			}
			if (f.FieldType == DbfType.Character)
			{
				return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
			}
			return f is DbfNumericInt32Field ? (object)Convert.ToInt32(v, System.Globalization.CultureInfo.InvariantCulture)
				: Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static ShapeType ShapeOf(wkbGeometryType t)
		{
			switch (t)
			{
				case wkbGeometryType.wkbPoint: return ShapeType.Point;
				case wkbGeometryType.wkbMultiPoint: return ShapeType.MultiPoint;
				case wkbGeometryType.wkbLineString:
				case wkbGeometryType.wkbMultiLineString: return ShapeType.PolyLine;
				default: return ShapeType.Polygon;
			}
		}

		private static wkbGeometryType TypeOf(ShapeType t)
		{
			if (t.IsPoint()) return wkbGeometryType.wkbPoint;
			if (t.IsMultiPoint()) return wkbGeometryType.wkbMultiPoint;
			if (t.IsPolyLine()) return wkbGeometryType.wkbLineString;
			return wkbGeometryType.wkbPolygon;
		}

		public void Dispose()
		{
		}
	}

	// 数据源：一个 .shp 或放 .shp 的文件夹
	public class DataSource : IDisposable
	{
		private readonly string path;
		private readonly bool update;
		private readonly List<Layer> layers = new List<Layer>();

		internal DataSource(string path, bool update)
		{
			this.path = path;
			this.update = update;
			if (path.EndsWith(".shp", StringComparison.OrdinalIgnoreCase))
			{
				if (File.Exists(path))
				{
					layers.Add(Layer.Read(path));
				}
			}
			else if (Directory.Exists(path))
			{
				layers.AddRange(Directory.GetFiles(path, "*.shp").OrderBy(f => f).Select(Layer.Read));
			}
		}

		public int GetLayerCount() => layers.Count;
		public Layer GetLayerByIndex(int i) => layers[i];

		public Layer CreateLayer(string name, OSR.SpatialReference srs, wkbGeometryType type, string[] options)
		{
			string shp = path.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) ? path : Path.Combine(path, name + ".shp");
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(shp)));
			Layer lay = new Layer(shp, type) { changed = true };
			layers.Add(lay);
			return lay;
		}

		public void FlushCache()
		{
			foreach (Layer l in layers.Where(l => l.changed))
			{
				l.Write();
			}
		}

		public void Dispose()
		{
			if (update)
			{
				FlushCache();
			}
		}
	}

	public class Driver
	{
		public DataSource CreateDataSource(string path, string[] options) => new DataSource(path, true);
	}

	public static class Ogr
	{
		public static void RegisterAll()
		{
		}

		// 只有 "ESRI Shapefile"
		public static Driver GetDriverByName(string name)
		{
			return name == "ESRI Shapefile" ? new Driver() : null;
		}

		public static DataSource Open(string path, int update)
		{
			return File.Exists(path) || Directory.Exists(path) ? new DataSource(path, update != 0) : null;
		}
	}
}

namespace OSGeo.OSR
{
	// 只带 WKT；shapefile 不写 .prj
	public class SpatialReference
	{
		public readonly string wkt;

		public SpatialReference(string wkt)
		{
			this.wkt = wkt;
		}
	}
}
