using System.Collections.Generic;
using GisMath;
using RalvoDor;
using SkyGIS.Engine.CadDatOp;
using SkyGIS.GisMath;
using SkyGe.GisBase;
using Xunit;

public class GeometryTests
{
	static BoundaryPoint P(double x, double y) => new BoundaryPoint(x, y);

	static readonly List<BoundaryPoint> Square = new List<BoundaryPoint> { P(0, 0), P(10, 0), P(10, 10), P(0, 10) };

	[Theory]
	[InlineData(5, 5, true)]
	[InlineData(15, 5, false)]
	[InlineData(10, 5, true)]
	public void PointInPolygonCountsTheEdgeAsInside(double x, double y, bool inside)
	{
		Assert.Equal(inside, GisSelect.PointInGeometry(P(x, y), Square.ToArray()));
	}

	[Fact]
	public void SegmentsCrossAtOnePointOrNotAtAll()
	{
		BoundaryPoint c = LineMath1.GetLineIntersect(P(0, 0), P(10, 10), P(0, 10), P(10, 0), 1e-8);
		Assert.Equal(5, c.x, 9);
		Assert.Equal(5, c.y, 9);
		Assert.Null(LineMath1.GetLineIntersect(P(0, 0), P(4, 4), P(0, 10), P(10, 0), 1e-8));
	}

	[Fact]
	public void NearestPointOnASegmentStopsAtItsEnds()
	{
		BoundaryPoint foot = null;
		Assert.Equal(3, LineMath.GetPointXJ(P(0, 0), P(10, 0), P(4, 3), ref foot), 9);
		Assert.Equal(4, foot.x, 9);
		Assert.Equal(5, LineMath.GetPointXJ(P(0, 0), P(10, 0), P(13, 4), ref foot), 9);
		Assert.Equal(10, foot.x, 9);
	}

	[Fact]
	public void DistanceToAPolygonIncludesItsClosingEdge()
	{
		BoundaryPoint nearest = null;
		Assert.Equal(2, LineMath.GetPointPolMinDis(Square, P(-2, 5), ref nearest), 9);
		Assert.Equal(0, nearest.x, 9);
		LineDisDat d = LineMath.线与多边形的最短距离(Square, P(12, -5), P(12, 20));
		Assert.Equal(2, d.dis, 9);
		Assert.Equal(12, d.v1.x, 9);
		Assert.Equal(10, d.v2.x, 9);
	}

	[Fact]
	public void AngleIsCountedCounterClockwiseFromTheFirstRay()
	{
		Assert.Equal(90, Cal.angle(P(0, 0), P(1, 0), P(0, 1)).Degrees360, 9);
		Assert.Equal(270, Cal.angle(P(0, 0), P(0, 1), P(1, 0)).Degrees360, 9);
	}

	[Fact]
	public void RotateExtendAndExtendWorkFromTheSecondPoint()
	{
		BoundaryPoint r = Cal.Rotate(P(1, 1), Angle.FromDegrees(90), P(2, 1));
		Assert.Equal(1, r.x, 9);
		Assert.Equal(2, r.y, 9);
		BoundaryPoint e = Cal.Extend(P(0, 0), P(10, 0), 2);
		Assert.Equal(12, e.x, 9);
		BoundaryPoint side = P(0, 0).RotateExtend(P(10, 0), 3, Angle.FromDegrees360(90));
		Assert.Equal(10, side.x, 9);
		Assert.Equal(3, side.y, 9);
	}

	[Fact]
	public void BoxOfPointsAndOverlapWithTolerance()
	{
		SortBox box = new SortBox(new[] { P(3, 1), P(-1, 4), P(2, -2) });
		Assert.Equal(new[] { -1.0, -2, 3, 4 }, new[] { box.minX, box.minY, box.maxX, box.maxY });
		SortBox right = new SortBox(new[] { P(3.5, 0), P(5, 1) });
		Assert.False(box.包围盒是否重叠(right, 0.1));
		Assert.True(box.包围盒是否重叠(right, 0.5));
	}

	[Fact]
	public void OrientationFollowsTheSignOfTheArea()
	{
		Assert.Equal(-1, GisCalc.ClockWise(Square, P(5, 5)));
		Assert.Equal(1, GisCalc.ClockWise(new List<BoundaryPoint> { P(0, 10), P(10, 10), P(10, 0), P(0, 0) }, P(5, 5)));
	}

	[Fact]
	public void CollinearSegmentsMustOverlap()
	{
		V3dLine a = new V3dLine(P(0, 0), P(10, 0));
		Assert.True(a.是否共线(new V3dLine(P(8, 0), P(15, 0)), 1e-4));
		Assert.False(a.是否共线(new V3dLine(P(11, 0), P(15, 0)), 1e-4));
		Assert.False(a.是否共线(new V3dLine(P(2, 0.1), P(5, 0.1)), 1e-4));
	}

	[Fact]
	public void ClusteredPointsMoveOntoTheFirstPoint()
	{
		RangeClusterSet set = new RangeClusterSet();
		BoundaryPoint a = P(0, 0), b = P(0.05, 0), c = P(5, 5);
		set.Add(0.1, a);
		set.Add(0.1, b);
		set.Add(0.1, c);
		set.runRC();
		Assert.Equal(0, b.x);
		Assert.Equal(5, c.x);
		Assert.Equal(2, set.Clusters.Count);
	}
}
