/*
 * Holds small helpers nested in CuttingPanel. DelegateCache supplies comparison predicates and
 * static wrappers that take object arguments, cast them to a concrete type and forward to one
 * call, so a wrong type throws InvalidCastException. NodeFlyHandler, ItemState, NodeContext,
 * ObjectEntry, BodyBuilder and CommandState keep their inputs in public fields, and those fields
 * must be assigned before the instance method runs. The fly helpers all build a NodeItem and call
 * fly(60, true); some also set flyObjs to a parcel object. CommandState works from the owning
 * panel's selection state to build a CutResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using RalvoDor;
using SkyGe.GisBase;
using System.Data;
using Autodesk.AutoCAD.Geometry;
using BuildingModel;
using BuildingFloors;
using Telemetry;
using BuildingAreaReports;
using Households;
using LandParcels;
using ParcelGroups;
using SkyGIS;

using System.Windows.Forms;
using CoreSYS2;
using SkyGIS.Engine;
using LanriNex.Engine.DatError;
using ZDTConfig = App.Config.ZDTConfig;
namespace App.CadDatErrors
{
    partial class CuttingPanel : UserControl
    {
        partial class DelegateCache
        {
            /// <summary>
            /// Returns whether two draw records have matching lines, using 是否共线 with a tolerance of
            /// 0.0001.
            /// </summary>
            internal bool SameLineAs(ZDTConfig.CurDrawDat a, ZDTConfig.CurDrawDat b)
            {
                // When neither record has a 距离线_合并 list, only the single 距离线 is compared. Each
                // line is built from the first two points of ver.ps, so each needs at least two
                // points.
                if (a.距离线_合并 == null && b.距离线_合并 == null)
                {
                    V3dLine L1 = new V3dLine(a.距离线.ver.ps[0], a.距离线.ver.ps[1]);
                    V3dLine L2 = new V3dLine(b.距离线.ver.ps[0], b.距离线.ver.ps[1]);
                    return L1.是否共线(L2, 0.0001);
                }
                // A merged list on one side only, or lists of different lengths, counts as a
                // mismatch.
                if (a.距离线_合并 == null || b.距离线_合并 == null || a.距离线_合并.Count != b.距离线_合并.Count)
                {
                    return false;
                }

                // Each line in a must match some line in b, but the matching is not one-to-one.
                // For example, a = [L1, L1] and b = [L1, L2] gives true, because both copies of L1
                // match b's L1. Two empty lists also give true, since the loop never runs.
                foreach (ObjDat obj in a.距离线_合并)
                {
                    V3dLine L3 = new V3dLine(obj.ver.ps[0], obj.ver.ps[1]);
                    bool targ = false;
                    foreach (var obj2 in b.距离线_合并)
                    {
                        V3dLine L4 = new V3dLine(obj2.ver.ps[0], obj2.ver.ps[1]);
                        if (L3.是否共线(L4, 0.0001))
                        {
                            targ = true;
                            break;
                        }
                    }
                    if (!targ)
                    {
                        return false;
                    }
                }
                return true;
            }
            internal bool HasAtLeastTwo(List<ZDTConfig.CurDrawDat> t)
            {
                return t.Count >= 2;
            }
            /// <summary>
            /// Strict less-than on ver.Arem of the focus objects, so equal values give false in
            /// either order.
            /// </summary>
            internal bool CompareByRemainder(ZDTConfig.CurDrawDat a, ZDTConfig.CurDrawDat b)
            {
                return a.焦点对象.ver.Arem < b.焦点对象.ver.Arem;
            }
            internal static int GetEntityCount(object a)
            {
                // A null argument gets past the cast and then throws NullReferenceException on
                // Count.
                return ((List<Autodesk.AutoCAD.DatabaseServices.Entity>)a).Count;
            }
            internal static DialogResult ShowMessage(object a)
            {
                return MessageBox.Show((string)a);
            }
            internal static void InvokeRefresh(object a)
            {
                ((CuttingPanel)a).RebuildLayerCache();
            }
            internal static void InvokeUpdate(object a)
            {
                ((CuttingPanel)a).RebuildTree();
            }
            internal static void RunCadCommand(object a, object b)
            {
                // Casts both arguments and passes them straight to cad.sc; b must be an object
                // array or null.
                cad.sc((string)a, (object[])b);
            }
            internal static object GetLabel2(object a)
            {
                return ((ObjDat)a).Lab;
            }
            internal static object RunScript2(object a, object b, object c, bool d, object e)
            {
                return ((AreaReport3)a).RunScript((string)b, (string)c, d, (string)e);
            }
            internal static double ToDouble(object a)
            {
                return DatServices.toDouble(a);
            }
            internal static int CountItems(object a)
            {
                return ((BuildingModel2)a).CountAllItems();
            }
            internal static bool StringEquals(object a, object b)
            {
                // Compares by string value after the casts. Two nulls compare equal, and a
                // non-string argument throws on the cast.
                return (string)a == (string)b;
            }
            internal static int GetTreeIndex(object a)
            {
                return ((TreeNode)a).Index;
            }
            internal static bool IsCollinear(object a, object b, double c)
            {
                return ((V3dLine)a).是否共线((V3dLine)b, c);
            }
            internal static int GetObjCount(object a)
            {
                return ((List<ObjDat>)a).Count;
            }
            internal static double GetArem(object a)
            {
                return ((ObjVer)a).Arem;
            }
        }
        /// <summary>
        /// The node field must be set before any fly method is called.
        /// </summary>
        class NodeFlyHandler
        {
            public TreeNode node;
            internal void FlyEntityNode()
            {
                // The as cast yields null when Tag is of another type, and the next line then
                // throws NullReferenceException instead of InvalidCastException.
                BuildingModel2 a = node.Tag as BuildingModel2;
                new NodeItem(a.ObjData)
                {
                    // flyObjs is given the parcel object reached through the model's Marker,
                    // alongside the model's own ObjData.
                    flyObjs = new List<ObjDat>() { a.Marker.ParcelObject }
                }.fly(60, true);
            }
            internal void FlyNodeObject()
            {
                BuildingGroup a = node.Tag as BuildingGroup;
                new NodeItem(a.MainBuilding.BuildingObject)
                {
                    flyObjs = new List<ObjDat>() { a.Anchor.Marker.ParcelObject }
                }.fly(60, true);
            }
            internal void FlyHostNode()
            {
                FloorAreaReport a = node.Tag as FloorAreaReport;
                new NodeItem(a.SourceObj)
                {
                    // Reaches the parcel object through ReportContext.Anchor.Marker, so each link
                    // in that chain must be non-null.
                    flyObjs = new List<ObjDat>() { a.ReportContext.Anchor.Marker.ParcelObject }
                }.fly(60, true);
            }
            internal static object GetNodeTag(object a)
            {
                return ((TreeNode)a).Tag;
            }
            internal static void FlyItem(object a, double b, bool c, bool d)
            {
                ((NodeItem)a).fly(b, c, d);
            }
        }
        class ItemState
        {
            public ParcelBuilding obj;
            internal void FlyObject()
            {
                new NodeItem(obj.ParcelObject).fly(60, true);
            }

        }
        /// <summary>
        /// obj and owner must both be set before ProcessGroups runs; owner is only read when there
        /// is more than one section.
        /// </summary>
        class NodeContext
        {
            public ParcelBuilding obj;
            public Household owner;
            internal void ProcessGroups()
            {
                // With zero or one section the household filter is skipped. The method flies to
                // all building objects, or to the parcel object when there are none.
                if (obj.HouseholdPanel.WorkingRoot.Sections.Count <= 1)
                {
                    if (obj.GetBuildingObjects().Count == 0)
                    {
                        new NodeItem(obj.ParcelObject).fly(60, true);
                        return;
                    }
                    // GetBuildingObjects is called a second time here rather than reusing the
                    // result of the count check.
                    new NodeItem(obj.GetBuildingObjects()).fly(60, true);
                    return;
                }
                ParcelBuilding a = obj;
                List<ObjDat> objs = new List<ObjDat>();
                // Keeps only buildings whose ResolveScriptValue equals the Label of at least one
                // item in owner.Store.Items. For example, with three buildings of which two have
                // matching labels, two ObjDat entries are collected and flown with the parcel
                // object in flyObjs.
                foreach (BuildingModel2 g in a.Buildings)
                {
                    var gg = g;
                    if (owner.Store.Items.Where(t => t.Label == gg.ResolveScriptValue()).Count() != 0)
                    {
                        objs.Add(g.ObjData);
                    }
                }
                if (objs.Count != 0)
                {
                    new NodeItem(objs)
                    {
                        flyObjs = new List<ObjDat>() { obj.ParcelObject }
                    }.fly(60, true);
                }
                else
                {
                    new NodeItem(a.ParcelObject).fly(60, true);
                }
            }
            internal static int CountOwnerItems(object a)
            {
                return ((List<Household>)a).Count;
            }
            internal static int CountObjects(object a)
            {
                return ((List<ObjDat>)a).Count;
            }
            internal static void FlyItem(object a, double b, bool c, bool d)
            {
                ((NodeItem)a).fly(b, c, d);
            }
        }
        class ObjectEntry
        {
            public BuildingModel2 Data;
            /// <summary>
            /// Calls ResolveScriptValue afresh for each reading it is given; it is not cached.
            /// </summary>
            internal bool MatchesKey(SensorReading t)
            {
                return t.Label == Data.ResolveScriptValue();
            }

        }
        /// <summary>
        /// bodys must be non-null before either collect method is called. Both methods append only
        /// body and ignore par.
        /// </summary>
        class BodyBuilder
        {
            public List<ObjDat> bodys;
            public ObjDat.bodyFunction AddBodyHandler;
            public ObjDat.bodyFunction AddParentHandler;
            internal void CollectBody(ObjDat body, ObjDat par)
            {
                bodys.Add(body);
            }
            internal void CollectBodyAlternate(ObjDat body, ObjDat par)
            {
                bodys.Add(body);
            }
        }
        class CommandState
        {
            public CuttingPanel owner;
            public string name;
            public CutResult nextFun;
            /// <summary>
            /// nextFun is assigned only when TrySelectObjects succeeds; otherwise it keeps its
            /// earlier value, which is null if it was never set.
            /// </summary>
            internal void ResolveFunction(object x)
            {
                if (owner.TrySelectObjects(name, false))
                {
                    // BuildResultObjects runs after the selection succeeds, and its result is
                    // passed on together with the owner's current selection fields and both
                    // Catalog lookups.
                    List<ObjDat> resultObjects = owner.BuildResultObjects();
                    nextFun = owner.CreateLinkedResult(owner.objectIds, owner.selectedObject, owner.currentObject, owner.middleObjs, owner.pickPoint, name, resultObjects, owner.Catalog.ObjectsByCode, owner.Catalog.ObjectsByHandle);
                }
            }
        }
        partial class EntityProcessor
        {
            public string name;
            public BuildingExportUI.ExportOptionsForm ownerFunction;
            public CuttingPanel Owner;
            public bool isFenHu;
            public ParcelSelection all;
            public SkyGIS.o.ObjMangFunctionObj objFunction;
        }
    }
}
