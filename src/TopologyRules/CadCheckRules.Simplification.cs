/*
 * Simplifies CAD boundary polylines held as lists of BoundaryPoint and adds points to them: it
 * drops near-duplicate, doubled-back and nearly straight vertices, inserts crossing and projection
 * points from other polylines, and sorts vertices into acute and obtuse corners. SimplifyPolyline
 * runs SimplifySinglePass several times. Each pass calls CleanPolyline, RemoveSelfIntersections
 * and FilterAnglePoints in that order, each on the previous output. ComputeTangentPoints feeds
 * FilterAnglePoints into CollectTangentTargets, which uses InsertIntersectionPoints and
 * GetLineIntersections, while BuildIntersectionLists uses the parallel pair
 * CollectSegmentIntersections and GetPolylineIntersections. Several methods write tagAngle or
 * tagIndex on point objects shared with the caller.
 */
using System;
using RalvoDor;

using System.Collections.Generic;

using System.Linq;

using System.Runtime.CompilerServices;


using SkyGe.GisBase;

namespace TopologyRules;
internal static partial class CadCheckRules
{
/// <summary>
/// Returns a root node titled title and creates one NodeItem per object, in list order, passing
/// root to each constructor; an empty list yields a root alone.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static LanriNex.Engine.DatError.NodeItem BuildNodeTree(this List<SkyGIS.Engine.CadDatOp.ObjDat> objects, string title)
    {
        LanriNex.Engine.DatError.NodeItem root = new LanriNex.Engine.DatError.NodeItem(title, true, false, false);
        foreach (SkyGIS.Engine.CadDatOp.ObjDat obj in objects)
        {
            // The created node is not kept in a variable here; root goes to its constructor along
            // with the object.
            new LanriNex.Engine.DatError.NodeItem(obj, root, true);
        }
        return root;
    }
/// <summary>
/// Sorts vertices into acute and obtuse corner lists by the angle at each vertex, with both lists
/// rebuilt on every call. Index 0 is never judged as a vertex on its own, and fewer than two points
/// give two empty lists.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static void SplitByAngle(List<BoundaryPoint> points, double maxAcuteAngle, double minObtuseAngle, double tolerance, out List<BoundaryPoint> acutePoints, out List<BoundaryPoint> obtusePoints)
    {
        acutePoints = new List<BoundaryPoint>();
        obtusePoints = new List<BoundaryPoint>();

        for (int i = 1; i < points.Count; i++)
        {
            BoundaryPoint previous, current, next;
            if (i < points.Count - 1)
            {
                previous = points[i - 1];
                current = points[i];
                next = points[i + 1];
            }
            else
            {

                // At the last index the polyline counts as closed only if Cal.Distance between its
                // end and its start is at most 0.00000001; an open polyline stops here, so its end
                // vertex is never classified.
                if (Cal.Distance(points[0], points[i]) > 0.00000001)
                {
                    break;
                }


                previous = points[i - 1];
                current = points[i];
                // For a closed ring the last vertex stands for the start corner, and its successor
                // is points[1] because points[0] repeats it.
                next = points[1];
            }

            // The branches below treat Degrees360 as lying between 0 and 360 and fold it by the
            // side it falls on.
            double angle = Cal.angle(current, previous, next).Degrees360;

            // Angles outside 90..270 fold to 0..90, e.g. 300 becomes 60; tagAngle is written for
            // every such vertex even when it is not added to acutePoints.
            if (angle > 270 || angle < 90)
            {
                if (angle > 270)
                {
                    angle = 360 - angle;
                }

                current.tagAngle = angle;

                // tolerance acts as a lower bound here, so near-zero angles are left out: with
                // maxAcuteAngle 75 and tolerance 1, a folded 60 is acute but 0.5 is not.
                if (angle < maxAcuteAngle && angle > tolerance)
                {
                    acutePoints.Add(current);
                }

            }
            else
            {
                // Angles from 90 to 270 fold to 90..180, e.g. 200 becomes 160; with minObtuseAngle
                // 150 and tolerance 1 that vertex is obtuse, while 179.5 is dropped as nearly
                // straight. tagAngle is written only for vertices that pass.
                if (angle > 180)
                {
                    angle = 360 - angle;
                }

                if (angle > minObtuseAngle && Math.Abs(angle - 180) > tolerance)
                {
                    current.tagAngle = angle;
                    obtusePoints.Add(current);
                }

            }
        }
    }

/// <summary>
/// Drops each point whose Distance2 to the last kept point is not above tolerance, then hands the
/// result to ObjVer.自缠绕修复 and returns its list when that call reports hasWinding. removedPoints
/// collects the dropped points, followed by the points that call reports.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<BoundaryPoint> CleanPolyline(List<BoundaryPoint> points, double tolerance, out List<BoundaryPoint> removedPoints)
    {

        #region  处理自缠绕 

        List<BoundaryPoint> result = new List<BoundaryPoint>();

        removedPoints = new List<BoundaryPoint>();

        //添加第一个点
        if (points.Count > 0)
        {
            // Keeping the first point up front means the loop always compares against a non-empty
            // result; with an empty input the loop does not run.
            result.Add(points[0]);
        }

        //是否闭合
        bool isClosed = false;
        // Closure needs at least three points and the last within tolerance of the first; two
        // coincident points count as open.
        if (points.Count >= 3 && Cal.Distance2(points[0], points[points.Count - 1]) < tolerance)
        {
            isClosed = true;
        }

        for (int i = 1; i < points.Count; i++)
        {
            // A ring's closing point is skipped here and appended after the loop, so the distance
            // filter cannot drop it even when it lies within tolerance of the previous kept point.
            if (i == points.Count - 1 & isClosed)
            {
                break;
            }

            BoundaryPoint current = points[i];

            //后继点与当前队列尾部判断

            if (Cal.Distance2(current, result[result.Count - 1]) > tolerance)
            {
                result.Add(current);
            }
            else
            {
                // Each point is compared with the kept tail, not its original predecessor, so a
                // run of small steps is dropped only while each point stays within tolerance of
                // that kept point.
                removedPoints.Add(current);
            }

        }

        if (isClosed)
        {
            result.Add(points[points.Count - 1]);
        }


        //是否有自缠绕
        List<BoundaryPoint> windingPoints;
        bool hasWinding;
        // hasWinding decides which list is returned, and windingPoints is added to removedPoints
        // only in that case.
        List<BoundaryPoint> repaired = SkyGIS.Engine.CadDatOp.ObjVer.自缠绕修复(result, tolerance, out windingPoints, out hasWinding);

        if (hasWinding)
        {
            removedPoints.AddRange(windingPoints);
            return repaired;
        }
        else
        {
            return result;
        }
        #endregion
    }

/// <summary>
/// True when some entry lies at Distance2 strictly below tolerance from point; a null list gives
/// false, which lets FilterAnglePoints treat keepPoints as optional.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
    private static bool IsNearAnyPoint(BoundaryPoint point, List<BoundaryPoint> points, double tolerance)
    {
        if (points == null)
        {
            return false;
        }

        foreach (BoundaryPoint other in points)
        {
            if (Cal.Distance2(point, other) < tolerance)
            {
                return true;
            }
        }

        return false;


    }


/// <summary>
/// Removes nearly straight vertices: a vertex goes when its angle differs from 180 by less than
/// maxDeviation, unless it lies within tolerance of a keepPoints entry. Each vertex is judged
/// against its neighbours in the input, not in the result, and removed vertices are returned with
/// tagAngle set to their deviation.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<BoundaryPoint> FilterAnglePoints(List<BoundaryPoint> points, double tolerance, double maxDeviation, out List<BoundaryPoint> removedPoints, List<BoundaryPoint> keepPoints = null)
    {
        //清除共线点
        List<BoundaryPoint> result = new List<BoundaryPoint>();
        removedPoints = new List<BoundaryPoint>();

        if (points.Count > 0)
        {
            result.Add(points[0]);
        }


        for (int i = 1; i < points.Count; i++)
        {

            BoundaryPoint previous, current, next;
            if (i < points.Count - 1)
            {
                previous = points[i - 1];
                current = points[i];
                next = points[i + 1];
            }
            else
            {

                // An open polyline keeps its last point as it is; only a nearly closed ring has
                // its closing point tested, with points[1] as successor.
                if (!IsNearlyClosed(points, tolerance))
                {
                    result.Add(points[i]);
                    break;
                }

                previous = points[i - 1];
                current = points[i];
                next = points[1];
            }

            Angle angle = Cal.angle(current, previous, next);
            // A deviation of 0 means previous, current and next are collinear; an angle of 178.5
            // gives 1.5, which is removed when maxDeviation is 2.
            double deviation = Math.Abs(angle.Degrees360 - 180);
            //方向有左右 偏差小于临界值
            if (deviation < maxDeviation)
            {
                if (!IsNearAnyPoint(current, keepPoints, tolerance))
                {
                    current.tagAngle = deviation;
                    removedPoints.Add(current);
                    if (i == points.Count - 1)
                    {
                        // Dropping the closing point would leave the same removed corner at
                        // result[0], so a copy of the last kept point replaces it to close the
                        // ring. Example: [(1,0),(2,0),(2,2),(0,2),(0,0),(1,0)] becomes
                        // [(0,0),(2,0),(2,2),(0,2),(0,0)].
                        result[0] = (result[result.Count - 1].Copy());
                    }
                }
                else
                {
                    result.Add(current);
                }
            }
            else
            {
                result.Add(current);
            }

        }

        return result;
    }
/// <summary>
/// Returns, for each input line in order, a new list with points from all the other lines inserted
/// by InsertIntersectionPoints at AppHost.AppContext.tp拓扑.tprc拓扑容差; the addedPoints outputs are
/// discarded.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<List<BoundaryPoint>> BuildTangentLists(List<List<BoundaryPoint>> lines)
    {
        List<List<BoundaryPoint>> result = new List<List<BoundaryPoint>>();
        for (int i = 0; i < lines.Count; i++)
        {
            List<BoundaryPoint> addedPoints = new List<BoundaryPoint>();

            // InsertIntersectionPoints skips other lists by reference, so lines[i] itself is not
            // matched against its own vertices.
            List<BoundaryPoint> line = InsertIntersectionPoints(lines[i], lines,
                 AppHost.AppContext.tp拓扑.tprc拓扑容差
                , out addedPoints, null);


            result.Add(line);

        }
        return result;
    }

/// <summary>
/// Same loop as BuildTangentLists, but through CollectSegmentIntersections, so only segment
/// crossings are inserted and nearby vertices are not projected.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<List<BoundaryPoint>> BuildIntersectionLists(List<List<BoundaryPoint>> lines)
    {
        List<List<BoundaryPoint>> result = new List<List<BoundaryPoint>>();
        for (int i = 0; i < lines.Count; i++)
        {
            List<BoundaryPoint> addedPoints = new List<BoundaryPoint>();

            List<BoundaryPoint> line = CollectSegmentIntersections(lines[i], lines,
                    AppHost.AppContext.tp拓扑.tprc拓扑容差,
                 out addedPoints);

            result.Add(line);

        }
        return result;
    }

/// <summary>
/// Rebuilds line with every crossing against the other lines inserted into the segment where it
/// falls. Original vertices keep their order, the output is never shorter than the input, and
/// addedPoints collects the inserted points from all segments.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<BoundaryPoint> CollectSegmentIntersections(List<BoundaryPoint> line, List<List<BoundaryPoint>> lines,
        double tolerance, out List<BoundaryPoint> addedPoints)
    {
        List<BoundaryPoint> result = new List<BoundaryPoint>();

        if (line.Count >= 1)
        {
            result.Add(line[0]);
        }

        addedPoints = new List<BoundaryPoint>();


        for (int i = 1; i < line.Count; i++)
        {
            // A fresh sorter per segment carries that segment's start as Origin, which both the
            // crossing search and the sort below use.
            CadCheckRules.DistanceSortContext sorter = new DistanceSortContext();
            sorter.Origin = line[i - 1];
            BoundaryPoint end = line[i];

            List<BoundaryPoint> segmentPoints = new List<BoundaryPoint>();

            foreach (List<BoundaryPoint> other in lines)
            {
                // Lists are skipped by reference identity, so line is excluded only if it is the
                // same instance as its entry in lines.
                if (other != line)
                {
                    List<BoundaryPoint> crossings = GetPolylineIntersections(sorter.Origin, end,
                           other, tolerance);

                    addedPoints.AddRange(crossings);
                    segmentPoints.AddRange(crossings);
                }


            }

            // Crossings from all other lines are merged and sorted once before insertion; a point
            // where two other lines cross this segment is inserted once per line.
            CoreSYS.LinqExp.SortSky(segmentPoints, new CoreSYS.LinqExp.CachedSortComparison<BoundaryPoint>(sorter.CompareDistance));

            result.AddRange(segmentPoints);
            result.Add(end);
        }


        return result;
    }
