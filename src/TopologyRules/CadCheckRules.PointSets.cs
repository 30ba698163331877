/*
 * Reports whether a boundary point has no neighbour within Radius in either of two point
 * collections.
 */
using System;
using System.Linq;
using SkyGe.GisBase;

namespace TopologyRules;
static partial class CadCheckRules {
  private sealed partial class PointSets {
    internal bool HasNoTangentNear(BoundaryPoint a) {
      // Only a distance strictly below Radius counts, so a point exactly Radius away still returns
      // true.
      return 相切tem.Where(b => Cal.Distance(a,b) < Radius).Count() == 0;
    }
    internal bool HasNoLinePointNear(BoundaryPoint a) {
      return 直线点tem.Where(b => Cal.Distance(a,b) < Radius).Count() == 0;
    }
  }
}
