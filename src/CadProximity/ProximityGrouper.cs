/*
 * Snaps close vertices of polyline and rectangle CAD objects together. GroupByBoxOverlap keeps
 * only those two types and first merges each object's own close vertices. It then links every pair
 * that passes the box check within radius under the "包围盒交叉" body key. Points near a linked
 * object's segments or vertices are collected in one shared RangeClusterSet, and runRC moves them
 * in place, with an optional save afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;


using SkyGe.GisBase;
using SkyGIS.GisMath;
using SkyGIS.Engine.CadDatOp;
using CadDataOps;
using RalvoDor;

namespace CadProximity
{
    class ProximityGrouper
    {
        public static void GroupByBoxOverlap(List<ObjDat> objs, double radius, bool saveVersion)
        {
            List<ObjDat> objects = new List<ObjDat>();
            // Objects that are not Poly or Rect are skipped here and left out of every later step.
            ObjListExtensions.ForEachWithProgress(objs, "包围盒配对", (obj) =>
            {
                if (obj.type.typeCAD != CadObjType.Poly && obj.type.typeCAD != CadObjType.Rect) { return; }
                obj.ReadVer_(false);
                objects.Add(obj);
                // Each object gets a fresh cluster set, so this pass merges only vertices of the
                // same object, moving them before any cross-object check.
                RangeClusterSet dat = new RangeClusterSet();
                for (int i = 0; i < obj.ver.ps.Count; i++)
                {
                    BoundaryPoint p = obj.ver.ps[i];
                    dat.Add(radius, p);
                }
                dat.runRC();
            }, 100, true);
            // Rebinding the parameter affects only this method; the caller's list still holds the
            // unfiltered objects.
            objs = objects;
            for (int i = 0; i < objs.Count; i++)
            {
                SkyGIS.o.e.sel.outJD(i, objs.Count, "搜索包围盒 ", 100);
                // j starts at 0 and includes i, so each object is also checked against itself and
                // may list itself as a partner.
                for (int j = 0; j < objs.Count; j++)
                {
                    if (objs[i].ver.box.包围盒是否重叠(objs[j].ver, radius))
                    {
                        objs[i].body.Add("包围盒交叉", objs[j]);
                    }
                }
            }
            RangeClusterSet clusters = new RangeClusterSet();
            // Segment-foot points enter the shared set before the vertex pairs below, and a point
            // joins the first cluster that accepts it, so clusters seeded here take priority.
            AddBoxCrossingPoints(objs, radius, clusters, "包围盒交叉");
            ObjListExtensions.ForEachWithProgress(objs, "线搜范围设置", (obj) =>
            {
                List<ObjDat> list = obj.body.GetObjRef("包围盒交叉").objs;
                if (list.Count < 1) { return; }
                for (int j = 0; j < obj.ver.ps.Count; j++)
                {
                    BoundaryPoint p = obj.ver.ps[j];
                    foreach (ObjDat other in list)
                    {
                        for (int i = 0; i < other.ver.ps.Count; i++)
                        {
                            BoundaryPoint q = other.ver.ps[i];
                            double d = Cal.Distance2(p, q);
                            // d > 0 skips coincident points, including each vertex against itself
                            // when an object is its own partner.
                            if (d > 0.0 && d < radius)
                            {
                                clusters.Add(radius, p);
                                clusters.Add(radius, q);
                            }
                        }
                    }
                }
            }, 100, true);
            clusters.runRC();
            if (saveVersion)
            {
                ObjListExtensions.ForEachWithProgress(objs, "包围盒交叉", (obj) =>
                {
                    obj.ver.SaveVer_();
                }, 100, true);
            }
            SkyGIS.o.e.sel.OutMsg(string.Format("包围盒交叉:{0}线路处理结束，相交线段已打断", radius));
        }

        private static void AddBoxCrossingPoints(List<ObjDat> objs, double radius, RangeClusterSet clusters, string boxName = "包围盒交叉")
        {
            ObjListExtensions.ForEachWithProgress(objs, "线搜范围设置", (obj) =>
            {
                List<ObjDat> list = obj.body.GetObjRef(boxName).objs;
                if (list.Count < 1) { return; }
                for (int j = 0; j < obj.ver.ps.Count; j++)
                {
                    BoundaryPoint p = obj.ver.ps[j];
                    foreach (ObjDat other in list)
                    {
                        // Segments run between consecutive vertices, so 4 vertices give (0,1),
                        // (1,2) and (2,3), with no segment from the last vertex back to the first.
                        for (int i = 1; i < other.ver.ps.Count; i++)
                        {
                            BoundaryPoint start = other.ver.ps[i - 1];
                            BoundaryPoint end = other.ver.ps[i];
                            BoundaryPoint foot = null;
                            // The foot must lie farther than radius from both segment ends, so
                            // only points near a segment's interior are paired here.
                            if (LineMath.GetPointXJ(start, end, p, ref foot) < radius
                                && Cal.Distance2(foot, start) > radius
                                && Cal.Distance2(foot, end) > radius)
                            {
                                clusters.Add(radius, foot);
                                clusters.Add(radius, p);
                            }
                        }
                    }
                }
            }, 500, true);
        }
    }
}