/// <summary>
/// Intersects the segment start–end with each segment of polyline through
/// LineMath1.GetLineIntersect and keeps only crossings for which is重叠 with start and with end is
/// false at tolerance.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
    private static List<BoundaryPoint> GetPolylineIntersections(BoundaryPoint start, BoundaryPoint end,
           List<BoundaryPoint> polyline, double tolerance)
    {
        CadCheckRules.DistanceOrderSorter sorter = new DistanceOrderSorter();
        sorter.Origin = start;
        List<BoundaryPoint> crossings = new List<BoundaryPoint>();

        for (int i = 1; i < polyline.Count; i++)
        {
            BoundaryPoint segmentStart = polyline[i - 1];
            BoundaryPoint segmentEnd = polyline[i];

            BoundaryPoint crossing = SkyGIS.GisMath.LineMath1.GetLineIntersect(sorter.Origin,
                  end,
                  segmentStart, segmentEnd, reduceCrossDis: 0.00000001);

            if (crossing != null &&
                 !crossing.is重叠(sorter.Origin, tolerance)
                 && !crossing.is重叠(end, tolerance)
                )
            {
                crossings.Add(crossing);
            }
        }

        // Zero or one crossing is returned unsorted; longer lists are ordered with
        // IsFartherSecondary relative to start.
        if (crossings.Count >= 2)
        {
            CoreSYS.LinqExp.SortSky(crossings, new CoreSYS.LinqExp.CachedSortComparison<BoundaryPoint>(sorter.IsFartherSecondary));
        }

        return crossings;
    }


