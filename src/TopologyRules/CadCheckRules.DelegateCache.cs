/*
 * Groups the helper methods and cached delegates that topology checks use for sorting, key
 * selection, filtering and repairing results shown as tree nodes. DelegateCache holds one shared
 * Instance, created by its static constructor after engine initialization and a bootstrap flush.
 * Its static delegate fields start null. Callers such as SumNodeVolume and
 * FixCommandHandler.ApplyFix fill a field from an Instance method on first use and reuse it after
 * that. Fix callbacks read the geometry from a NodeItem's tag, pass it on for editing, and then
 * change the node's tree text and colour. FixCommandHandler ties one node to a command that runs
 * MarkNodeFixed through ErrorStatic.xf修复选中项目.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using LanriNex;
using LanriNex.Engine.DatError;
using CoreSYS;
using static CoreSYS.LinqExp;
using GeoAPI.Geometries;
using static RalvoDor.DatServices;
using BuildingFloors2;
using DbEntity = Autodesk.AutoCAD.DatabaseServices.Entity;

namespace TopologyRules
{
    internal static partial class CadCheckRules
    {
        private sealed partial class ExtendedLineContext
        {
            internal static bool AlwaysTrue()
            {
                return true;
            }

            internal static bool AlwaysFalse()
            {
                return false;
            }

            /// <summary>
            /// Both arguments must be SortBox instances, or the casts throw InvalidCastException; c
            /// is passed unchanged to 包围盒是否重叠.
            /// </summary>
            internal static bool BoxesOverlap(object a, object b, double c)
            {
                return ((SortBox)a).包围盒是否重叠((SortBox)b, c);
            }

            /// <summary>
            /// Runs the same engine initialization that the static constructors in this file run.
            /// </summary>
            internal static void InitializeEngine()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Shared receiver for the delegate fields below; it is assigned once, in the static
            /// constructor.
            /// </summary>
            public static readonly CadCheckRules.DelegateCache Instance;

            /// <summary>
            /// These fields start null; where the code below uses one, it assigns it from an
            /// Instance method on first use and keeps it afterwards.
            /// </summary>
            public static Func<BoundaryPoint, BoundaryPoint> PointSelector;

            public static CachedSortComparison<BoundaryPoint> PointSequence;

            public static ErrorStatic.xfFunction FixDelegate;

            public static CachedSortComparison<BoundaryPoint> PointSequenceByTag;

            public static ErrorStatic.xfFunction FixHandler;

            public static 一参数<ObjDat> ObjectFilter;

            public static CachedSortComparison<NodeItem> NodeSequence;

            public static CachedSortComparison<NodeItem> NodeSequenceBody;

            public static 一参数<ObjDat> ObjectSingleFilter;

            public static 一参数<ObjDat> ObjectFilterByVer;

            public static CachedSortComparison<vsObj> VsObjSequence;

            public static Func<ObjDat, int> ObjectIdKey;

            public static Func<List<ObjDat>, bool> ObjectListHasPairs;

            public static Func<NodeItem, double> NodeVolumeKey;

            public static 一参数<NodeItem> NodeFilter;

            public static Func<NodeItem, double> NodeAreaKey;

            public static 一参数<NodeItem> NodeSingleFilter;

            public static Func<NodeItem, double> NodeVerKey;

            public static 一参数<NodeItem> NodeFilterAlt;

            public static 一参数<ObjDat> ObjectFilterTwo;

            public static 一参数<ObjDat> ObjectFilterThree;

            public static Func<ObjDat, ObjDat> ObjectIdentity;

            public static CachedSortComparison<vsObj> VsObjSequenceAlt;

            public static Func<ObjDat, int> ObjectOldIdKey;

            public static Func<List<ObjDat>, bool> ObjectListCountCheck;

            public static ErrorStatic.xfFunction FixDelegateOne;

            public static ErrorStatic.xfFunction FixDelegateTwo;

            public static CachedSortComparison<ObjVer> VerSequence;

            public static Func<NodeItem, string> NodeIdKey;

            public static CachedSortComparison<vsObj> VsObjOrdering;

            public static ErrorStatic.xfFunction FixDelegateThree;

            public static ErrorStatic.xfFunction FixDelegateFour;

            public static ErrorStatic.xfFunction FixDelegateFive;

            public static Func<vsObj, double> VsObjAreaKey;

            public static ErrorStatic.xfFunction FixDelegateSix;

            public static ErrorStatic.xfFunction FixDelegateSeven;

            public static CachedSortComparison<NodeItem> NodeOrdering;

            public static Func<ObjDat, bool> ObjectHasEntity;

            public static CachedSortComparison<ObjDat> ObjectSequence;

            public static CachedSortComparison<BoundaryPoint> PointOrderingA;

            public static CachedSortComparison<BoundaryPoint> PointOrderingB;

            public static CachedSortComparison<BoundaryPoint> PointOrderingC;

            public static CachedSortComparison<BoundaryPoint> PointOrderingD;

            public static NodeItem.delegateXF NodeDelegateA;

            public static NodeItem.delegateXF NodeDelegateB;

            public static NodeItem.delegateXF NodeDelegateC;

            public static NodeItem.delegateXF NodeDelegateD;

            public static 二参数<ObjDat> TwoArgFilter;

            public static CachedSortComparison<List<ObjDat>> ObjectListSequence;

            public static 二参数<BuildingFloorModel> TwoArgRecordFilter;

            public static CachedSortComparison<List<BuildingFloorModel>> RecordListSequence;

            static DelegateCache()
            {
                // Instance is created only after both initialization calls return.
                Bootstrap3.StaticInitializer.Initialize();
                Bootstrap2.Bootstrapper.Flush();
                Instance = new CadCheckRules.DelegateCache();
            }

            public DelegateCache()
            {
            }

            internal BoundaryPoint IdentityPoint(BoundaryPoint t)
            {
                return t;
            }

            /// <summary>
            /// Strict comparison on tagDis, so 5 against 3 gives true while 3 against 3 gives
            /// false.
            /// </summary>
            internal bool ComparePointDistance(BoundaryPoint a, BoundaryPoint b)
            {
                return a.tagDis > b.tagDis;
            }

            /// <summary>
            /// The node's tag must be a BoundaryPoint whose own tag is an IntersectionTag;
            /// otherwise the as cast yields null and the call throws NullReferenceException.
            /// </summary>
            internal void MarkNodeFixed(NodeItem n)
            {
                BoundaryPoint point = n.tag as BoundaryPoint;
                (point.tag as CadCheckRules.IntersectionTag).ApplyVertexEdit(point);
                // The new text is a localized prefix plus n.text rather than the current tree
                // text, so repeated calls do not stack prefixes.
                n.treeNode.Text = StringTable.StringTable.GetStringByToken(83104) + n.text;
                n.SetFontColor(System.Drawing.Color.YellowGreen);
            }

            /// <summary>
            /// Uses the same test as ComparePointDistance: true only when a.tagDis is strictly
            /// greater.
            /// </summary>
            internal bool ComparePointDistanceDesc(BoundaryPoint a, BoundaryPoint b)
            {
                return a.tagDis > b.tagDis;
            }

            /// <summary>
            /// Follows the same steps as MarkNodeFixed, but the point's tag must be a
            /// NodeRefresher, which rebuilds the polyline instead.
            /// </summary>
            internal void MarkNodeSelected(NodeItem n)
            {
                BoundaryPoint point = n.tag as BoundaryPoint;
                (point.tag as CadCheckRules.NodeRefresher).RebuildPolyline(point);
                n.treeNode.Text = StringTable.StringTable.GetStringByToken(83104) + n.text;
                n.SetFontColor(System.Drawing.Color.YellowGreen);
            }

            internal object ObjectAsObject(ObjDat t)
            {
                return t;
            }

            /// <summary>
            /// Both tags must be boxed doubles or unboxing throws InvalidCastException; for
            /// example, a=1.5 and b=2.0 gives true, and equal tags give false.
            /// </summary>
            internal bool CompareNodeTag(NodeItem a, NodeItem b)
            {
                double num = (double)a.tag;
                return (double)b.tag > num;
            }

            /// <summary>
            /// Applies the same test as CompareNodeTag.
            /// </summary>
            internal bool CompareNodeTagDesc(NodeItem a, NodeItem b)
            {
                double num = (double)a.tag;
                return (double)b.tag > num;
            }

            internal object ObjectAsObjectBoxed(ObjDat t)
            {
                return t;
            }

            internal object ObjectAsObjectAlt(ObjDat t)
            {
                return t;
            }

            /// <summary>
            /// Equal areas return false, so this works as a strict less-than order.
            /// </summary>
            internal bool CompareAreaAsc(vsObj a, vsObj b)
            {
                return a.Area < b.Area;
            }

            /// <summary>
            /// Casts the entity to DBObject and reads the integer OldId of its ObjectId.
            /// </summary>
            internal int ObjectOldId(ObjDat t)
            {
                return ((DBObject)t.en).ObjectId.OldId;
            }

            /// <summary>
            /// True for two or more items, so empty and single-item lists are rejected.
            /// </summary>
            internal bool HasMultipleObjects(List<ObjDat> t)
            {
                return t.Count >= 2;
            }

            /// <summary>
            /// Each body item's Arem goes through RoundOp.Round_四舍五入 with 6 as its second argument
            /// before summing; an empty body sums to 0, and the double is boxed on return.
            /// </summary>
            internal object SumNodeVolume(NodeItem a)
            {
                if (NodeVolumeKey == null)
                {
                    NodeVolumeKey = new Func<NodeItem, double>(Instance.RoundNodeArea);
                }
                return a.body.Sum(NodeVolumeKey);
            }

            internal double RoundNodeArea(NodeItem t)
            {
                return RoundOp.Round_四舍五入(t.obj.ver.Arem, 6);
            }

            /// <summary>
            /// Follows the same pattern as SumNodeVolume with its own cached field; the per-item
            /// value comes from the same Arem rounding.
            /// </summary>
            internal object SumNodeArea(NodeItem a)
            {
                if (NodeAreaKey == null)
                {
                    NodeAreaKey = new Func<NodeItem, double>(Instance.RoundNodeVerArea);
                }
                return a.body.Sum(NodeAreaKey);
            }

            internal double RoundNodeVerArea(NodeItem t)
            {
                return RoundOp.Round_四舍五入(t.obj.ver.Arem, 6);
            }

            /// <summary>
            /// A third copy of the rounding sum, cached in NodeVerKey.
            /// </summary>
            internal object SumNodeVerArea(NodeItem a)
            {
                if (NodeVerKey == null)
                {
                    NodeVerKey = new Func<NodeItem, double>(Instance.RoundNodeArem);
                }
                return a.body.Sum(NodeVerKey);
            }

            internal double RoundNodeArem(NodeItem t)
            {
                return RoundOp.Round_四舍五入(t.obj.ver.Arem, 6);
            }

            internal object ObjectPassThrough(ObjDat t)
            {
                return t;
            }

            internal object ObjectPassThroughAlt(ObjDat t)
            {
                return t;
            }

            internal ObjDat ObjectIdentityReturn(ObjDat t)
            {
                return t;
            }

            internal bool CompareAreaDesc(vsObj a, vsObj b)
            {
                return a.Area > b.Area;
            }

            /// <summary>
            /// Gives the same value as ObjectOldId but reads ObjectId without the DBObject cast.
            /// </summary>
            internal int ObjectOldIdLookup(ObjDat t)
            {
                return t.en.ObjectId.OldId;
            }

            internal bool HasMultipleObjectsAlt(List<ObjDat> t)
            {
                return t.Count >= 2;
            }

            /// <summary>
            /// Calls fly on the node with 80.0, true and false.
            /// </summary>
            internal void FlyNodeFixed(NodeItem node)
            {
                node.fly(80.0, true, false);
            }

            /// <summary>
            /// The loop starts at index 1, so the first body entry's entity is kept; with three
            /// body items, only the entities at indices 1 and 2 are opened for write and deleted.
            /// </summary>
            internal void RemoveEntitiesFromNode(NodeItem node)
            {
                for (int i = 1; i < node.body.Count; i++)
                {
                    SkyGIS.o.DelEn_(SkyGIS.o.GetEn_(node.body[i].obj.en.ObjectId, OpenMode.ForWrite));
                }
                // The check looks for the string of token 83118, while the prefix added uses token
                // 83128.
                if (!node.treeNode.Text.Contains(StringTable.StringTable.GetStringByToken(83118)))
                {
                    node.treeNode.Text = StringTable.StringTable.GetStringByToken(83128) + node.treeNode.Text;
                }
            }

            /// <summary>
            /// Orders by the area of each version's g geometry, strictly ascending.
            /// </summary>
            internal bool CompareVerArea(ObjVer a, ObjVer b)
            {
                return a.g.Area < b.g.Area;
            }

            internal string NodeIdText(NodeItem t)
            {
                return t.GetID();
            }

            internal bool CompareAreaAscPair(vsObj a1, vsObj a2)
            {
                return a1.Area < a2.Area;
            }

            /// <summary>
            /// Forwards the node to ResolveTreeNode.
            /// </summary>
            internal void ResetNode(NodeItem node)
            {
                ResolveTreeNode(node);
            }

            /// <summary>
            /// Returns silently when the tag is not a vsObj or the entity cannot be opened for
            /// write.
            /// </summary>
            internal void ApplyOverlapFix(NodeItem node)
            {
                vsObj t = node.tag as vsObj;
                if (t == null)
                {
                    return;
                }
                DbEntity en = SkyGIS.o.GetEn_(t.tag_fw.en.ObjectId, OpenMode.ForWrite);
                if (en == null)
                {
                    return;
                }
                // The new ObjDat's vertex list ps is replaced with the vertices of the current
                // overlap region before the version is saved.
                ObjDat obj = new ObjDat(en, true, true)
                {
                    ver =
                    {
                        ps = t.tag_fw重叠区域_当前.vs
                    }
                };
                obj.ver.SaveVer_();
                // Label text is synced only after SaveVer_, so it uses the saved geometry.
                SyncLabelText(obj, t.tag_fw, false);
                // This guard adds the prefix only once; the text is rebuilt from node.text.
                if (node.treeNode.Text.Contains(StringTable.StringTable.GetStringByToken(83142)))
                {
                    return;
                }
                node.treeNode.Text = StringTable.StringTable.GetStringByToken(83142) + node.text;
            }
        }

        /// <summary>
        /// Binds a single node to the event handlers below, which fly to it or run a fix command on
        /// it.
        /// </summary>
        private sealed class FixCommandHandler
        {
            public NodeItem node;

            /// <summary>
            /// Created on the first click and reused by later clicks.
            /// </summary>
            public CmdFun FixCommand;

            static FixCommandHandler()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }

            /// <summary>
            /// The bootstrap flush runs on every construction, while engine initialization runs
            /// once per type.
            /// </summary>
            public FixCommandHandler()
            {
                Bootstrap2.Bootstrapper.Flush();
            }

            internal void OnFixRequested(object a, EventArgs b)
            {
                this.node.fly(80.0, true, false);
            }

            internal void OnCommandClick(object a, EventArgs b)
            {
                CmdFun cmdFun = this.FixCommand;
                if (cmdFun == null)
                {
                    this.FixCommand = (cmdFun = new CmdFun(this.ApplyFix));
                }
                // Runs the cached command through RunCmdT with an empty string and two true flags.
                SkyGIS.o.RunCmdT(cmdFun, "", true, true);
            }

            internal void ApplyFix(object t)
            {
                // The null-coalescing assignment fills the shared FixDelegate on first use, so
                // every handler passes the same MarkNodeFixed delegate along with its node and
                // true.
                ErrorStatic.xf修复选中项目(this.node, (CadCheckRules.DelegateCache.FixDelegate ?? (CadCheckRules.DelegateCache.FixDelegate = new ErrorStatic.xfFunction(CadCheckRules.DelegateCache.Instance.MarkNodeFixed))), true);
            }
        }
    }
}
