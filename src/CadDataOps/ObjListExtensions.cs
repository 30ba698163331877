/*
 * Extension methods over lists of ObjDat that build NodeItem trees, walk lists with periodic
 * progress messages sent through OutMsg, fill or empty a named reference on each object's body,
 * and group objects by the name mapped from their CASS码_前缀. BuildGroupedNodeItems supplies default
 * titles to BuildNodeItemsFromGroups, which makes one child node per non-empty group and then
 * calls BuildNodeItems to add that group's objects beneath it. MarkOverlappingBoxes adds entries
 * under a reference name, and ClearBodyObjects empties the reference list under a given name.
 */
using RalvoDor;
using RalvoDor.标准;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using NodeItem = LanriNex.Engine.DatError.NodeItem;
using ObjDat = SkyGIS.Engine.CadDatOp.ObjDat;

namespace CadDataOps
{
    internal static partial class ObjListExtensions
    {
        /// <summary>
        /// Sets parent.tagObjs to the whole list, including objects that end up with no node. The
        /// flag passed to NodeItem is true only for NodeKind.国标, and isOK is true only for
        /// NodeKind.正确.
        /// </summary>
        public static void BuildNodeItems(this List<ObjDat> objs, NodeItem parent, NodeKind kind, TitleFunc titleFun, NodeItemAction onCreated = null)
        {
            parent.tagObjs = objs;
            for (int i = 0; i < objs.Count; i++)
            {
                // Reports on every tenth object: i = 9 reports 10 of Count, so a list of nine or
                // fewer objects sends no message here.
                if ((i + 1) % 10 == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(21258), i + 1, objs.Count, StringTable.StringTable.GetStringByToken(23632)));
                }
                bool flag = true;
                if (kind != NodeKind.国标)
                {
                    flag = false;
                }
                bool isOK = false;
                if (kind == NodeKind.正确)
                {
                    isOK = true;
                }
                string text = titleFun(objs[i]);
                // Any object whose title equals this token string is skipped and gets no node.
                if (text != StringTable.StringTable.GetStringByToken(23658))
                {
                    NodeItem nodeItem = new NodeItem(objs[i], parent, text, flag);
                    if (onCreated != null)
                    {
                        // The callback runs before isOK is assigned, so it sees the node without
                        // this method's isOK value.
                        onCreated(objs[i], nodeItem);
                    }
                    nodeItem.isOK = isOK;
                }
            }
        }

        /// <summary>
        /// The parent's tagObjs gets every object from all groups, while each group node's tagObjs
        /// is later set by BuildNodeItems to that group's list alone.
        /// </summary>
        public static void BuildNodeItemsFromGroups(this List<List<ObjDat>> groups, NodeItem parent, NodeKind kind, TitleFunc groupTitleFun, TitleFunc itemTitleFun, NodeItemAction onCreated = null)
        {
            List<ObjDat> list = new List<ObjDat>();
            foreach (List<ObjDat> item in groups)
            {
                list.AddRange(item);
            }
            parent.tagObjs = list;
            for (int i = 0; i < groups.Count; i++)
            {
                if ((i + 1) % 10 == 0)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(21258), i + 1, groups.Count, StringTable.StringTable.GetStringByToken(23632)));
                }
                List<ObjDat> objDats = groups[i];
                if (objDats.Count != 0)
                {
                    bool flag = true;
                    if (kind != NodeKind.国标)
                    {
                        flag = false;
                    }
                    // The group title comes from the group's first object only.
                    NodeItem subNode = new NodeItem(groups[i], parent, groupTitleFun(objDats[0]), flag);
                    objDats.BuildNodeItems(subNode, kind, itemTitleFun, onCreated);
                }
            }
        }

        /// <summary>
        /// step must be non-zero: the modulo is evaluated before showMsg is checked, so a step of 0
        /// throws even when messages are off. A null action still walks the list and reports.
        /// </summary>
        public static void ForEachWithProgress(this List<ObjDat> objs, string taskName, ObjAction action, int step = 100, bool showMsg = true)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                if ((i + 1) % step == 0 && showMsg)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(21258), i + 1, objs.Count, taskName));
                }
                if (action != null)
                {
                    action(objs[i]);
                }
            }
            if (showMsg)
            {
                // The closing message always reports Count of Count, so an empty list reports 0 of
                // 0.
                SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(23666), objs.Count, objs.Count, taskName));
            }
        }

        public static void ClearBodyObjects(this List<ObjDat> objs, string refName)
        {
            foreach (ObjDat item in objs)
            {
                item.body.GetObjRef(refName).objs.Clear();
            }
        }

        /// <summary>
        /// Every object in objs is tested against every object in others. When an object also
        /// appears in others, ReferenceEquals stops it from referencing itself.
        /// </summary>
        public static void MarkOverlappingBoxes(this List<ObjDat> objs, List<ObjDat> others, string refName = "包围盒", int step = 100, double tolerance = 0.01, bool showMsg = true)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                if ((i + 1) % step == 0 && showMsg)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(21258), i + 1, objs.Count, StringTable.StringTable.GetStringByToken(23700)));
                }
                foreach (ObjDat item in others)
                {
                    if (!ReferenceEquals(item, objs[i]) && objs[i].ver.box.包围盒是否重叠(item.ver, tolerance))
                    {
                        objs[i].body.Add(refName, item);
                    }
                }
            }
            if (showMsg)
            {
                // Uses Count for both numbers to show the pass as complete.
                SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(21258), objs.Count, objs.Count, StringTable.StringTable.GetStringByToken(23700)));
            }
        }

        public static List<List<ObjDat>> GroupByName(this List<ObjDat> objs)
        {
            // Two objects share a group when their prefixes map to the same name, even if the
            // prefixes differ.
            return DatServices.fz分组(objs, (ObjDat a, ObjDat b) => AppHost.AppContext.jz建筑.Get代码转名称(a.zd.CASS码_前缀) == AppHost.AppContext.jz建筑.Get代码转名称(b.zd.CASS码_前缀));
        }

        public static void BuildGroupedNodeItems(this List<List<ObjDat>> groups, NodeItem parent, NodeKind kind, TitleFunc title1Fun = null, TitleFunc title2Fun = null)
        {
            groups.BuildNodeItemsFromGroups(parent, kind, delegate (ObjDat obj)
            {
                if (title1Fun != null)
                {
                    return title1Fun(obj);
                }
                // When no building is found for the prefix, a new jzw建筑物(true) supplies the title
                // fields instead.
                jzw建筑物 building = AppHost.AppContext.jz建筑.Get取建筑物(obj.zd.CASS码_前缀);
                if (building == null)
                {
                    building = new jzw建筑物(true);
                }
                return string.Format(StringTable.StringTable.GetStringByToken(83744), building.mc名称, new MJdat(building.mjxs面积系数).GetText(), building.jc简称, building.zjwb注记文本);
            }, (ObjDat obj) => title2Fun != null ? title2Fun(obj) : string.Format(StringTable.StringTable.GetStringByToken(83780), AppHost.AppContext.jz建筑.Get代码转名称(obj.zd.CASS码_前缀), obj.type.typeCADcn));
        }
    }
}