/// <summary>
/// Gathers every object's vertex list as lines, plus the tangentObjects lists chosen by the AppHost
/// flags, and passes both to InsertIntersectionPoints, which uses AppHost.AppContext.qs1相切加点距离
/// instead of tolerance for the tangent lists.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<BoundaryPoint> CollectTangentTargets(List<BoundaryPoint> points, List<SkyGIS.Engine.CadDatOp.ObjDat> objects, double tolerance, out List<BoundaryPoint> addedPoints,
        List<SkyGIS.Engine.CadDatOp.ObjDat> tangentObjects = null)
    {
        //查找相关点
        List<List<BoundaryPoint>> lines = new List<List<BoundaryPoint>>();

        foreach (SkyGIS.Engine.CadDatOp.ObjDat obj in objects)
        {
            lines.Add(obj.ver.ps);
        }

        List<List<BoundaryPoint>> tangentLines = new List<List<BoundaryPoint>>();

        if (tangentObjects != null)
        {
            foreach (SkyGIS.Engine.CadDatOp.ObjDat tangentObject in tangentObjects)
            {
                // With qs1房屋相切加点 set, an object whose CASS码_前缀 passes Is是否房屋 or Is是否附属 is taken,
                // and continue skips the second test so the same list is not added twice.
                if (AppHost.AppContext.qs1房屋相切加点)
                {
                    if (AppHost.AppContext.jz建筑.Is是否房屋(tangentObject.zd.CASS码_前缀) || AppHost.AppContext.jz建筑.Is是否附属(tangentObject.zd.CASS码_前缀))
                    {
                        tangentLines.Add(tangentObject.ver.ps);
                        continue;
                    }
                }

                // Otherwise, with qs1房屋附属相切加点 set, an object is taken only if Get取建筑物 returns a
                // building whose is四至类别key_不含墙壁 is true; a null lookup leaves it out.
                if (AppHost.AppContext.qs1房屋附属相切加点)
                {
                    RalvoDor.jzw建筑物 building = AppHost.AppContext.jz建筑.Get取建筑物(tangentObject.zd.CASS码_前缀);
                    if (building != null && building.is四至类别key_不含墙壁)
                    {
                        tangentLines.Add(tangentObject.ver.ps);
                    }
                }
            }
        }

        return InsertIntersectionPoints(points,
        lines, tolerance,
        out addedPoints,
        tangentLines
         );



    }

