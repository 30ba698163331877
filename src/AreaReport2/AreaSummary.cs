/*
 * Sums the footprint and building areas of a list of building nodes and counts the objects they
 * hold. It also runs each node's area-error reporting with its position, and gathers the nodes'
 * CAD objects. While gathering, settings flags can leave out nodes, or route hollow or zero-area
 * children into a separate list. Every member reads Items afresh, so it must be filled first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using LanriNex.Engine.DatError;
using RalvoDor;

namespace AreaReport2
{
    class AreaSummary
    {
        public List<BuildingArea.BuildingNode> Items = new List<BuildingArea.BuildingNode>();

        /// <summary>
        /// 整个房子占地面积
        /// </summary>
        public double 占地面积
        {
            get
            {
                // An empty Items list gives 0.
                return Items.Sum(t => t.占地面积);
            }
        }

        /// <summary>
        /// 建筑面积之和
        /// </summary>
        public double 建筑面积
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return Items.Sum(t => t.GetTotalBuildingArea());
            }
        }

        /// <summary>
        /// 对一共几层建筑的赋值
        /// </summary>
        public List<NodeItem> ApplyToNodes(NodeItem a, NodeItem b)
        {
            List<NodeItem> Xx = new List<NodeItem>();
            int i = 0;
            foreach (var item in Items)
            {
                // Each node gets its zero-based position in Items, so the first node receives 0
                // and the third receives 2.
                item.ReportAreaErrors(a, i, b);
                i++;
            }
            return Xx;
        }

        /// <summary>
        /// 几层楼
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int NodeCount()
        {
            // This counts the objects across all nodes, not the nodes themselves: nodes holding 3
            // and 4 objects give 7.
            return Items.Sum(t => t.Objects.Count);
        }

        /// <summary>
        /// 获取碰撞的对象
        /// </summary>
        public List<ObjDat> AllObjects()
        {
            var Oi = new List<ObjDat>();//返回的对象集合
            foreach (var yz in Items)
            {
                Oi.AddRange(yz.Objects);
                // Each node's own CAD object comes after its Objects, so the result is grouped per
                // node.
                Oi.Add(yz.CadObject);
            }
            return Oi;
        }

        /// <summary>
        /// 获取碰撞的对象
        /// </summary>
        public List<ObjDat> SplitObjectsByArea(out List<ObjDat> Oo3)
        {
            // Oo3 holds only excluded children; a skipped parent node appears in neither list.
            Oo3 = new List<ObjDat>();
            var Oi = new List<ObjDat>();//返回的对象集合
            foreach (var yz in Items)
            {
                bool ok = true;
                // With the flag set, a node whose total area is zero or below is dropped along
                // with all its children.
                if (AppHost.AppContext.zrz忽略不算面积的 && yz.GetTotalBuildingArea() <= 0) ok = false;

                if (ok)
                {
                    Oi.Add(yz.CadObject);
                    foreach (var item in yz.Children)
                    {
                        bool 忽略 = false;
                        if (AppHost.AppContext.zrz忽略镂空附属物 && item.IsHollow())
                        {
                            Oo3.Add(item.CadObject);
                            忽略 = true;
                        }
                        // The !忽略 guard stops a child that is both hollow and zero-area from being
                        // added to Oo3 twice.
                        if (!忽略 && AppHost.AppContext.zrz忽略不算面积附属物 && item.GetTotalBuildingArea() <= 0)
                        {
                            Oo3.Add(item.CadObject);
                            忽略 = true;
                        }

                        if (忽略 == false)
                        {
                            Oi.Add(item.CadObject);
                        }
                    }
                }
            }
            return Oi;
        }
    }
}
