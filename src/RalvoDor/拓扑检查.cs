/*
 * Exposes feature commands for checking polylines: two of them open check dialogs, and the
 * acute-angle check selects objects on layer "地块", resets layer "锐角", then compares boundary
 * segments pairwise. Each pair sharing an endpoint is tested by FindAcuteVertex, which uses
 * GetAngle to measure the angle at that vertex, and each hit is marked by MarkAcuteAngle with a
 * circle on "锐角".
 */
using System.Collections.Generic;
using System.Windows.Forms;

using SkyGe.GisBase;

using SkyGIS.Engine.CadDatOp;

using LanriNex.Engine.Exp;

using TopologyForms;
using ContainmentForms;

namespace RalvoDor
{
    [功能组(图标=@"资源\模块.png", 排序 = 2)]
    public class 拓扑检查
    {
        [功能(图标=@"资源\功能.png", 功能名称 = "多段线拓扑检查", 排序 = 1, 相关网址 = "https://video.example/course/?p=5", 默认命令 = "tpjc")]
        public void 地块拓扑检查()
        {
            new PolylineTopologyForm().ShowDialog();
        }

        [功能(图标=@"资源\功能.png", 功能名称 = "多段线与文本包含性检查", 排序 = 2, 相关网址 = "https://video.example/course/?p=14", 默认命令 = "bhjc")]
        public void 地块与文本包含性检查()
        {
            (new CurrentForm()).ShowDialog();
        }

        /// <summary>
        /// Each segment is compared with the other segments of its own object and with the segments
        /// of the objects returned by GetBoxObjs.
        /// </summary>
        public void 多段线锐角检查()
        {
            var objs = SkyGIS.o.e.sel.SelectObjsPolAll("地块", null, false);
            SkyGIS.o.t(delegate (object z)
            {
                // An existing layer is cleared so marks from an earlier run disappear; otherwise
                // the layer is created.
                LanriNex.Engine.Exp.Layer a = SkyGIS.o.d.layer.GetLayer("锐角");
                if (a == null) SkyGIS.o.d.layer.CreateLayer_(new string[] { "锐角" });
                else a.Clear_();
            });
            SkyGIS.o.t(delegate (object z)
            {
                // The threshold is in degrees, default 45.
                double ang = SkyGIS.o.e.sel.CinDouble("角度", 45);
                foreach (var c in objs)
                {
                    // Every object loads its segments before any comparison, because the pair loop
                    // also reads JZX of neighbouring objects.
                    c.ReadVer_(false);
                    c.ver.JZX = c.ver.ReadJZX(false);
                }
                for (int i=0;i<objs.Count;i++)
                {
                    var s = objs[i];
                    var boxobjs = s.ver.GetBoxObjs(objs, 0.01);
                    for (int g=0;g<s.ver.JZX.Count;g++)
                    {
                        var a = s.ver.JZX[g];
                        for (int o = 0; o < s.ver.JZX.Count; o++)
                        {
                            // A segment compared with itself would share both endpoints, so it is
                            // skipped.
                            if (o == g) continue;
                            var p = this.FindAcuteVertex(a, s.ver.JZX[o], ang);
                            if (p == null) continue;
                            MarkAcuteAngle(a, s.ver.JZX[o], p);
                        }
                        foreach (var d in boxobjs)
                        {
                            foreach (var b in d.ver.JZX)
                            {
                                var p = this.FindAcuteVertex(a, b, ang);
                                if (p == null) continue;
                                MarkAcuteAngle(a, b, p);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Tries the four endpoint pairings with a 0.001 distance tolerance and returns the first
        /// shared vertex whose angle to the two far endpoints is below c, or null if none is.
        /// </summary>
        BoundaryPoint FindAcuteVertex(V3dLine a,V3dLine b,double c)
        {
            // Here a.p1 equals b.p1, so the angle is taken at that point between a.p2 and b.p2.
            if (Cal.Distance(a.p1, b.p1) < 0.001 && this.GetAngle(a.p1, a.p2, b.p2) < c)
                return a.p1;
            if (Cal.Distance(a.p1, b.p2) < 0.001 && this.GetAngle(a.p1, a.p2, b.p1) < c)
                return a.p1;
            if (Cal.Distance(a.p2, b.p1) < 0.001 && this.GetAngle(a.p2, a.p1, b.p2) < c)
                return a.p2;
            if (Cal.Distance(a.p2, b.p2) < 0.001 && this.GetAngle(a.p2, a.p1, b.p1) < c)
                return a.p2;
            return null;
        }
        /// <summary>
        /// Folds the 0–360 value into 0–180 so turning direction does not matter, e.g. 300 becomes
        /// 60.
        /// </summary>
        double GetAngle(BoundaryPoint a, BoundaryPoint b, BoundaryPoint c)
        {
            var ang = SkyGe.GisBase.Cal.angle(a, b, c);
            var res = ang.Degrees360;

            if (res > 180)
                res = 360 - res;
            return res;
        }

        void MarkAcuteAngle(V3dLine a, V3dLine b, BoundaryPoint c)
        {
            // Marks the vertex with a white circle of radius 0.25 on layer "锐角".
            ObjDat.CreateCircle_(c,0.25, "锐角", LanriNex.CADColorIndex.白);
        }

        void DrawLine(V3dLine a)
        {
            // A set par means the segment was already drawn; setting it afterwards keeps each
            // segment to one polyline.
            if (a.par != null) return;
            var points = new List<BoundaryPoint>(){ a.p1, a.p2, };
            ObjDat.CreatePolyline_(points, LanriNex.CADColorIndex.黄, "锐角",false);
            a.par = '3';
        }
    }
}