/// <summary>
/// Works like CollectSegmentIntersections, but each segment gets its points from
/// GetLineIntersections, which adds projections of nearby vertices as well as crossings. A null
/// tangentLines becomes an empty list, and lists that are the same instance as points are skipped
/// in both groups.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
    public static List<BoundaryPoint> InsertIntersectionPoints(List<BoundaryPoint> points, List<List<BoundaryPoint>> lines, double tolerance,
 out List<BoundaryPoint> addedPoints, List<List<BoundaryPoint>> tangentLines = null)
    {
        if (tangentLines == null)
        {
            tangentLines = new List<List<BoundaryPoint>>();
        }

        List<BoundaryPoint> result = new List<BoundaryPoint>();

        if (points.Count >= 1)
        {
            result.Add(points[0]);
        }

        addedPoints = new List<BoundaryPoint>();


        for (int i = 1; i < points.Count; i++)
        {
            CadCheckRules.OriginProximitySorter sorter = new OriginProximitySorter();
            sorter.Origin = points[i - 1];
            BoundaryPoint end = points[i];

            List<BoundaryPoint> segmentPoints = new List<BoundaryPoint>();

            foreach (List<BoundaryPoint> other in lines)
            {
                if (other != points)
                {
                    List<BoundaryPoint> crossings = GetLineIntersections(sorter.Origin, end,
                           other, tolerance);

                    addedPoints.AddRange(crossings);
                    segmentPoints.AddRange(crossings);
                }


            }

            foreach (List<BoundaryPoint> other in tangentLines)
            {
                if (other != points)
                {
                    List<BoundaryPoint> crossings = GetLineIntersections(sorter.Origin, end,
                           other, AppHost.AppContext.qs1相切加点距离);

                    addedPoints.AddRange(crossings);
                    segmentPoints.AddRange(crossings);
                }


            }


            // Points from both groups are merged and sorted with CompareFromOrigin before
            // insertion; a polyline in both lines and tangentLines can contribute the same point
            // twice.
            CoreSYS.LinqExp.SortSky(segmentPoints, new CoreSYS.LinqExp.CachedSortComparison<BoundaryPoint>(sorter.CompareFromOrigin));

            result.AddRange(segmentPoints);

            result.Add(end);
        }


        return result;
    }
