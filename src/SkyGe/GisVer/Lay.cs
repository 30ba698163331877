namespace SkyGe.GisVer
{
	// 一个矢量图层：要素（verOp）与字段（zdOp）
	public class Lay
	{
		public GisVerOp op;
		public OSGeo.OGR.Layer lay;
		public VerOp verOp;
		public ZDOp zdOp;

		public Lay(GisVerOp op, OSGeo.OGR.Layer lay)
		{
			this.op = op;
			this.lay = lay;
			verOp = new VerOp(this);
			zdOp = new ZDOp(this);
		}

		public string Name
		{
			get { return lay.GetName(); }
		}

		public GisType type
		{
			get
			{
				switch (lay.GetGeomType())
				{
					case OSGeo.OGR.wkbGeometryType.wkbPoint:
					case OSGeo.OGR.wkbGeometryType.wkbMultiPoint: return GisType.矢量点;
					case OSGeo.OGR.wkbGeometryType.wkbLineString:
					case OSGeo.OGR.wkbGeometryType.wkbMultiLineString: return GisType.Line;
					default: return GisType.vecPolygon;
				}
			}
		}

		// 要素个数
		public int Cout
		{
			get { return (int)lay.GetFeatureCount(1); }
		}

		public void Save()
		{
			op.ds.FlushCache();
		}
	}
}
