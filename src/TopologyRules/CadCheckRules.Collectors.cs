using System.Collections.Generic;
using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace TopologyRules
{
    // The per-object closures of the polygon-quality checks in the GARREVAN part (CollectAngleErrorsCounted,
    // CollectWindingErrors, CollectDistanceErrors, CollectDistanceAngleErrors, CollectDistanceAngleChecks,
    // CollectLineTangentErrors): no file held them; each finds what its check's fix (XFcode) would change.
    internal static partial class CadCheckRules
    {
        private static string Describe(ObjDat obj) => RalvoDor.AppHost.AppContext.jz建筑.Get建筑物描述(obj.zd.CASS码_前缀);

        private sealed class AcuteObtuseSplitter
        {
            public double 锐角;
            public double 钝角;
            public double 夹角容差;
            public List<BoundaryPoint> AcuteParts;
            public List<BoundaryPoint> ObtuseParts;

            internal void Split(ObjDat item)
            {
                SplitByAngle(item.ver.ps, 锐角, 钝角, 夹角容差, out List<BoundaryPoint> acute, out List<BoundaryPoint> obtuse);
                AcuteParts.AddRange(acute);
                ObtuseParts.AddRange(obtuse);
            }
        }

        // 节点走向与设置（fw重构为顺时针）不合的闭合对象
        private sealed class DirectionState
        {
            public NodeItem OwnerNode;

            internal void BuildNodes(ObjDat item)
            {
                if (!item.ver.isClosed || item.ver.ps.Count < 3)
                {
                    return;
                }
                bool changed;
                if (RalvoDor.AppHost.AppContext.fw重构为顺时针)
                {
                    OrientClockwise(item.ver.ps, item.ver.z质心最佳点, out changed);
                }
                else
                {
                    OrientCounterClockwise(item.ver.ps, item.ver.z质心最佳点, out changed);
                }
                if (changed)
                {
                    new NodeItem(item, OwnerNode, Describe(item), true);
                }
            }
        }

        // 距离容差内的重复点（CleanPolyline 去掉的点）
        private sealed class DistanceNodeCollector
        {
            public double 距离容差;
            public NodeItem OwnerNode;

            internal void CollectNodes(ObjDat item)
            {
                CleanPolyline(item.ver.ps, 距离容差, out List<BoundaryPoint> removed);
                foreach (BoundaryPoint p in removed)
                {
                    new NodeItem(p, OwnerNode, Describe(item), false, true);
                }
            }
        }

        // 回头线（RemoveSelfIntersections 去掉的尖角），每处一段 前点-尖点-后点
        private sealed class AngleNodeCollector
        {
            public double 距离容差;
            public double 夹角容差;
            public NodeItem OwnerNode;

            internal void CollectAngleNodes(ObjDat item)
            {
                RemoveSelfIntersections(item.ver.ps, 距离容差, 夹角容差, out List<List<BoundaryPoint>> spikes);
                foreach (List<BoundaryPoint> spike in spikes)
                {
                    new NodeItem(spike, OwnerNode, spike[1].tagAngle.ToString("0.###") + " " + Describe(item), false, true);
                }
            }
        }

        // 直线点：偏离直线小于夹角容差的折点（FilterAnglePoints 去掉的点）
        private sealed class DistanceAngleCheckState
        {
            public double 距离容差;
            public double 夹角容差;
            public NodeItem OwnerNode;

            internal void CollectPointNodes(ObjDat item)
            {
                FilterAnglePoints(item.ver.ps, 距离容差, 夹角容差, out List<BoundaryPoint> removed);
                foreach (BoundaryPoint p in removed)
                {
                    new NodeItem(p, OwnerNode, p.tagAngle.ToString("0.###") + " " + Describe(item), false, true);
                }
            }
        }

        // 直线点与相切点：对象与 FirstBox 关联的线、SecondBox 关联的房屋（isConf 时只取房屋与附属）相交或相切处应加的点，及应去的直线点
        private sealed class ConflictNodeBuilder
        {
            public double 距离容差;
            public double 夹角容差;
            public string FirstBox;
            public string SecondBox;
            public bool isConf;
            public NodeItem 直线点;
            public NodeItem 相切点;

            private List<BoundaryPoint> Compute(ObjDat item, out List<BoundaryPoint> linePoints, out List<BoundaryPoint> tangentPoints)
            {
                List<ObjDat> tangentObjects = SecondBox == null ? null : item.body.GetObjRefObjDats(SecondBox);
                return ComputeTangentPoints(item.ver.ps, 距离容差, 夹角容差, out linePoints, out tangentPoints, item.body.GetObjRefObjDats(FirstBox), tangentObjects, isConf);
            }

            internal void BuildConflictNodes(ObjDat item)
            {
                Compute(item, out List<BoundaryPoint> linePoints, out List<BoundaryPoint> tangentPoints);
                linePoints.ForEach(p => new NodeItem(p, 直线点, Describe(item), false, true));
                tangentPoints.ForEach(p => new NodeItem(p, 相切点, Describe(item), false, true));
            }

            internal void Apply(ObjDat item)
            {
                item.ver.ps = Compute(item, out _, out _);
            }
        }
    }
}
