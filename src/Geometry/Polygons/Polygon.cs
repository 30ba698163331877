/*
 * Holds a polygon as an ordered list of coordinate pairs and provides the planar geometry used on
 * it: segment intersection, rotation about a centre, distance, extending along a line, signed
 * angles and an even-odd point-in-polygon test. Polygons convert to and from text by joining each
 * point's own text form with a separator. OffsetTurningPoints chains the helpers: AngleBetween and
 * RotatePoint build a bisector direction at each vertex, ExtendPoint probes either side of the
 * vertex, IsInsidePolygon picks the side, and ExtendPoint produces the moved vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Geometry;
using SkyGe.GisBase;

namespace Geometry.Polygons {
    partial class Polygon {
        public List<CoordinatePair> Points;
        /// <summary>
        /// Static, so changing it affects parsing and serializing for every Polygon.
        /// </summary>
        public static Char PointSeparator = '^';

        public Polygon() {
            Points = new List<CoordinatePair>();
        }

        public Polygon(String a) {
            // Each separated part is parsed by CoordinatePair's string constructor, so the text
            // format is the one SerializePoints writes.
            String[] parts = a.Split( PointSeparator );
            Points = new List<CoordinatePair>();
            for( int i = 0; i < parts.Length; i++ ) {
                String part = parts[ i ];
                this.Points.Add( new CoordinatePair( part ) );
            }
        }
        public String SerializePoints() {
            StringBuilder builder = new StringBuilder();
            for( int i = 0; i < Points.Count; i++ ) {
                builder.Append( Points[ i ].Format() );
                // The separator goes only between points, never after the last one.
                if( i != (Points.Count - 1) )
                    builder.Append( PointSeparator );
            }
            return builder.ToString();
        }

        public override String ToString() {
            return this.SerializePoints();
        }

        //返回求解值，否则返回null，精度控制1e-8
        public static CoordinatePair SegmentIntersection( CoordinatePair a, CoordinatePair b, CoordinatePair c, CoordinatePair d, Double tolerance = 1e-8 ) {
            // Each area term is a cross product, twice the signed triangle area, and its sign
            // tells which side of a line a point lies on. Example a=(0,0), b=(2,2), c=(0,2),
            // d=(2,0): areaAbd=-4, areaAbc=4.
            Double areaAbd = (a.X - d.X) * (b.Y - d.Y) - (a.Y - d.Y) * (b.X - d.X);
            Double areaAbc = (a.X - c.X) * (b.Y - c.Y) - (a.Y - c.Y) * (b.X - c.X);
            // A product of zero or more means c and d are on the same side of line ab, or one
            // touches it, so no crossing is reported.
            if( (areaAbc * areaAbd) >= 0 )
                return null;
            Double areaCda = (c.X - a.X) * (d.Y - a.Y) - (c.Y - a.Y) * (d.X - a.X);
            // Derived from the other three areas rather than computed again; in the example it is
            // -4+4+4=4.
            Double areaCdb = areaCda + areaAbc - areaAbd;
            // With the tolerance, products between -tolerance and 0 also return null, so
            // near-touching segments give no point.
            if( (areaCda * areaCdb) >= 0 - tolerance )
                return null;
            // The fraction along a→b where the crossing lies; the example gives -4/(-8)=0.5, so
            // the result is (1,1).
            Double ratio = areaCda / (areaAbd - areaAbc);
            Double offsetX = ratio * (b.X - a.X);
            Double offsetY = ratio * (b.Y - a.Y);
            return new CoordinatePair( a.X + offsetX, a.Y + offsetY );
        }

        //----计算旋转----//

        public static CoordinatePair RotatePoint( CoordinatePair a, SkyGe.GisBase.Angle b, CoordinatePair c ) {
             Double radians;
             // Copies are needed because c is shifted in place below and must not change the
             // caller's objects.
             a = new CoordinatePair( a.X, a.Y );
             c = new CoordinatePair( c.X, c.Y );
             radians = b.Radians;
             CoordinatePair result = new CoordinatePair();
             c.X -= a.X;
             c.Y -= a.Y;
             // Standard counterclockwise rotation about a. Example: a=(0,0), 90°, c=(1,0) gives
             // (0,1).
             result.X = c.X * Math.Cos( radians ) - c.Y * Math.Sin( radians ) + a.X;
             result.Y = c.Y * Math.Cos( radians ) + c.X * Math.Sin( radians ) + a.Y;
             return result;
        }

        //a为旋转中心坐标，b为c需相对a旋转的角度，c为原始坐标，返回值为新坐标

        //----计算距离----//
        public static double Distance( CoordinatePair a, CoordinatePair b ) {
            Double squareX, squareY;
            {
                squareX = (b.X - a.X) * (b.X - a.X);
                squareY = (b.Y - a.Y) * (b.Y - a.Y);
                return Math.Sqrt( squareX + squareY );
            }
        }

        //----计算延长点----//

        //a和b为已知点坐标，c为延长距离，返回值为待求点坐标
        public static CoordinatePair ExtendPoint( CoordinatePair a, CoordinatePair b, double c ) {
            // The result lies on the ray from a through b at distance |ab|+c from a. A negative c
            // lands short of b. Example: a=(0,0), b=(3,4), c=5 gives d=10 and result (6,8).
            double d = Distance( a, b ) + c;
            // The angle from the +X direction at a to the direction of b.
            SkyGe.GisBase.Angle e = AngleBetween( a, new CoordinatePair( a.X + 100, a.Y ), b );
            return RotatePoint( a, e, new CoordinatePair( a.X + d, a.Y ) );
        }

        //----计算夹角----//

        //计算从offset-begin转到offset-end需要的角度，单位为弧度，逆时针为正
        public static SkyGe.GisBase.Angle AngleBetween( CoordinatePair offset, CoordinatePair begin, CoordinatePair end ) {
        	 Double beginDx, beginDy, endDx, endDy;
        	 Double cosValue, lengthProduct, radians;
             beginDx = begin.X - offset.X;
             beginDy = begin.Y - offset.Y;
             endDx = end.X - offset.X;
             endDy = end.Y - offset.Y;
             cosValue = beginDx * endDx + beginDy * endDy;
             lengthProduct = (beginDx * beginDx + beginDy * beginDy) * (endDx * endDx + endDy * endDy);
             // The dot product divided by the length product is the cosine. The two checks below
             // keep Math.Acos inside its domain when rounding pushes the value past ±1.
             cosValue = cosValue / Math.Sqrt( lengthProduct );
             if( cosValue >= 1 )
                 return SkyGe.GisBase.Angle.FromRadians( 0 );
             if( cosValue <= -1 )
                 return SkyGe.GisBase.Angle.FromRadians( -3.14159260 );
             radians = Math.Acos( cosValue );
             // The sign of the cross product decides the direction: positive means end is
             // counterclockwise from begin, so the angle is positive.
             if( beginDx * endDy - beginDy * endDx > 0 ) {
                 return SkyGe.GisBase.Angle.FromRadians( radians );
             } else {
                 return SkyGe.GisBase.Angle.FromRadians( -radians );
             }
        }

        //polygon:传入坐标序列
        //a:传入源坐标
        //射线和所有线段相交于奇数点则判断其在多边形内
        public static Boolean IsInsidePolygon( CoordinatePair a, List<CoordinatePair> polygon ) {
                int next=0;
                int crossings = 0;
                for( int i = 0; i < polygon.Count; i++ ) {
                    // next becomes i+1, and it wraps to 0 on the last vertex, so the closing edge
                    // is also tested.
                    if (i == (polygon.Count - 1))
                        next = 0;
                    else
                        next = next + 1;
                    // Check whether the ray from the point crosses the current line segment.
                    if (polygon[i].Y != polygon[next].Y)
                    {
                        // A half-open range on Y makes a vertex shared by two edges count once.
                        if ((a.Y >= polygon[i].Y 
                            && a.Y < polygon[next].Y)
                            || (a.Y >= polygon[next].Y 
                            && a.Y < polygon[i].Y))
                        {
                            // The X where the edge crosses the horizontal line through a. Only
                            // crossings to the right of a are counted. For the square
                            // (0,0),(2,0),(2,2),(0,2) and a=(1,1), only the edge at x=2 counts,
                            // which is odd, so a is inside. An empty list gives false.
                            if (a.X < (polygon[next].X
                                - polygon[i].X) * (a.Y
                                - polygon[i].Y) / (polygon[next].Y
                                - polygon[i].Y) + polygon[i].X)
                            {
                                crossings = crossings + 1;
                            }
                        }
                    }
                }
                // If the number of edges the ray crosses is odd, the point is inside
                if (crossings % 2 > 0)
                    return true;
                else
                    return false;
        }

        //求交点
        public CoordinatePair CrossingPoint() {
            // Intersects the diagonals 0–2 and 1–3, so at least four points are needed.
            return SegmentIntersection( Points[ 0 ], Points[ 2 ], Points[ 1 ], Points[ 3 ] );
        }

        //==========
        //计算转向点
        public Polygon OffsetTurningPoints( double distance ) {
             Polygon result;
             int i;
             SkyGe.GisBase.Angle turnAngle;
             CoordinatePair previous, current, next, basePoint;
             result = new Polygon();
             for( i = 0; i < Points.Count; i++ ) {
                 if( i == 0 ) {
                     // Index Count-2 is used as the neighbour of the first point, and index 1 as
                     // the neighbour of the last one. The list is treated as a closed ring that
                     // repeats its first point at the end, and needs at least three points.
                     previous = Points[ Points.Count - 2 ];
                     current = Points[ i ];
                     next = Points[ i + 1 ];
                 }
                 else if( i == Points.Count - 1 ) {
                     previous = Points[ Points.Count - 2 ];
                     current = Points[ i ];
                     next = Points[ 1 ];
                 } else {
                     previous = Points[ i - 1 ];
                     current = Points[ i ];
                     next = Points[ i + 1 ];
                 }
                 turnAngle = AngleBetween( current, previous, next );//转向点处的夹角
                 // Turning previous about current by half the angle puts basePoint on the bisector
                 // line of the corner.
                 basePoint = RotatePoint( current, SkyGe.GisBase.Angle.FromDegrees360( turnAngle.Degrees360 * 0.5 ), previous );
                 // Probes 0.001 past the vertex, away from basePoint; the next line probes 0.001
                 // short of it, toward basePoint.
                 CoordinatePair innerPoint = ExtendPoint( basePoint, Points[ i ], 0.001 );
                 CoordinatePair outerPoint = ExtendPoint( basePoint, Points[ i ], -0.001 );
                 if( IsInsidePolygon( innerPoint, Points ) ) {
                     basePoint = innerPoint;
                 } else {
                     basePoint = outerPoint;
                 }
                 // The output vertex lies distance past the current vertex, on the side away from
                 // the chosen probe. There is one output for each input point.
                 result.Points.Add( ExtendPoint( basePoint, Points[ i ], distance ) );
             }
             return result;
        }
    }
}
