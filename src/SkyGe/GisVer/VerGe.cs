using System.Linq;
using NetTopologySuite.Geometries;
using SkyGe.GisBase;

namespace SkyGe.GisVer
{
	// 把 OGR 图形拆成折点串（“线转器”）：多块的逐块，面的外环在前、各内环随后，线一串，点各一串
	public class VerGe
	{
		public OSGeo.OGR.Geometry ge;
		public VersList vs = new VersList();

		public VerGe(OSGeo.OGR.Geometry ge)
		{
			this.ge = ge;
			if (ge != null && ge.g != null)
			{
				Add(ge.g);
			}
		}

		private void Add(NetTopologySuite.Geometries.Geometry g)
		{
			if (g is GeometryCollection)
			{
				for (int i = 0; i < g.NumGeometries; i++)
				{
					Add(g.GetGeometryN(i));
				}
			}
			else if (g is Polygon)
			{
				Polygon p = (Polygon)g;
				Add(p.Shell.Coordinates);
				foreach (LinearRing hole in p.Holes)
				{
					Add(hole.Coordinates);
				}
			}
			else if (!g.IsEmpty)
			{
				Add(g.Coordinates);
			}
		}

		private void Add(Coordinate[] cs)
		{
			vs.v.Add(new Vers(cs.Select(c => new BoundaryPoint(c.X, c.Y)).ToList()));
		}
	}
}
