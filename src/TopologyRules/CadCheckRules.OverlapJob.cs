/*
 * Finds overlapping CAD objects and lets the user fix the errors found. OverlapJob pulls each
 * object's neighbours from the references named in 包围盒, intersects their geometries and adds the
 * overlap vertices to idts. Objects whose topology could not be built are tracked in z无法拓扑. Pieces
 * of each pair's union that no neighbour covers are kept in fxObj. ContextMenuState holds one
 * error node and runs fix actions on it from menu clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriNex;
using SkyGIS;

namespace TopologyRules
{
    static partial class CadCheckRules
    {
        private sealed partial class EntityMatcher
        {
            /// <summary>
            /// Compares by reference identity with Item, not by value equality.
            /// </summary>
            internal bool IsSameObject2(SkyGIS.Engine.CadDatOp.ObjDat t)
            {
                return t == Item;
            }
        }

        private sealed class OverlapJob
        {
            #region 无法拓扑图形输出
            public List<SkyGIS.Engine.CadDatOp.ObjDat> z无法拓扑;
            #endregion

            public string[] 包围盒;
            public bool 是否分图层检查;
            public List<SkyGIS.Engine.CadDatOp.vsObj> idts;
            public List<SkyGIS.Engine.CadDatOp.ObjDat> fxObj;

            /// <summary>
            /// Adds a only when its geometry g is null, and adds it again on every such call.
            /// </summary>
            internal void CollectFailedTopology(SkyGIS.Engine.CadDatOp.ObjDat a)
            {
                if (a.ver.g == null)
                    z无法拓扑.Add(a);
            }

            #region 处理重叠
            internal void ProcessOverlaps(SkyGIS.Engine.CadDatOp.ObjDat a)
            {
                List<SkyGIS.Engine.CadDatOp.ObjDat> z = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                // A candidate listed under several reference names is gathered more than once, so
                // the next step removes the repeats.
                foreach (string name in 包围盒)
                    z.AddRange(a.body.GetObjRef(name).objs);

                z = RalvoDor.DatServices.sc删除重复(z, DelegateCache.Instance.ObjectPassThrough);

                // With per-layer checking on, only candidates whose layer name matches a's are
                // kept.
                if (是否分图层检查)
                    z = z.Where(t => t.layerName == a.layerName).ToList();

                foreach (SkyGIS.Engine.CadDatOp.ObjDat b in z)
                {
                    // Skips b when it is one of a's own PolDat parts, matched by OldId.
                    if (a.PolDat != null && a.PolDat.dats.Where(t => t.en.ObjectId.OldId == b.en.ObjectId.OldId).Count() > 0)
                        continue;

                    if (b.en.ObjectId.OldId != a.en.ObjectId.OldId && a.body.GetObjRef(StringTable.StringTable.GetStringByToken(83196)).objs.Where(t => t == b).Count() != 1)
                    {
                        b.body.Add(StringTable.StringTable.GetStringByToken(83196), a);
                        List<SkyGIS.Engine.CadDatOp.InterDat> _ = a.ver.qjj交集检查(b.ver);
                        if (_ != null)
                        {
                            foreach (SkyGIS.Engine.CadDatOp.InterDat d in _)
                            {
                                // Only intersection records with typeInt of 3 or more add their
                                // vertices, each tagged with both layers and both objects.
                                if (d != null && d.typeInt >= 3)
                                    foreach (SkyGIS.Engine.CadDatOp.vsObj i in d.vs)
                                    {
                                        i.layer1 = a.en.Layer;

                                        i.layer2 = b.en.Layer;
                                        i.重叠判断对象1 = a;
                                        i.重叠判断对象2 = b;
                                        idts.Add(i);
                                    }
                            }

                            // A successful intersection clears both objects from the failure list.
                            // A null result adds both, possibly as repeats.
                            z无法拓扑.Remove(a);
                            z无法拓扑.Remove(b);
                        }
                        else
                        {
                            z无法拓扑.Add(a);
                            z无法拓扑.Add(b);
                        }

                        #region 对拓扑结果进行擦除
                        // Any exception here drops the remaining union pieces for this pair, and
                        // the loop moves on to the next candidate.
                        try
                        {
                            SkyGe.GisVer.VerGe _1 = new SkyGe.GisVer.VerGe(a.ver.ggdal.Union(b.ver.ggdal));
                            // Starts at index 1, so the first part of the union is never kept.
                            for (int i = 1; i < _1.vs.v.Count; i++)
                            {
                                SkyGIS.Engine.CadDatOp.ObjDat c = new SkyGIS.Engine.CadDatOp.ObjDat(_1.vs.v[i].vs);

                                List<SkyGIS.Engine.CadDatOp.ObjDat> zz = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                                foreach (string name in 包围盒)
                                {
                                    zz.AddRange(a.body.GetObjRef(name).objs);
                                    zz.AddRange(b.body.GetObjRef(name).objs);
                                }

                                zz = RalvoDor.DatServices.sc删除重复(zz, DelegateCache.Instance.ObjectPassThroughAlt);

                                bool 是否保留 = true;
                                foreach (SkyGIS.Engine.CadDatOp.ObjDat de in zz)
                                {
                                    // A piece is dropped if its geometry is null or any neighbour
                                    // of a or b overlaps it by more than 0.01 in area. An overlap
                                    // of 0.005 still keeps it.
                                    if (c.ver.g == null || de.ver.g.Intersection(c.ver.g).Area > 0.01)
                                    {
                                        是否保留 = false;
                                        break;
                                    }
                                }

                                if (是否保留)
                                    fxObj.Add(new SkyGIS.Engine.CadDatOp.ObjDat(_1.vs.v[i].vs));
                            }
                        }
                        catch (Exception t)
                        {
                        }
                        #endregion
                    }
                }
            }
            #endregion
        }

        #region 处理错误数据
        private sealed class ContextMenuState
        {
            /// <summary>
            /// Must be set before either click handler runs, since both fixes act on this node.
            /// </summary>
            public LanriNex.Engine.DatError.NodeItem cfNode;

            public LanriNex.CmdFun PendingCommand = null;

            internal void OnFixSelectedClicked(object a, EventArgs t)
            {
                // Repairs the node with the FlyNodeFixed callback and the flag false.
                LanriNex.Engine.DatError.ErrorStatic.xf修复选中项目(cfNode, DelegateCache.Instance.FlyNodeFixed, false);
            }

            internal void OnRunCommandClicked(object a, EventArgs t)
            {
                // Defaults only when unset, so a command assigned earlier is run instead.
                if (PendingCommand == null)
                    PendingCommand = CommandFixSelected;

                SkyGIS.o.RunCmdT(PendingCommand, "", true, true);
            }

            internal void CommandFixSelected(object cf)
            {
                // The cf argument is ignored. The node is repaired with RemoveEntitiesFromNode and
                // the flag true.
                LanriNex.Engine.DatError.ErrorStatic.xf修复选中项目(cfNode, DelegateCache.Instance.RemoveEntitiesFromNode, true);
            }
        }
        #endregion

        private sealed partial class BoundaryState
        {
            public string[] 包围盒;
            public List<SkyGIS.Engine.CadDatOp.ObjDat> Candidates;
            public List<SkyGIS.Engine.CadDatOp.ObjDat> error;
            public int anum;
            public int OverlapCount;
            public List<SkyGIS.Engine.CadDatOp.vsObj> idts;
        }
    }
}