/// <summary>
/// Returns points on the segment start–end taken from the polyline: first the projections of its
/// vertices that pass the distance tests, then its crossings with the segment, sorted with
/// IsFartherFirst when there are two or more.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
    private static List<BoundaryPoint> GetLineIntersections(BoundaryPoint start, BoundaryPoint end,
           List<BoundaryPoint> points, double tolerance, double offset = 0.3)
    {
        CadCheckRules.FarthestPointSorter sorter = new FarthestPointSorter();
        sorter.Origin = start;
        List<BoundaryPoint> crossings = new List<BoundaryPoint>();

        BoundaryPoint cross = null;
        for (int i = 0; i < points.Count; i++)
        {
            BoundaryPoint current = points[i];

            // GetPointXJ returns a distance and writes cross; the same cross variable is reused
            // for every vertex.
            double distance = SkyGIS.GisMath.LineMath.GetPointXJ(sorter.Origin,
                     end,
                    current, ref cross);

            //线外的点不能打垂线点 线外 点是线段的顶点
            if (Math.Abs(Cal.Distance2(sorter.Origin, current) - distance) < 0.0001 ||
                Math.Abs(Cal.Distance2(end, current) - distance) < 0.0001 ||
                distance >= tolerance ||
                cross.is重叠(sorter.Origin, tolerance) ||
                cross.is重叠(end, tolerance))
            {
                // A vertex is skipped when that distance equals its distance to start or end
                // within 0.0001, when it is at least tolerance, or when cross is重叠 with start or
                // end at tolerance.
                continue;
            }

            crossings.Add(cross);
        }

        for (int i = 1; i < points.Count; i++)
        {
            BoundaryPoint segmentStart = points[i - 1];

            BoundaryPoint segmentEnd = points[i];

            // Here tolerance is also passed as reduceCrossDis, and crossings near the ends are
            // filtered by Distance2 against tolerance rather than by is重叠.
            BoundaryPoint crossing = SkyGIS.GisMath.LineMath1.GetLineIntersect(segmentStart, segmentEnd, sorter.Origin, end,
                     reduceCrossDis: tolerance);
            if (crossing != null &&
                 Cal.Distance2(crossing, sorter.Origin) > tolerance
                     && Cal.Distance2(crossing, end) > tolerance
                )
            {
                crossings.Add(crossing);

            }
        }

        if (crossings.Count >= 2)
        {
            CoreSYS.LinqExp.SortSky(crossings, new CoreSYS.LinqExp.CachedSortComparison<BoundaryPoint>(sorter.IsFartherFirst));
        }

        return crossings;

    }
