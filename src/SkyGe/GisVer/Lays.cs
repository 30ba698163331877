using System.Collections.Generic;
using OSGeo.OGR;

namespace SkyGe.GisVer
{
	// 矢量文件的图层
	public class Lays
	{
		public GisVerOp op;
		public List<Lay> lays = new List<Lay>();

		public Lays(GisVerOp op)
		{
			this.op = op;
			for (int i = 0; i < op.ds.GetLayerCount(); i++)
			{
				lays.Add(new Lay(op, op.ds.GetLayerByIndex(i)));
			}
		}

		// projection：坐标系的 WKT，可空
		public Lay CreateLayer(string name, GisType type, string projection)
		{
			OSGeo.OSR.SpatialReference srs = string.IsNullOrEmpty(projection) ? null : new OSGeo.OSR.SpatialReference(projection);
			Lay lay = new Lay(op, op.ds.CreateLayer(name, srs, WkbOf(type), null));
			lays.Add(lay);
			return lay;
		}

		internal static wkbGeometryType WkbOf(GisType type)
		{
			switch (type)
			{
				case GisType.矢量点: return wkbGeometryType.wkbPoint;
				case GisType.Line: return wkbGeometryType.wkbLineString;
				default: return wkbGeometryType.wkbPolygon;
			}
		}
	}
}
