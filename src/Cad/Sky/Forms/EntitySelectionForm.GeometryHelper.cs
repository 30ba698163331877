/*
 * Supplies the per-object actions that the boundary and house check in EntitySelectionForm passes
 * to its list loops and error tree. One shared instance backs three static delegate fields, which
 * the main file creates on first use and then reuses. The actions link closed houses to the
 * objects found inside them, group objects by box overlap within the topology tolerance, and write
 * edited vertex lists back to the drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;

using LanriNex.Engine.DatError;
using SkyGe.GisBase;
using SkyGIS.Engine;
using SkyGIS.Engine.CadDatOp;
using GisMath;
using RalvoDor;
using CadDataOps;
using CadProximity;
using Autodesk.AutoCAD.Windows;

using StringTable;

namespace Cad.Sky.Forms
{
    partial class EntitySelectionForm
    {
        [Serializable]
        private sealed class GisGeometryHelper
        {
            public static readonly GisGeometryHelper Instance;
            /// <summary>
            /// Delegate caches filled with a ?? assignment in the main form file, so each delegate
            /// is built once and reused on later runs.
            /// </summary>
            public static ObjListExtensions.ObjAction PrimaryGisHelper;
            public static NodeItem.delegateXF2 ProcessCallback;
            public static ObjListExtensions.ObjAction SecondaryGisHelper;
            static GisGeometryHelper()
            {
                Instance = new GisGeometryHelper();
            }
            /// <summary>
            /// Runs right after MarkOverlappingBoxes is called with the same token key. Only
            /// candidates whose box centre passes the 点是否在多边形内 test are filed under the second key,
            /// so a box that merely overlaps is not attached.
            /// </summary>
            internal void AddContainedObjects(ObjDat obj) {
                foreach (var t in obj.body.GetObjRef(StringTable.StringTable.GetStringByToken(23770)).objs)
                {
                    if (!obj.ver.点是否在多边形内(t.ver.box.CenV3d))
                    {
                        continue;
                    }
                    obj.body.Add(StringTable.StringTable.GetStringByToken(16684), t);
                }
            }
            internal void CleanTopology(List<ObjDat> x) {
                ProximityGrouper.GroupByBoxOverlap(x, AppHost.AppContext.tp拓扑.tprc拓扑容差, false);
            }
            internal void MergeObject(ObjDat obj) {
                // A null ver means the object was already written back, so a repeat visit from
                // another node is skipped.
                if (obj.ver == null)
                {
                    return;
                }
                // Reopens the entity for write and wraps it in a new ObjDat, which receives the
                // edited points from obj.
                Entity y = (Entity)GetEntityOf(GetObjectIdOf(obj.en), OpenMode.ForWrite);
                if (y != null)
                {
                    ObjDat t = new ObjDat(y, true, false);
                    // With fewer than two points there is no line left: a polyline is deleted and
                    // other types are left as they are. With two or more points, they are copied
                    // and saved.
                    if (GetPointCount(obj.ver.ps) < 2)
                    {
                        if (obj.type.typeCAD == CadObjType.多段线)
                        {
                            DeleteEntity(t.en);
                        }
                    }
                    else
                    {
                        t.ver.ps = obj.ver.ps;
                        t.ver.SaveVer_();
                    }
                    // Cleared only when the entity could be opened, so a failed open leaves ver
                    // set and a later call tries again.
                    obj.ver = null;
                }
            }

            internal static ObjectId GetObjectIdOf(object a)
            {
                return ((DBObject)a).ObjectId;
            }

            internal static object GetEntityOf(ObjectId a, OpenMode b)
            {
                return SkyGIS.o.GetEn_(a, b);
            }

            internal static int GetPointCount(object a)
            {
                return ((List<BoundaryPoint>)a).Count;
            }

            internal static void DeleteEntity(object a)
            {
                SkyGIS.o.DelEn_((Entity)a);
            }
        }
    }
}
