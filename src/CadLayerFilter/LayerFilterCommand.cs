/*
 * Runs a layer-based boundary check over drawing entities. RunLayerFilter reads layer name lists
 * from the shared AppContext, can show a settings dialog and a selection prompt, and splits the
 * chosen entities into an included group and an excluded group by exact layer name. Both groups go
 * to a BoundaryChecker, and when it reports no errors, its linker's node items fill the shared
 * error list view, which gets refresh and draw buttons. Refresh closes the view and reruns without
 * the dialog, reusing the stored selection. Draw asks for settings and then, inside a read-write
 * transaction, lists the non-empty groups from the linker's DrawBoundaries in the view's tree.
 * Colours changed for highlighting are kept in savedColors so the view's colour event can write
 * them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CadAnnotations;
using OwnershipBoundaryCheck;
using SkyGIS.Engine.CadDatOp;
using Control = System.Windows.Forms.Control;


namespace CadLayerFilter
{
	internal partial class LayerFilterCommand
	{
		/// <summary>
		/// Pass false to skip the settings dialog and the selection prompt. The layer lists built
		/// first and any selectedIds left from an earlier run are then used as they are.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RunLayerFilter(bool a = true)
		{
			// The sorter keeps a reference to this instance because its colour callback needs
			// savedColors after this method has returned.
			LayerFilterCommand.PolylineSorter sorter = new LayerFilterCommand.PolylineSorter();
			sorter.owner = this;
			// list holds the included layer names taken from layer_qs. list2 holds the excluded
			// names: layer_fw expanded with variants, then the second-suffix names, then the
			// first-suffix names.
			List<string> list = RalvoDor.AppHost.AppContext.layer_qs.ToList<string>();
			List<string> list2 = CadLayerCheck.LayerCheckForm.ExpandWithVariants(((RalvoDor.记忆)GetLayerMemory()).layer_fw.ToList<string>(), false);
			List<string> list3 = CadLayerCheck.LayerCheckForm.AppendSuffix(RalvoDor.AppHost.AppContext.layer_fw, CadLayerCheck.LayerCheckForm.FirstLayerSuffix);
			List<string> list4 = CadLayerCheck.LayerCheckForm.AppendSuffix(RalvoDor.AppHost.AppContext.layer_fw, CadLayerCheck.LayerCheckForm.SecondLayerSuffix);
			list2.AddRange(list4);
			list2.AddRange(list3);
			if (a)
			{
				LayerSelection4.LayerSelectForm settingsForm = new LayerSelection4.LayerSelectForm();
				ShowFormModal(settingsForm);
				if (!settingsForm.isOK)
				{
					return;
				}
				// The lists are read again after the dialog closes, so changes the form made to
				// the AppContext lists take effect.
				list = RalvoDor.AppHost.AppContext.layer_qs.ToList<string>();
				list2 = CadLayerCheck.LayerCheckForm.ExpandWithVariants(RalvoDor.AppHost.AppContext.layer_fw.ToList<string>(), false);
				list3 = CadLayerCheck.LayerCheckForm.AppendSuffix(RalvoDor.AppHost.AppContext.layer_fw, CadLayerCheck.LayerCheckForm.FirstLayerSuffix);
				list4 = CadLayerCheck.LayerCheckForm.AppendSuffix(RalvoDor.AppHost.AppContext.layer_fw, CadLayerCheck.LayerCheckForm.SecondLayerSuffix);
				list2.AddRange(list4);
				list2.AddRange(list3);
				// Without confirmation no selection is made, and selectedIds keeps its previous
				// value. On a first run that value is null, which leads to the all-entities branch
				// below.
				if (settingsForm.IsConfirmed)
				{
					SkyGIS.o.docGetFocus();
					// All layers are hidden first and then only the included and excluded layers
					// are shown, so the prompt can only pick entities on those layers.
					HideLayers(RalvoDor.cad.图层, RalvoDor.cad.图层.名称集.ToArray<string>());
					List<string> visibleLayers = list.ToList<string>();
					visibleLayers.AddRange(list2);
					ShowLayers(RalvoDor.cad.图层, visibleLayers.ToArray());
					this.selectedIds = SkyGIS.o.e.sel.SelectObjs("选择靠近文字的多义线");
				}
			}
			List<ObjDat> list5 = new List<ObjDat>();
			List<ObjDat> list6 = new List<ObjDat>();
			// Colours are saved and overwritten only on the first run that has a selection. On a
			// refresh, savedColors is already set, so the original colours stay recorded instead
			// of the yellow and green highlight colours.
			bool trackColors = this.savedColors == null && this.selectedIds != null;
			if (this.selectedIds != null)
			{
				if (trackColors)
				{
					this.savedColors = new List<EntityBinding>();
				}
				// Each id is opened for write so its colour can be changed. Ids that yield no
				// entity are skipped.
				foreach (ObjectId id in this.selectedIds)
				{
					LayerFilterCommand.EntityLayerFilter filter = new LayerFilterCommand.EntityLayerFilter();
					filter.targetEntity = SkyGIS.o.GetEn_(id, OpenMode.ForWrite);
					if (filter.targetEntity == null)
					{
						continue;
					}
					// An entity whose layer appears in both lists counts only as included. An
					// entity whose layer appears in neither list is dropped.
					if (list.Where(new Func<string, bool>(filter.MatchesIncludedLayer)).Count<string>() != 0)
					{
						ObjDat objDat = new ObjDat(filter.targetEntity, false, true);
						if (trackColors)
						{
							// The original ColorIndex is recorded before it is overwritten, which
							// is what lets ApplyColorToEntities restore it later.
							this.savedColors.Add(new EntityBinding(GetObjectId(filter.targetEntity), filter.targetEntity.ColorIndex));
							SetEntityColor(objDat.en, LanriNex.CADColorIndex.黄);
						}
						list5.Add(objDat);
					}
					else if (list2.Where(new Func<string, bool>(filter.MatchesExcludedLayer)).Count<string>() != 0)
					{
						ObjDat objDat2 = new ObjDat(filter.targetEntity, false, true);
						if (trackColors)
						{
							this.savedColors.Add(new EntityBinding(filter.targetEntity.ObjectId, filter.targetEntity.ColorIndex));
							SetEntityColor(objDat2.en, LanriNex.CADColorIndex.绿);
						}
						list6.Add(objDat2);
					}
				}
			}
			else
			{
				// With no selection, every object on the listed layers is collected, and no
				// colours are saved or changed.
				list5 = SkyGIS.o.GetAllObjs_((string[])ToStringArray(list));
				list6 = SkyGIS.o.GetAllObjs_((string[])ToStringArray(list2));
			}
			// The lists are recreated on every run. SortObject fills them from line-type objects
			// only.
			sorter.qsx闭合 = new List<ObjDat>();
			sorter.qsx未闭合 = new List<ObjDat>();
			CadDataOps.ObjListExtensions.ForEachWithProgress(list5, "正在筛选收集线", new CadDataOps.ObjListExtensions.ObjAction(sorter.SortObject), 100, true);
			// If the checker has errors, the method stops here, so no view, buttons or error list
			// update happen for that run.
			this.boundaryChecker = new BoundaryChecker(list5, list6);
			if (this.boundaryChecker.HasErrors)
			{
				return;
			}
			// errorList is shared, so it is cleared first to drop the previous run's entries
			// before the new nodes are added.
			LanriNex.Engine.DatError.ViewCon.errorList.Clear();
			this.errorNodes = new List<LanriNex.Engine.DatError.NodeItem>();
			this.errorNodes.AddRange(this.boundaryChecker.Linker.BuildNodeItems());
			LanriNex.Engine.DatError.ViewCon.errorList.AddRange(this.errorNodes);
			LanriNex.Engine.DatError.ViewCon.isShowMsg = !((RalvoDor.记忆)GetLayerMemory()).fw1_不弹出汇总提示框;
			// The summary is built from the included count, for example 12 included entities gives
			// a format argument of 12.
			LanriNex.Engine.DatError.ViewCon.MsgText = string.Format(StringTable.StringTable.GetStringByToken(14974), list5.Count);
			// The visible set becomes the included and excluded layers plus the draw layer and
			// that name with "_z" appended.
			RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray<string>());
			List<string> list7 = new List<string>();
			list7.AddRange(list);
			list7.AddRange(list2);
			list7.Add(((RalvoDor.记忆)GetDrawLayerSettings()).zrz绘制图层);
			list7.Add((string)ConcatStrings(RalvoDor.AppHost.AppContext.zrz绘制图层, "_z"));
			ShowLayers(RalvoDor.cad.图层, list7.ToArray());
			this.drawButton = new Button();
			SetControlWidth(this.drawButton, 64);
			this.drawButton.Text = StringTable.StringTable.GetStringByToken(11772);
			this.drawButton.Click += new EventHandler(this.OnDrawButtonClick);
			this.refreshButton = new Button();
			this.refreshButton.Width = 64;
			this.refreshButton.Text = StringTable.StringTable.GetStringByToken(19606);
			this.refreshButton.Click += new EventHandler(this.OnRefreshButtonClick);
			// The window title joins the Text of a fresh LayerSelectForm with a string-table
			// entry.
			this.resultView = LanriNex.Engine.DatError.ViewCon.Show((string)ConcatStrings(new LayerSelection4.LayerSelectForm().Text, StringTable.StringTable.GetStringByToken(15144)), new Control[]
			{
				this.refreshButton,
				this.drawButton
			});
			// Subscription happens only when colours were saved. Because savedColors survives
			// refreshes, later views also offer the restore.
			if (this.savedColors != null)
			{
				this.resultView.ColorEvent += new LanriNex.Engine.DatError.ViewCon.voidPar0(sorter.RunColorCommand);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDrawButtonClick(object a, EventArgs b)
		{
			// DrawCommand is not called directly here but is passed to RunCmdT_One.
			SkyGIS.o.RunCmdT_One(new LanriNex.CmdFun(this.DrawCommand));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnRefreshButtonClick(object a, EventArgs b)
		{
			SkyGIS.o.RunCmdT_One(new LanriNex.CmdFun(this.RefreshCommand));
		}

		/// <summary>
		/// If the settings dialog is not accepted, nothing is drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawCommand(object a)
		{
			LayerSettings.LayerSettingsForm layerSettingsForm = new LayerSettings.LayerSettingsForm();
			layerSettingsForm.ShowDialog();
			if (!layerSettingsForm.accepted)
			{
				return;
			}
			RunReadWrite(new RalvoDor.TransactionHost.ReadWriteFunction(this.DrawPolygons));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawPolygons(RalvoDor.事务存取 a)
		{
			// The draw button is disabled and relabelled before drawing starts.
			this.drawButton.Enabled = false;
			this.drawButton.Text = StringTable.StringTable.GetStringByToken(79442);
			int num = 0;
			// num receives the count reported by DrawBoundaries, and empty groups are filtered
			// out. The filter delegate is created on first use and cached in a static field.
			List<List<ObjDat>> groups = this.boundaryChecker.Linker.DrawBoundaries(out num).Where(LayerFilterCommand.CachedPredicates.nonEmptyPredicate ?? (LayerFilterCommand.CachedPredicates.nonEmptyPredicate = new Func<List<ObjDat>, bool>(LayerFilterCommand.CachedPredicates.Instance.HasEntries))).ToList<List<ObjDat>>();
			int count = groups.Count;
			string text = "";
			// For example, three non-empty groups with num 20 produce a title with 3 and a summary
			// with 3 and 20.
			if (groups.Count != 0)
			{
				string title = (string)FormatString("多面：{0}条,", CountGroups(groups));
				string itemFormat = StringTable.StringTable.GetStringByToken(79526);
				string summary = string.Format(StringTable.StringTable.GetStringByToken(79598), count, num);
				// When zrz绘制多面 is false, the alternate string-table formats replace the title,
				// item and summary texts.
				if (!((RalvoDor.记忆)GetDrawLayerSettings()).zrz绘制多面)
				{
					title = (string)FormatString("多面：{0},", groups.Count);
					itemFormat = StringTable.StringTable.GetStringByToken(79744);
					summary = string.Format(StringTable.StringTable.GetStringByToken(79848), count, num);
				}
				LanriNex.Engine.DatError.NodeItem parentNode = new LanriNex.Engine.DatError.NodeItem(title, true, false, false);
				parentNode.isOK = true;
				parentNode.isError = false;
				parentNode.SetFontColor(GetDarkGreen());
				// Child labels are numbered from 1. For example, a second group of 4 objects is
				// formatted with 2 and 4.
				int num2 = 1;
				foreach (List<ObjDat> group in groups)
				{
					new LanriNex.Engine.DatError.NodeItem(group, parentNode, string.Format(itemFormat, num2, group.Count), true).SetFontColor(System.Drawing.Color.DarkGreen);
					num2++;
				}
				TreeNode node = parentNode.GetNode();
				// The parent node is inserted at index 0, so the latest result sits at the top of
				// the tree. Its first child is then selected.
				InsertTreeNode(this.resultView.skyTree1.Nodes, 0, node);
				node.Expand();
				SelectTreeNode(this.resultView.skyTree1, GetTreeNodeAt(GetChildNodes(node), 0));
				text = summary;
			}
			else
			{
				// When there are no groups, the message reports only num.
				text = string.Format("共计：{0}条多义线。", num);
			}
			SkyGIS.o.e.sel.OutMsg(text);
			// The layers shown after drawing are layer_qs, layer_fw, the draw layer, the draw
			// layer with "_z", and the two suffixed forms of layer_fw.
			List<string> list = new List<string>();
			list.AddRange(RalvoDor.AppHost.AppContext.layer_qs);
			list.AddRange(((RalvoDor.记忆)GetLayerMemory()).layer_fw);
			list.Add(((RalvoDor.记忆)GetDrawLayerSettings()).zrz绘制图层);
			list.Add(string.Concat(RalvoDor.AppHost.AppContext.zrz绘制图层, "_z"));
			list.AddRange(CadLayerCheck.LayerCheckForm.AppendSuffix(RalvoDor.AppHost.AppContext.layer_fw, CadLayerCheck.LayerCheckForm.FirstLayerSuffix));
			list.AddRange(CadLayerCheck.LayerCheckForm.AppendSuffix(((RalvoDor.记忆)GetLayerMemory()).layer_fw, CadLayerCheck.LayerCheckForm.SecondLayerSuffix));
			RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray<string>());
			RalvoDor.cad.图层.显示(list.ToArray());
			// The button's label is set here and it is handed to SteepShowhd with a string-table
			// text.
			SetControlText(this.drawButton, "准备绘制多面");
			CoreSYS.Steep.SteepShowhd(this.drawButton, StringTable.StringTable.GetStringByToken(79978));
			ShowMessage(text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshCommand(object a)
		{
			RunReadWrite(new RalvoDor.TransactionHost.ReadWriteFunction(this.RefreshView));
		}

		/// <summary>
		/// The current view window is closed first, because the rerun builds a new view with new
		/// buttons. The rerun passes false, so no dialog is shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshView(RalvoDor.事务存取 a)
		{
			resultView.Winx.Close();
			this.RunLayerFilter(false);
		}

		/// <summary>
		/// Returns the shared AppContext object; callers cast it to 记忆.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLayerMemory()
		{
			return RalvoDor.AppHost.AppContext;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Forms.DialogResult ShowFormModal(object a)
		{
			return ((System.Windows.Forms.Form)a).ShowDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HideLayers(object a, object b)
		{
			((RalvoDor.图层管理器)a).隐藏((string[])b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowLayers(object a, object b)
		{
			((RalvoDor.图层管理器)a).显示((string[])b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToStringArray(object a)
		{
			return ((System.Collections.Generic.List<string>)a).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Autodesk.AutoCAD.DatabaseServices.ObjectId GetObjectId(object a)
		{
			return ((Autodesk.AutoCAD.DatabaseServices.DBObject)a).ObjectId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetEntityColor(object a, int b)
		{
			((Autodesk.AutoCAD.DatabaseServices.Entity)a).ColorIndex = b;
		}

		/// <summary>
		/// Returns the same AppContext object as GetLayerMemory.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDrawLayerSettings()
		{
			return RalvoDor.AppHost.AppContext;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object a, object b)
		{
			return string.Concat((string)a, (string)b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlWidth(object a, int b)
		{
			((System.Windows.Forms.Control)a).Width = b;
		}

		/// <summary>
		/// Runs the given function through TransactionHost.读写. DrawPolygons and RefreshView both go
		/// through here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunReadWrite(object a)
		{
			RalvoDor.TransactionHost.读写((RalvoDor.TransactionHost.ReadWriteFunction)a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int CountGroups(object a)
		{
			return ((System.Collections.Generic.List<System.Collections.Generic.List<ObjDat>>)a).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatString(object a, object b)
		{
			return string.Format((string)a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color GetDarkGreen()
		{
			return System.Drawing.Color.DarkGreen;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InsertTreeNode(object a, int b, object c)
		{
			((System.Windows.Forms.TreeNodeCollection)a).Insert(b, (System.Windows.Forms.TreeNode)c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChildNodes(object a)
		{
			return ((System.Windows.Forms.TreeNode)a).Nodes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTreeNodeAt(object a, int b)
		{
			return ((System.Windows.Forms.TreeNodeCollection)a)[b];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SelectTreeNode(object a, object b)
		{
			((CoreUI.SkyTree)a).SelectedNode = (System.Windows.Forms.TreeNode)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object a, object b)
		{
			((System.Windows.Forms.Control)a).Text = (string)b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static System.Windows.Forms.DialogResult ShowMessage(object a)
		{
			return System.Windows.Forms.MessageBox.Show((string)a);
		}

		/// <summary>
		/// Pairs of entity id and original colour index. It stays null until the first run with a
		/// selection, and later runs keep it.
		/// </summary>
		private List<EntityBinding> savedColors;

		/// <summary>
		/// A null value means entities are gathered by layer rather than from a selection.
		/// </summary>
		private List<Autodesk.AutoCAD.DatabaseServices.ObjectId> selectedIds;

		/// <summary>
		/// Held after RunLayerFilter so DrawPolygons can use its Linker.
		/// </summary>
		private BoundaryChecker boundaryChecker;

		/// <summary>
		/// Kept as a field so DrawPolygons can disable and relabel the button.
		/// </summary>
		private Button drawButton;

		private Button refreshButton;

		private LanriNex.Engine.DatError.ViewCon resultView;

		private List<LanriNex.Engine.DatError.NodeItem> errorNodes;

		/// <summary>
		/// Gives the ForEachWithProgress pass and the view's colour event access to per-run lists
		/// and to the owning command.
		/// </summary>
		private sealed class PolylineSorter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void SortObject(ObjDat obj)
			{
				// Objects whose CAD type is not 线 are ignored.
				if (obj.type.typeCAD != SkyGIS.Engine.CadDatOp.CadObjType.线)
				{
					return;
				}
				// Version and Z data are read before obj.ver.isClosed is checked, which is why
				// these calls come first.
				ReadVersion(obj, false);
				ReadZData(obj, false);
				if (!obj.ver.isClosed)
				{
					this.qsx未闭合.Add(obj);
				}
				else
				{
					this.qsx闭合.Add(obj);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void RunColorCommand()
			{
				// The command delegate is created once per sorter and reused on later colour
				// events.
				RunCommand(this.colorCommand ?? (this.colorCommand = new LanriNex.CmdFun(this.ApplyColorToEntities)));
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ApplyColorToEntities(object z)
			{
				// Each saved id is reopened for write and its stored Ordinal is written back as
				// ColorIndex. Ids that no longer yield an entity are skipped.
				foreach (EntityBinding binding in this.owner.savedColors)
				{
					Autodesk.AutoCAD.DatabaseServices.Entity entity = SkyGIS.o.GetEn_(binding.TargetId, OpenMode.ForWrite);
					if (entity == null)
					{
						continue;
					}
					entity.ColorIndex = binding.Ordinal;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ReadVersion(object a, bool b)
			{
				((ObjDat)a).ReadVer_(b);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void ReadZData(object a, bool b)
			{
				((ObjDat)a).ReadZD_(b);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void RunCommand(object a)
			{
				SkyGIS.o.RunCmdT_One((LanriNex.CmdFun)a);
			}

			public List<ObjDat> qsx闭合;

			public List<ObjDat> qsx未闭合;

			public LayerFilterCommand owner;

			public LanriNex.CmdFun colorCommand;
		}

		/// <summary>
		/// Exposes the current entity's layer to the Where predicates in RunLayerFilter. One
		/// instance is created per selected id.
		/// </summary>
		private sealed class EntityLayerFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public EntityLayerFilter()
			{
			}

			/// <summary>
			/// The comparison is exact and case-sensitive; both match methods compare the same way.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MatchesIncludedLayer(string t)
			{
				return StringsEqual(t, this.targetEntity.Layer);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MatchesExcludedLayer(string t)
			{
				return StringsEqual(t, this.targetEntity.Layer);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool StringsEqual(object a, object b)
			{
				// String == compares by ordinal value, so two nulls are equal and a null never
				// equals a non-null name.
				return (string)a == (string)b;
			}

			public Autodesk.AutoCAD.DatabaseServices.Entity targetEntity;
		}

		/// <summary>
		/// Holds a single shared instance and a lazily assigned static delegate for the non-empty
		/// filter in DrawPolygons.
		/// </summary>
		[Serializable]
		private sealed class CachedPredicates
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool HasEntries(System.Collections.Generic.List<ObjDat> b)
			{
				return b.Count > 0;
			}

			public static readonly LayerFilterCommand.CachedPredicates Instance = new LayerFilterCommand.CachedPredicates();

			/// <summary>
			/// This field is null until DrawPolygons first assigns it, and it is then reused on
			/// every later call.
			/// </summary>
			public static Func<System.Collections.Generic.List<ObjDat>, bool> nonEmptyPredicate;
		}
	}
}
