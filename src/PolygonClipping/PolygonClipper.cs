/*
 * Merges two vertex lists by splicing a run of the second into the first between two points where
 * their segments cross, and rotates a list to start at a vertex the other lacks. MergePolygons
 * records each crossing with the end indices of both segments and orders the crossings through a
 * ClipContext. That context's Polygon must be set first, because its comparison walks that list up
 * to each crossing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CoreSYS;
using SkyGe.GisBase;

namespace PolygonClipping
{
    internal static partial class PolygonClipper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static List<BoundaryPoint> MergePolygons(List<BoundaryPoint> polygon, List<BoundaryPoint> other)
		{
			ClipContext context = new ClipContext();
			context.Polygon = polygon;
			List<IntersectionPoint> intersections = new List<IntersectionPoint>();
			// Each segment is named by its end vertex, so ns and ts start at 1, and a list with
			// fewer than two points yields no crossings.
			for (int ns = 1; ns < polygon.Count; ns++)
			{
				BoundaryPoint v3d = polygon[ns - 1];
				BoundaryPoint v3d1 = polygon[ns];
				for (int ts = 1; ts < other.Count; ts++)
				{
					BoundaryPoint v3d2 = other[ts - 1];
					BoundaryPoint v3d3 = other[ts];
					BoundaryPoint lineIntersect = SkyGIS.GisMath.LineMath1.GetLineIntersect(v3d, v3d1, v3d2, v3d3, 1e-08);
					if (lineIntersect != null)
					{
						intersections.Add(new IntersectionPoint(lineIntersect, ns, ts));
					}
				}
			}
			LinqExp.SortSky<IntersectionPoint>(intersections, new LinqExp.CachedSortComparison<IntersectionPoint>(context.CompareByPerimeter));
			// Fewer than two crossings returns null rather than a merged list.
			if (intersections.Count >= 2)
			{
				IntersectionPoint item = intersections[0];
				IntersectionPoint item1 = intersections[intersections.Count - 1];
				List<BoundaryPoint> v3ds = new List<BoundaryPoint>();
				// Keeps polygon vertices before the first crossing's segment end; PolygonIndex 2
				// copies polygon[0] and polygon[1].
				for (int i = 0; i < item.PolygonIndex; i++)
				{
					v3ds.Add(polygon[i]);
				}
				v3ds.Add(item.Point);
				// When the first crossing lies at or after the last one on other, the run between
				// them is taken in index order and passed through ListHelper.Invertj before
				// appending.
				if (item.OtherIndex >= item1.OtherIndex)
				{
					List<BoundaryPoint> v3ds1 = new List<BoundaryPoint>();
					for (int i1 = item1.OtherIndex; i1 < item.OtherIndex; i1++)
					{
						v3ds1.Add(other[i1]);
					}
					v3ds1 = ListHelper.Invertj<BoundaryPoint>(v3ds1);
					v3ds.AddRange(v3ds1);
				}
				else
				{
					for (int i2 = item.OtherIndex; i2 < item1.OtherIndex; i2++)
					{
						v3ds.Add(other[i2]);
					}
				}
				v3ds.Add(item1.Point);
				// Resumes polygon at the end vertex of the last crossing's segment.
				for (int i3 = item1.PolygonIndex; i3 < polygon.Count; i3++)
				{
					v3ds.Add(polygon[i3]);
				}
				return v3ds;
			}
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<BoundaryPoint> RotateToOutsidePoint(List<BoundaryPoint> polygon, List<BoundaryPoint> other)
		{
			for (int i = 0; i < polygon.Count; i++)
			{
				bool flag = false;
				foreach (BoundaryPoint v3d in other)
				{
					if (!v3d.Sameto(polygon[i]))
					{
						continue;
					}
					flag = true;
					break;
				}
				if (!flag)
				{
					List<BoundaryPoint> v3ds = new List<BoundaryPoint>();
					// Skipping the last vertex and adding polygon[i] again at the end keeps a
					// closed ring closed: A,B,C,A with i=1 gives B,C,A,B.
					for (int j = i; j < polygon.Count - 1; j++)
					{
						v3ds.Add(polygon[j]);
					}
					for (int k = 0; k <= i; k++)
					{
						v3ds.Add(polygon[k]);
					}
					return v3ds;
				}
			}
			// Reached when every vertex matches one in other, or polygon is empty.
			return null;
		}
		private partial class IntersectionPoint
		{
			public BoundaryPoint Point;

			public int PolygonIndex;

			public int OtherIndex;

			public IntersectionPoint(BoundaryPoint point, int polygonIndex, int otherIndex)
			{
				Point = point;
				PolygonIndex = polygonIndex;
				OtherIndex = otherIndex;
			}

			/// <summary>
			/// Builds the route along polygon from its start to this crossing: the vertices below
			/// PolygonIndex, then Point.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public List<BoundaryPoint> GetLeadingPath(List<BoundaryPoint> polygon)
			{
				List<BoundaryPoint> v3ds = new List<BoundaryPoint>();
				for (int i = 0; i < polygon.Count; i++)
				{
					if (i >= this.PolygonIndex)
					{
						continue;
					}
					v3ds.Add(polygon[i]);
				}
				v3ds.Add(this.Point);
				return v3ds;
			}
		}
		private sealed class ClipContext
		{
			public List<BoundaryPoint> Polygon;


			[MethodImpl(MethodImplOptions.NoInlining)]
            public ClipContext()
            {
            }

			/// <summary>
			/// Returns true when first's leading path has the larger Cal.Distances value.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool CompareByPerimeter(PolygonClipper.IntersectionPoint first, PolygonClipper.IntersectionPoint second)
			{
				List<SkyGe.GisBase.BoundaryPoint> v3ds = first.GetLeadingPath(Polygon);
				List<SkyGe.GisBase.BoundaryPoint> v3ds1 = second.GetLeadingPath(Polygon);
				return SkyGe.GisBase.Cal.Distances(v3ds) > SkyGe.GisBase.Cal.Distances(v3ds1);
			}
		}
	}
}