/// <summary>
/// Removes nearly straight vertices, keeping those near the chosen tangent objects' vertices, then
/// inserts crossing and projection points from objects and tangentObjects. linePoints holds the
/// removed vertices and tangentPoints the inserted ones, each filtered by a predicate of the
/// PointSets instance that holds both lists and Radius.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<BoundaryPoint> ComputeTangentPoints(List<BoundaryPoint> points, double tolerance, double maxDeviation, out List<BoundaryPoint> linePoints, out List<BoundaryPoint> tangentPoints,
        List<SkyGIS.Engine.CadDatOp.ObjDat> objects, List<SkyGIS.Engine.CadDatOp.ObjDat> tangentObjects = null, bool onlyBuildings = true)
    {
        CadCheckRules.PointSets sets = new PointSets();
        sets.Radius = tolerance;
        List<BoundaryPoint> buildingPoints = null;
        if (tangentObjects != null)
        {
            buildingPoints = new List<BoundaryPoint>();
            foreach (SkyGIS.Engine.CadDatOp.ObjDat tangentObject in tangentObjects)
            {

                // With onlyBuildings set, only vertices of objects passing Is是否房屋 (under
                // qs1房屋相切加点) or Is是否附属 (under qs1房屋附属相切加点) become keep points; otherwise all
                // tangent vertices do. A null tangentObjects leaves buildingPoints null, so no
                // vertex is protected.
                if (onlyBuildings)
                {
                    if (AppHost.AppContext.jz建筑.Is是否房屋(tangentObject.zd.CASS码_前缀))
                    {
                        if (AppHost.AppContext.qs1房屋相切加点)
                        {
                            buildingPoints.AddRange(tangentObject.ver.ps);
                        }
                    }
                    else if (AppHost.AppContext.jz建筑.Is是否附属(tangentObject.zd.CASS码_前缀))
                    {
                        if (AppHost.AppContext.qs1房屋附属相切加点)
                        {
                            buildingPoints.AddRange(tangentObject.ver.ps);
                        }
                    }
                }
                else
                {
                    buildingPoints.AddRange(tangentObject.ver.ps);
                }

            }

        }

        // FilterAnglePoints fills sets.直线点tem and CollectTangentTargets fills sets.相切tem before
        // either filter below runs, and both calls use sets.Radius, which equals tolerance.
        List<BoundaryPoint> result = CollectTangentTargets(FilterAnglePoints(points, sets.Radius, maxDeviation, out sets.直线点tem, buildingPoints),
            objects,
            sets.Radius, out sets.相切tem, tangentObjects
            );

        // ToList runs each filter at once, while both fields on sets are already complete.
        linePoints = sets.直线点tem.Where(sets.HasNoTangentNear).ToList<BoundaryPoint>();

        tangentPoints = sets.相切tem.Where(sets.HasNoLinePointNear).ToList<BoundaryPoint>();

        return result;
    }

/// <summary>
/// Runs SimplifySinglePass passes times on a copy of points. Each pass judges a vertex against
/// neighbours from the list it was given, so a later pass can remove vertices exposed by earlier
/// removals; passes of zero or less returns the copy unchanged.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
    public static List<BoundaryPoint> SimplifyPolyline(List<BoundaryPoint> points, double tolerance, double angleTolerance, int passes = 3)
    {
        List<BoundaryPoint> result = points.ToList<BoundaryPoint>();

        for (int i = 0; i < passes; i++)
        {
            result = SimplifySinglePass(result, tolerance, angleTolerance);
        }

        return result;
    }
/// <summary>
/// Runs CleanPolyline, RemoveSelfIntersections and FilterAnglePoints in turn with the same
/// tolerance, and angleTolerance serves both as the spike limit and as maxDeviation. Removed-point
/// outputs are discarded, and because ToList copies only the list, tag fields are written on the
/// caller's point objects.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
    static List<BoundaryPoint> SimplifySinglePass(List<BoundaryPoint> points, double tolerance, double angleTolerance)
    {
        List<BoundaryPoint> removedPoints;

        List<List<BoundaryPoint>> removedSegments = new List<List<BoundaryPoint>>();

        points = points.ToList<BoundaryPoint>();


        //处理自缠绕
        points = CleanPolyline(points, tolerance, out removedPoints);
        //删除如线点2的45度
        points = RemoveSelfIntersections(points, tolerance, angleTolerance,
           out removedSegments //删除的点
            );

        //处理共线点 删除如线点4的179度
        points = FilterAnglePoints(points, tolerance, angleTolerance, out removedPoints);
        return points;
    }
