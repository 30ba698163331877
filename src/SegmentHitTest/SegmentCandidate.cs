/*
 * Stores one recorded segment as up to four vertices plus the result list to return for it, and
 * checks whether a set of query points matches it. A query point matches a stored vertex when its
 * Cal.Distance2 value is below the shared static Tolerance. Intersects needs two such matches,
 * while IntersectsTriangle needs one or two. SegmentIndex builds these candidates and returns the
 * Results of the first one that matches.
 */
using System.Collections.Generic;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace SegmentHitTest
{
    class SegmentCandidate
    {
        public List<ZDdat> Results;
        /// <summary>
        /// Shared by all instances and set once in the static constructor. The comparison is
        /// strict, so with 0.002 a point at distance 0.001 matches and one at exactly 0.002 does
        /// not.
        /// </summary>
        private static double Tolerance;
        static SegmentCandidate()
        {
            Bootstrap3.StaticInitializer.Initialize();
            Bootstrap2.Bootstrapper.Flush();
            Tolerance = 0.002;
        }
        public BoundaryPoint VertexA;
        public BoundaryPoint VertexB;
        public BoundaryPoint VertexC;
        public BoundaryPoint VertexD;
        /// <summary>
        /// Returns true when one of ten listed pairs of matches holds. Examples are a at VertexA
        /// together with b at VertexB, or c and d at VertexC and VertexD in either order. Here a is
        /// only ever compared with VertexA and b only with VertexB, and a single match is never
        /// enough.
        /// </summary>
        public bool Intersects(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c, BoundaryPoint d)
        {
            bool aAtA = Cal.Distance2(a, VertexA) < Tolerance;
            bool bAtB = DistanceBetween(b, VertexB) < Tolerance;
            if (aAtA && bAtB)
            {
                return true;
            }
            bool cAtC = DistanceBetween(c, VertexC) < Tolerance;
            bool dAtD = DistanceBetween(d, VertexD) < Tolerance;
            bool dAtC = Cal.Distance2(VertexC, d) < Tolerance;
            bool cAtD = DistanceBetween(VertexD, c) < Tolerance;
            if (cAtC && dAtD)
            {
                return true;
            }
            if (dAtC && cAtD)
            {
                return true;
            }
            if (cAtC && aAtA)
            {
                return true;
            }
            if (dAtC && bAtB)
            {
                return true;
            }
            if (dAtD && bAtB)
            {
                return true;
            }
            if (cAtD && aAtA)
            {
                return true;
            }
            if (cAtC && bAtB)
            {
                return true;
            }
            if (dAtC && aAtA)
            {
                return true;
            }
            if (dAtD && aAtA)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A match of a with VertexA is enough on its own; otherwise b and c must match VertexC and
        /// VertexD in either order. VertexB is never read here, which is why triangle candidates
        /// can leave it null.
        /// </summary>
        public bool IntersectsTriangle(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c)
        {
            bool aAtA = DistanceBetween(a, VertexA) < Tolerance;
            bool bAtC = DistanceBetween(b, VertexC) < Tolerance;
            bool cAtD = Cal.Distance2(c, VertexD) < Tolerance;
            bool cAtC = DistanceBetween(VertexC, c) < Tolerance;
            bool bAtD = DistanceBetween(VertexD, b) < Tolerance;
            if (aAtA)
            {
                return true;
            }
            else if (bAtC && cAtD)
            {
                return true;
            }
            else if (cAtC && bAtD)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Casts both arguments, so passing anything other than a BoundaryPoint throws
        /// InvalidCastException.
        /// </summary>
        internal static double DistanceBetween(object a, object b) => Cal.Distance2((BoundaryPoint)a, (BoundaryPoint)b);
        internal static void FlushLog() => Bootstrap2.Bootstrapper.Flush();
    }
}
