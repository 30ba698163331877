/*
 * Event handlers and small static helpers for the CuttingPanel user control. The instance handlers
 * do the following: a mouse press clears IsRefreshPending; a refresh request, or a check chain
 * that passes all of its stages, rebuilds the tree through RebuildTree; the locate checkbox is
 * written into the application object and saved; and the current parcels' objects are gathered
 * into a cache, configured through a dialog and handed to CutObjects. Most static helpers take
 * untyped object arguments, cast them to a concrete type and forward one property access, event
 * subscription or library call. A wrong argument type therefore fails with an InvalidCastException
 * at the cast, not later. A static constructor runs Bootstrap3.StaticInitializer.Initialize before
 * any member of the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using BuildingFloors;
using BuildingModel;
using CoreSYS2;
using LandParcels;
using RalvoDor._3输出.导航.MapForm;
using SkyGIS.Engine.CadDatOp;

namespace App.CadDatErrors
{
    internal partial class CuttingPanel : UserControl
    {
        /// <summary>
        /// Ignores both arguments and only clears IsRefreshPending, so any mouse press on a control
        /// bound to it resets the flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMouseDownReset(object a, MouseEventArgs b)
        {
            IsRefreshPending = false;
        }

        /// <summary>
        /// Ignores the sender and arguments and always rebuilds the whole tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleRefreshRequest(object a, EventArgs b)
        {
            RebuildTree();
        }

        /// <summary>
        /// GetAppObject returns RalvoDor.AppHost.AppContext, so the flag is set and then saved on
        /// the same object. Setting it before 保存 is needed, or the saved state would hold the old
        /// checkbox value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveLocateSettings(object a, EventArgs b)
        {
            ((RalvoDor.记忆)GetAppObject()).is预览_开启定位 = IsChecked(FilterCheck);
            RalvoDor.AppHost.AppContext.保存();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckAndRefreshView(object a)
        {
            // Three gates run in order, and each one ends the method early when it fails: the
            // topology check on a new form, EnsureValidated on the shared Instance, and a non-null
            // result from ProcessParcels. The tree is rebuilt only when all three pass, and the
            // argument is never read.
            if (!new PromptHelper.TopologyCheckForm().RunTopologyCheck(
                false, "", "", "", true, true)) return;
            if (!PromptHelper.TopologyCheckForm.Instance.EnsureValidated()) return;
            if (Catalog.ProcessParcels(true, true) == null) return;
            RebuildTree();
        }

        /// <summary>
        /// The object's layer name is tested against three layer lists in a fixed order, and the
        /// first list that matches decides the outcome, even if a later list would also match.
        /// Source layers are checked against SourceObjectsByOldId, extra layers against
        /// TargetObjectsByOldId, and excluded layers against ExtraObjectsByOldId. For example, a
        /// polyline on a source layer whose OldId is absent from SourceObjectsByOldId goes to
        /// DelEn_. A text entity on that same layer returns at once without the extra-layer test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveEntityFromCache(ObjDat a)
        {
            if (Catalog.PrimaryFilter.SourceLayerNames.Contains((string)GetLayerName(a)))
            {
                // Both conditions must hold: only Polyline entities are considered, and only when
                // their OldId is not already a key in the lookup.
                if (a.en is Polyline && !Catalog.PrimaryFilter.SourceObjectsByOldId.ContainsKey(
                     a.en.ObjectId.OldId))
                    SkyGIS.o.DelEn_(a.en);
                return;
            }
            if (Catalog.PrimaryFilter.ExtraLayerNames.Contains(a.layerName))
            {
                if (a.en is Polyline && !Catalog.PrimaryFilter.TargetObjectsByOldId.ContainsKey(
                     GetObjectId(a.en).OldId))
                    SkyGIS.o.DelEn_((Entity)GetEntity(a));
                return;
            }
            // Objects on none of the three lists fall through to here and return without any
            // action.
            if (!Catalog.PrimaryFilter.ExcludedLayerNames.Contains((string)GetLayerName(a))) return;
            if (!(GetEntity(a) is Polyline)) return;
            if (Catalog.PrimaryFilter.ExtraObjectsByOldId.ContainsKey(GetObjectId(a.en).OldId)) return;
            SkyGIS.o.DelEn_(a.en);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigureAndSaveLayers(object a)
        {
            // Works on the result of layerCache.Copy(), so entries added below go into cache and
            // not into layerCache.
            var cache = layerCache.Copy();
            var objects = new List<ObjDat>();
            // Collects objects level by level: the parcel object first, then each building's
            // object, then every object in that building's groups. Each object's layerName_虚拟 is
            // stamped with a string token chosen by its level.
            foreach (var item in CurrentItems)
            {
                objects.Add(item.ParcelObject);
                item.ParcelObject.layerName_虚拟 =
                    StringTable.StringTable.GetStringByToken(47282);
                foreach (BuildingModel2 building in item.Buildings)
                {
                    objects.Add(building.ObjData);
                    building.ObjData.layerName_虚拟 =
                        StringTable.StringTable.GetStringByToken(47378);
                    foreach (BuildingGroup group in building.Entries)
                    {
                        objects.AddRange(group.GetAllObjects());
                        // GetAllObjects is called a second time here, so the stamping covers the
                        // same objects that AddRange added above.
                        foreach (ObjDat obj in group.GetAllObjects())
                        {
                            obj.layerName_虚拟 =
                                StringTable.StringTable.GetStringByToken(47392);
                        }
                    }
                }
            }
            foreach (var obj in objects)
            {
                // Each object is keyed by its entity's Layer and carries its Lab. The Lab must be
                // an AreaReport3, or AddToCache throws at the cast.
                AddToCache(cache, obj.en.Layer, GetEntityLab(obj), false);
            }
            var configPath = (string)ConcatPaths(RalvoDor.AppHost.PluginPaths.插件目录, StringTable.StringTable.GetStringByToken(49678));
            var defaultPath = (string)ConcatPaths(RalvoDor.AppHost.PluginPaths.插件目录, StringTable.StringTable.GetStringByToken(49714));
            // The configuration is read from the plugin directory. When that read yields null, the
            // default file is read instead and written to configPath, so the next run finds a
            // configuration there.
            var conf = RalvoDor.FileHelper.wjddx文件到对象<SkyEngin.ZJConf>(configPath);
            if (conf == null)
            {
                conf = RalvoDor.FileHelper.wjddx文件到对象<SkyEngin.ZJConf>(defaultPath);
                RalvoDor.FileHelper.dxdwj对象到文件<SkyEngin.ZJConf>(conf, configPath);
            }
            // The dialog gets the filled cache, the loaded configuration and the default path. Its
            // result is read back through okconf after ShowDialog returns.
            var form = new RalvoDor.SuperZJ.SuperZJForm(cache, conf, defaultPath,
                StringTable.StringTable.GetStringByToken(49740));
            form.ShowDialog();
            // A null okconf leaves the configuration file unchanged and skips cutting. The
            // layerName_虚拟 values set above stay as they were stamped.
            if (form.okconf == null) return;
            // The confirmed configuration is saved before cutting, so it is already on disk if
            // CutObjects throws.
            RalvoDor.FileHelper.dxdwj对象到文件<SkyEngin.ZJConf>(form.okconf, configPath);
            CutObjects(objects, form.okconf);
        }

        /// <summary>
        /// The runtime runs this once per application domain, before the first instance is created
        /// or any static member is accessed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CuttingPanel()
        {
            Bootstrap3.StaticInitializer.Initialize();
        }

        /// <summary>
        /// Returns a constant, independent of any state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() { return false; }

        /// <summary>
        /// Returns the Lab of the given ObjDat, and throws if the argument is of another type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntityLab(object a)
        {
            return ((ObjDat)a).Lab;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyBodyAction(object a, object b)
        {
            ((ObjDat)a).ForBody((ObjDat.bodyFunction)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDatLabCount(object a) { return ((List<DataLabel>)a).Count; }

        /// <summary>
        /// Forwards to the zdCachOp overload that takes a layer string, an AreaReport3 and a flag.
        /// ConfigureAndSaveLayers uses this one with the flag set to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToCache(object a, object b, object c, bool d)
        {
            ((zdCachOp)a).Add((string)b, (AreaReport3)c, d);
        }

        /// <summary>
        /// Uses string value equality, so two null arguments compare equal and a null never equals
        /// a non-null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object a, object b)
        {
            return (string)a == (string)b;
        }

        /// <summary>
        /// Calls the other zdCachOp.Add overload, which takes three strings and a flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCacheEntry(object a, object b, object c, bool d, object e)
        {
            ((zdCachOp)a).Add((string)b, (string)c, d, (string)e);
        }

        /// <summary>
        /// Each call adds another subscription, so binding the same handler twice makes it run
        /// twice for each press.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindMouseDown(object a, object b)
        {
            ((Control)a).MouseDown += (MouseEventHandler)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindBeforeExpand(object a, object b)
        {
            ((TreeView)a).BeforeExpand += (TreeViewCancelEventHandler)b;
        }

        /// <summary>
        /// Returns the shared application context itself; SaveLocateSettings casts the result to
        /// RalvoDor.记忆.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppObject() { return RalvoDor.AppHost.AppContext; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindCheckedChanged(object a, object b)
        {
            ((CheckBox)a).CheckedChanged += (EventHandler)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeText(object a) { return ((TreeNode)a).Text; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNodeCount(object a) { return ((TreeNodeCollection)a).Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetChildNodes(object a) { return ((TreeNode)a).Nodes; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsChecked(object a) { return ((CheckBox)a).Checked; }

        /// <summary>
        /// The control must be a CoreUI.SkyTree. The result is null when no node is selected, as
        /// with any TreeView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedNode(object a)
        {
            return ((CoreUI.SkyTree)a).SelectedNode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNodeTag(object a)
        {
            return ((TreeNode)a).Tag;
        }

        /// <summary>
        /// Casts to NodeItem and passes the number and both flags straight to fly, unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FlyTo(object a, double b, bool c, bool d)
        {
            ((LanriNex.Engine.DatError.NodeItem)a).fly(b, c, d);
        }

        /// <summary>
        /// Registers the delegate on the given SleepRun together with the integer argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddRunFunction(object a, object b, int c)
        {
            ((LanriNex.Engine.Exp.SleepRun)a).AddFunOne(
                (LanriNex.Engine.Exp.SleepRun.RunFun)b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParentNode(object a) { return ((TreeNode)a).Parent; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object a, Size b) { ((Control)a).Size = b; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object a, Point b) { ((Control)a).Location = b; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSelected(object a, object b)
        {
            return ((SkyScript.FilterOp)a).isSel((AreaReport3)b);
        }

        /// <summary>
        /// The exact negation of AreStringsEqual, including its handling of null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreStringsDifferent(object a, object b)
        {
            return (string)a != (string)b;
        }

        /// <summary>
        /// string.Concat treats a null argument as empty, so ("a", null, "b", null) gives "ab".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFourStrings(object a, object b, object c, object d)
        {
            return string.Concat((string)a, (string)b, (string)c, (string)d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNodeText(object a, object b) { ((TreeNode)a).Text = (string)b; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemCount(object a)
        {
            return ((List<ParcelBuilding>)a).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddNodes(object a, object b)
        {
            ((TreeNodeCollection)a).AddRange((TreeNode[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExpandNode(object a)
        {
            ((TreeNode)a).Expand();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToNodeArray(object a)
        {
            return ((List<TreeNode>)a).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetMousePosition()
        {
            return Control.MousePosition;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowDropDown(object a, int b, int c)
        {
            ((ToolStripDropDown)a).Show(b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetNodeListCount(object a) { return ((List<TreeNode>)a).Count; }

        /// <summary>
        /// Passes two format arguments. A placeholder index above {1} in the format string makes
        /// string.Format throw a FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText3(object a, object b, object c)
        {
            return string.Format((string)a, b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object a)
        {
            return ((Form)a).ShowDialog();
        }

        /// <summary>
        /// Returns the boolean result of LockCAD_t, which receives the delegate and both flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool LockCadObject(object a, bool b, bool c)
        {
            return SkyGIS.o.LockCAD_t((SkyGIS.o.ObjMangFunction)a, b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText2(object a, object b)
        {
            return string.Format((string)a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunCadCommand(object a, object b)
        {
            RalvoDor.cad.sc((string)a, (object[])b);
        }

        /// <summary>
        /// Joins the two strings with no separator. The directory value must already end in a
        /// separator for the joined result to name a file inside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatPaths(object a, object b)
        {
            return string.Concat((string)a, (string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetObjectIdCount(object a) { return ((List<ObjectId>)a).Count; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetZdValue(object a, object b, object c, CADCode d)
        {
            return ((ObjZD)a).GetZDvalue((string)b, (string)c, d);
        }

        /// <summary>
        /// Returns the result of GetDB_ as an object; callers must cast it themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDatabase(ObjectId a, OpenMode b)
        {
            return SkyGIS.o.GetDB_(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetObjVersion(object a)
        {
            return ((ObjVer)a).g;
        }

        /// <summary>
        /// Calls Contains on the first geometry with the second as its argument, so swapping the
        /// arguments changes the question.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GeometryContains(object a, object b)
        {
            return ((GeoAPI.Geometries.IGeometry)a).Contains((GeoAPI.Geometries.IGeometry)b);
        }

        /// <summary>
        /// Sets the entity's ColorIndex directly; whatever database access the entity needs stays
        /// the caller's responsibility.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColorIndex(object a, int b)
        {
            ((Entity)a).ColorIndex = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetObjDatCount(object a)
        {
            return ((List<ObjDat>)a).Count;
        }

        /// <summary>
        /// The second argument must be a string array, or the cast throws before ReadToCAD is
        /// reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadToCad(object a, object b)
        {
            ((zdCachOp)a).ReadToCAD((string[])b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCopyData(object a)
        {
            CoreSYS.OS.SetCopyDat((string)a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunCommand(object a, object b, bool c, bool d)
        {
            SkyGIS.o.RunCmdT((LanriNex.CmdFun)a, (string)b, c, d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEntity(object a)
        {
            return ((ObjDat)a).en;
        }

        /// <summary>
        /// Disposes through IDisposable, so the argument may be any disposable type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object a) { ((IDisposable)a).Dispose(); }

        /// <summary>
        /// Converts a runtime type handle into its Type with Type.GetTypeFromHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ToType(RuntimeTypeHandle a)
        {
            return Type.GetTypeFromHandle(a);
        }

        /// <summary>
        /// Same body as SuspendLayoutOnControl; each call must later be matched by ResumeLayout on
        /// the same control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object a) { ((Control)a).SuspendLayout(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendLayoutOnControl(object a) { ((Control)a).SuspendLayout(); }

        /// <summary>
        /// ResourceManager.GetObject returns null when the resource name is not found, so callers
        /// receive null rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object a, object b)
        {
            return ((System.Resources.ResourceManager)a).GetObject((string)b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor() { return Color.Transparent; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetImages(object a) { return ((ImageList)a).Images; }

        /// <summary>
        /// Names the image at index b. The index must already exist in the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageKey(object a, int b, object c)
        {
            ((ImageList.ImageCollection)a).SetKeyName(b, (string)c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemName(object a, object b) { ((ToolStripItem)a).Name = (string)b; }

        /// <summary>
        /// Adds the handler to the item's Click event without removing earlier ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindClick(object a, object b)
        {
            ((ToolStripItem)a).Click += (EventHandler)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemSize(object a, Size b)
        {
            ((ToolStripItem)a).Size = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemText(object a, object b) { ((ToolStripItem)a).Text = (string)b; }

        /// <summary>
        /// Sets the item's own Visible value and nothing else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemVisible(object a, bool b) { ((ToolStripItem)a).Visible = b; }
    }
}