/// <summary>
/// First inserts into each segment the feet of other vertices that lie within 0.01 of it. It then
/// drops vertices where the path turns back on itself and records each one with its two neighbours
/// in removedSegments. Input points get tagIndex set to their position, and removed vertices get
/// tagAngle.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]

    public static List<BoundaryPoint> RemoveSelfIntersections(
        List<BoundaryPoint> points,
        double tolerance, double angleTolerance,
        out List<List<BoundaryPoint>> removedSegments)
    {
        for (int i = 0; i < points.Count; i++)
        {
            points[i].tagIndex = i;
        }


        List<BoundaryPoint> current = points.ToList();

        //修复垂线

        List<BoundaryPoint> l_ps= new List<BoundaryPoint>();
       

        if (current.Count != 0)
        {
            l_ps.Add(current[0]);
        }

        BoundaryPoint foot = null;
        for (int i = 1; i < current.Count; i++)
        {
            BoundaryPoint start = current[i - 1];
            BoundaryPoint end = current[i];

            //遍历 查找中间点
            List<BoundaryPoint> feet = new List<BoundaryPoint>();
            // Scanning starts at k = 1, so current[0] is never a candidate, and the 0.001 and 0.01
            // limits are fixed regardless of tolerance.
            for (int k=1;k< current.Count;k++)
                {
                BoundaryPoint candidate = current[k];
                //查找某一个点
                if(candidate!=start && candidate!=end &&
                    Cal.Distance(candidate,start)>0.001
                    && Cal.Distance(candidate, end) > 0.001
                    && SkyGIS.GisMath.LineMath.GetPointXJ(start, end, candidate, ref foot) < 0.01)
                {
                    feet.Add(foot);
                }
            }
            // Feet are ordered by distance from start so they lie in order along the segment
            // before its end; a vertex near several segments adds a foot to each.
            l_ps.AddRange(feet.OrderBy(p => Cal.Distance(p, start)));
            l_ps.Add(end);




        }


        current = l_ps.ToList();

        removedSegments = new List<List<BoundaryPoint>>();

        List<BoundaryPoint> kept;
        List<BoundaryPoint> pending;
        do
        {
            kept = new List<BoundaryPoint>();
            pending = new List<BoundaryPoint>();
            if (current.Count > 0)
            {
                kept.Add(current[0]);
            }

            for (int i = 1; i < current.Count; i++)
            {
                BoundaryPoint previous, middle, next;

                if (i < current.Count - 1)
                {
                    previous = current[i - 1];
                    middle = current[i];
                    next = current[i + 1];
                }
                else
                {
                    // Closure is handled as in FilterAnglePoints: an open line keeps its end as it
                    // is.
                    if (!IsNearlyClosed(current, tolerance))
                    {
                        kept.Add(current[i]);
                        break;
                    }

                    previous = current[i - 1];
                    middle = current[i];
                    next = current[1];
                }

                double angle = Cal.angle(middle, previous, next).Degrees360;

                // A vertex counts as a spike when its angle is within angleTolerance of 0 or of
                // 360: with angleTolerance 5, 358 is removed with tagAngle 2, 3 is removed with
                // tagAngle 3, and 10 is kept.
                if (Math.Abs(angle - 360) < angleTolerance || angle < angleTolerance)
                {
                    if (angle > 270)
                    {
                        angle = 360 - angle;
                    }
                    middle.tagAngle = angle;
                    removedSegments.Add(new List<BoundaryPoint>() { previous, middle, next });
                    //闭合打断之后的第一个点错误的切换为第0个点
                    if (i == current.Count - 1)
                    {
                        // As in FilterAnglePoints, removing the closing point closes the ring
                        // again by making the first kept point a copy of the last kept one.
                        kept[0] = kept[kept.Count - 1].Copy();
                    }
                }
                else
                {
                    kept.Add(middle);
                }

            }

            current = kept.ToList();
        }
        while (pending.Count != 0);


        return current;
    }


}
