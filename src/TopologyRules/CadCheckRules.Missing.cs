using System.Collections.Generic;
using SkyGe.GisBase;

namespace TopologyRules
{
    // The closures of the vertex-insertion library (src/CASS_SDK-8.0/RalvoDor/CadCheckRules.cs): each orders the points
    // found on a segment by their distance from the segment's start (Origin), nearest first; true = a goes after b.
    internal static partial class CadCheckRules
    {
        // the CASS code prefix of an ObjZD (wrapper in the style of the Hk3rS part's statics)
        internal static object GetCodePrefix(object zd) => ((SkyGIS.Engine.CadDatOp.ObjZD)zd).CASS码_前缀;

        private sealed class DistanceSortContext
        {
            public BoundaryPoint Origin;
            internal bool CompareDistance(BoundaryPoint a, BoundaryPoint b) => Cal.Distance(Origin, a) > Cal.Distance(Origin, b);
        }

        private sealed class DistanceOrderSorter
        {
            public BoundaryPoint Origin;
            internal bool IsFartherSecondary(BoundaryPoint a, BoundaryPoint b) => Cal.Distance(Origin, a) > Cal.Distance(Origin, b);
        }

        private sealed class OriginProximitySorter
        {
            public BoundaryPoint Origin;
            internal bool CompareFromOrigin(BoundaryPoint a, BoundaryPoint b) => Cal.Distance(Origin, a) > Cal.Distance(Origin, b);
        }

        private sealed class FarthestPointSorter
        {
            public BoundaryPoint Origin;
            internal bool IsFartherFirst(BoundaryPoint a, BoundaryPoint b) => Cal.Distance(Origin, a) > Cal.Distance(Origin, b);
        }

        private sealed partial class PointSets
        {
            public double Radius;
            public List<BoundaryPoint> 直线点tem;
            public List<BoundaryPoint> 相切tem;
        }
    }
}
