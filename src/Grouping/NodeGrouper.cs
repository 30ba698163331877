/*
 * Collects building nodes made from CAD objects and sorts them into AreaSummary groups, then turns
 * each group into a NodeItem. AddNode fills Nodes. BuildGroups reads AppContext.zrzType and makes
 * one group for all nodes, one group per node, or groups linked by line distance and matching
 * group keys. In every mode it then joins groups whose objects on different layers intersect by
 * BoundaryChecker. CreateNodeItems reads Groups, so it needs BuildGroups to have run. BuildGroups
 * writes each node's Members and Caption and never clears Members, so a second run adds to the
 * links of the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using BuildingArea;
using AreaReport2;
namespace Grouping
{
    class NodeGrouper
    {
        public SkyGIS.Engine.CadDatOp.ObjDat RootObject;
        public List<BuildingNode> Nodes = new List<BuildingNode>();
        /// <summary>
        /// Null until BuildGroups assigns it, and CreateNodeItems loops over it, so BuildGroups
        /// must run before CreateNodeItems.
        /// </summary>
        public List<AreaSummary> Groups;
        /// <summary>
        /// Every link test in BuildGroups calls this as its second condition, so nodes with
        /// different keys are never linked directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private bool SameGroupKey(BuildingNode a, BuildingNode b)
        {
            return a.GetGroupKey() == b.GetGroupKey();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void BuildGroups()
        {
            Groups = new List<AreaSummary>();
            // Mode 4 puts every node into one AreaSummary, in Nodes order.
            if (RalvoDor.AppHost.AppContext.zrzType == 4)
            {
                AreaSummary all = new AreaSummary();
                foreach (BuildingNode node in Nodes)
                {
                    all.Items.Add(node);
                }
                Groups.Add(all);
            }
            else if (RalvoDor.AppHost.AppContext.zrzType == 1)
            {
                // Mode 1 gives each node its own group with one item.
                foreach (BuildingNode node in Nodes)
                {
                    AreaSummary single = new AreaSummary();
                    single.Items.Add(node);
                    Groups.Add(single);
                }
            }
            else
            {
                // Any other mode first links nodes into each other's Members. Each ordered pair is
                // visited, so a linked pair is usually added to both lists twice, once from each
                // side.
                for (int g = 0; g < Nodes.Count; g++)
                {
                    BuildingNode x = Nodes[g];
                    for (int j = 0; j < Nodes.Count; j++)
                    {
                        if (j == g)
                        {
                            continue;
                        }
                        BuildingNode other = Nodes[j];
                        // Three tests run in order: main object against main object, then main
                        // object against each of the other node's objects, then every pair of
                        // sub-objects. Each test needs the GetMaxLineDistance result, called with
                        // 0.001, to exceed 0.2, and also needs equal group keys.
                        if (CadBuildingGrouping.ObjDatClassifier.GetMaxLineDistance(x.CadObject, other.CadObject, 0.001) > 0.2 && SameGroupKey(x, other))
                        {
                            x.Members.Add(other);
                            other.Members.Add(x);
                            continue;
                        }
                        // Reached only when the direct test failed. For each of the other node's
                        // objects that also fails, the full cross product of both nodes' Objects
                        // is tested, so the cost grows with the product of their object counts.
                        foreach (SkyGIS.Engine.CadDatOp.ObjDat n in other.Objects)
                        {
                            if (CadBuildingGrouping.ObjDatClassifier.GetMaxLineDistance(x.CadObject, n, 0.001) > 0.2 && SameGroupKey(x, other))
                            {
                                x.Members.Add(other);
                                other.Members.Add(x);
                            }
                            else
                            {
                                foreach (SkyGIS.Engine.CadDatOp.ObjDat p in x.Objects)
                                {
                                    foreach (SkyGIS.Engine.CadDatOp.ObjDat t in other.Objects)
                                    {
                                        if (CadBuildingGrouping.ObjDatClassifier.GetMaxLineDistance(p, t, 0.001) > 0.2 && SameGroupKey(x, other))
                                        {
                                            x.Members.Add(other);
                                            other.Members.Add(x);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Builds the first clusters. Example: A links to C and B has no links. Start with
                // [A], then B gives [B], then C finds A and gives [A, C].
                List<List<BuildingNode>> target = new List<List<BuildingNode>>();
                if (Nodes.Count > 0)
                {
                    target.Add(new List<BuildingNode>() { Nodes[0] });
                }
                // Starts at 1 because Nodes[0] already has its own list. A linked node joins the
                // first list that holds each of its linked nodes, so it can be appended more than
                // once.
                for (int v = 1; v < Nodes.Count; v++)
                {
                    BuildingNode x = Nodes[v];
                    if (x.Members.Count == 0)
                    {
                        target.Add(new List<BuildingNode>() { x });
                        continue;
                    }
                    foreach (BuildingNode y in x.Members)
                    {
                        var z = false;
                        for (int aa = 0; aa < target.Count; aa++)
                        {
                            List<BuildingNode> we = target[aa];
                            foreach (BuildingNode app in we)
                            {
                                if (app == y)
                                {
                                    we.Add(x);
                                    z = true;
                                    break;
                                }
                            }
                            if (z)
                            {
                                break;
                            }
                        }
                        // No list holds y yet because y comes later in Nodes, so x starts its own
                        // list. MergeConnected joins that list to y's list later.
                        if (!z)
                        {
                            List<BuildingNode> vw = new List<BuildingNode>() { x };
                            target.Add(vw);
                        }
                    }
                }
                // Each pass that merges something removes the emptied lists. An unchanged count
                // means no pass merged anything, so no two lists are still connected through
                // Members.
                int rc;
                do
                {

                    rc = target.Count;
                    target = MergeConnected(target);

                }
                while (rc != target.Count);
                // Tags each node with its cluster index as text, for example "0" for A and C and
                // "1" for B.
                for (int qp = 0; qp < target.Count; qp++)
                {
                    foreach (BuildingNode lq in target[qp])
                    {
                        lq.Caption = qp.ToString();
                    }
                }
                // Passes fz分组 the nodes and a test for equal Caption. Each list it returns becomes
                // the Items of one AreaSummary.
                foreach (List<BuildingNode> dj in RalvoDor.DatServices.fz分组(Nodes, (a, b) => a.Caption == b.Caption))
                {
                    AreaSummary summary = new AreaSummary();
                    summary.Items = dj;
                    Groups.Add(summary);
                }
            }

            // Runs in every mode. A group is folded into an earlier kept group when any of its
            // objects intersects one of that group's objects. Passes repeat until one pass folds
            // nothing.
            bool done;
            do
            {
                done = true;
                List<AreaSummary> temp = new List<AreaSummary>();
                foreach (AreaSummary ce in Groups)
                {
                    bool isNew = true;
                    foreach (AreaSummary ee in temp)
                    {
                        foreach (SkyGIS.Engine.CadDatOp.ObjDat oo in ee.AllObjects())
                        {
                            foreach (SkyGIS.Engine.CadDatOp.ObjDat i in ce.AllObjects())
                            {
                                // Objects on the same layer never cause a merge, even if they
                                // intersect.
                                if (oo.layerName == i.layerName)
                                {
                                    continue;
                                }
                                if (!OwnershipBoundaryCheck.BoundaryChecker.IntersectsBoundary(oo, i))
                                {
                                    continue;
                                }
                                // The items of ce move into the earlier group ee, and ce is
                                // dropped. Setting done to false forces another pass, because the
                                // larger ee may now meet groups already kept in temp.
                                ee.Items.AddRange(ce.Items);
                                isNew = false;
                                done = false;
                                break;
                            }
                            if (!isNew)
                            {
                                break;
                            }
                        }
                        if (!isNew)
                        {
                            break;
                        }
                    }
                    if (isNew)
                    {
                        temp.Add(ce);
                    }
                }
                Groups = temp;
            }
            while (!done);
        }
        /// <summary>
        /// For each pair of lists (a before b), if any node in b lists a node of a in its Members,
        /// all of b is appended to a. Example: [A] and [C], where C.Members holds A, become [A, C]
        /// and an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private List<List<BuildingNode>> MergeConnected(List<List<BuildingNode>> lists)
        {
            for (int a = 0; a < lists.Count; a++)
            {
                for (int b = a + 1; b < lists.Count; b++)
                {
                    List<BuildingNode> c = lists[a];
                    List<BuildingNode> d = lists[b];
                    for (int e = 0; e < c.Count; e++)
                    {
                        BuildingNode s = c[e];
                        // The list d is cleared rather than removed, so the index loops stay
                        // valid. Empty lists are filtered out before returning.
                        if (d.Where(t => t.Members.Contains(s)).Count() > 0)
                        {
                            c.AddRange(d);
                            d.Clear();
                        }
                    }
                }
            }
            lists = lists.Where(t => t.Count >= 1).ToList();
            return lists;

        }
        /// <summary>
        /// Makes one NodeItem per group, in Groups order, under the optional parent a.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public List<LanriNex.Engine.DatError.NodeItem> CreateNodeItems(LanriNex.Engine.DatError.NodeItem a)
        {
            List<LanriNex.Engine.DatError.NodeItem> c = new List<LanriNex.Engine.DatError.NodeItem>();
            int index = 1;
            foreach (AreaSummary summary in Groups)
            {
                LanriNex.Engine.DatError.NodeItem item = null;
                // The token prefix is used only at top level. Under a parent it becomes empty.
                string prefix = StringTable.StringTable.GetStringByToken(21406);
                if (a != null)
                {
                    prefix = "";
                }
                // A group with area at or below zero gets the other format only when zrz忽略不算面积的 is
                // on. Both formats receive the index, item count, NodeCount() and 建筑面积 as
                // arguments 0 to 3.
                if (summary.建筑面积 <= 0 && RalvoDor.AppHost.AppContext.zrz忽略不算面积的)
                {
                    item = new LanriNex.Engine.DatError.NodeItem(summary.AllObjects(), a, string.Format(prefix + StringTable.StringTable.GetStringByToken(21414),
                    index, summary.Items.Count, summary.NodeCount(), summary.建筑面积), true);
                }
                else
                {
                    item = new LanriNex.Engine.DatError.NodeItem(summary.AllObjects(), a, string.Format(prefix + StringTable.StringTable.GetStringByToken(21492),
                    index, summary.Items.Count, summary.NodeCount(), summary.建筑面积), true);
                }
                // With a parent, the item takes the parent's objs as flyObjs and ApplyToNodes
                // receives the parent. Without one, the item itself is passed in both places.
                if (a != null)
                {
                    item.flyObjs = a.objs;
                    summary.ApplyToNodes(item, a);
                }
                else
                {
                    summary.ApplyToNodes(item, item);
                }
                c.Add(item);
                // Numbering starts at 1, so the third group is formatted with index 3.
                index++;
            }
            return c;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public override string ToString()
        {
            // Gives only the node count, for example "5" for five nodes.
            return Nodes.Count + "";
        }
        /// <summary>
        /// Wraps a CAD object as a top-level node. Its Objects are the objs of the body reference
        /// looked up by token 20664, and each of those objects becomes a child node with this node
        /// as Parent and an empty Objects list. Only the top-level node is added to Nodes, so
        /// children can be reached only through Children.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void AddNode(SkyGIS.Engine.CadDatOp.ObjDat a)
        {
            BuildingNode b;
            List<BuildingNode> c;
            BuildingNode f;
            b = new BuildingNode();
            b.CadObject = a;
            b.Objects = a.body.GetObjRef(StringTable.StringTable.GetStringByToken(20664)).objs;
            c = new List<BuildingNode>();
            foreach (SkyGIS.Engine.CadDatOp.ObjDat d in b.Objects)
            {
                f = new BuildingNode();
                f.Parent = b;
                f.CadObject = d;
                f.Objects = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
                c.Add(f);
            }
            b.Children = c;
            Nodes.Add(b);
        }
    }
}
