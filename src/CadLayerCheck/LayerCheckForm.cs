/*
 * Runs a layer check on CAD drawing objects and shows the results as a tree of nodes in a shared
 * error view. ExecuteLayerCheck builds the checked layer names from AppContext.layer_fw plus two
 * suffixed variants. It collects objects from a selection or from all visible layers and splits
 * them by whether their layer is in AppContext.layer_qs. It then groups polygons, builds an
 * ObjDatClassifier and publishes its node trees to ViewCon.errorList. The classifier, selection
 * and saved colours are kept in fields, so later refresh, backup, trim and colour-restore actions
 * act on the most recent run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CadLayerCheck
{
	internal class LayerCheckForm
	{
		/// <summary>
		/// Result of the last run that passed both group checks. It is reused on a refresh to carry
		/// its objects back into the selection, and read by BackupLayers and TrimSelectedHouse.
		/// </summary>
		private CadBuildingGrouping.ObjDatClassifier classifier;
		public static string FirstLayerSuffix;
		public static string SecondLayerSuffix;
		public static string ReservedLayerSuffix;
		/// <summary>
		/// Original colour index of each selected entity, filled only on the first run that has a
		/// selection, so a refresh never overwrites the colours first saved.
		/// </summary>
		List<CadAnnotations.EntityBinding> savedColors;
		/// <summary>
		/// Kept across runs; a non-interactive refresh reuses it instead of prompting again, and it
		/// only grows.
		/// </summary>
		List<Autodesk.AutoCAD.DatabaseServices.ObjectId> selectedIds;
		List<string> layerNames;
		List<string> extraLayerNames;
		Button backupButton;
		Button runButton;
		Button refreshButton;
		Button trimButton;
		LanriNex.Engine.DatError.ViewCon view;
		string title;

		/// <summary>
		/// Collects the layer of every object, removes duplicates keyed on the whole name, then
		/// appends the token-3380 separator and the suffix. Objects on layers A, A, B give two
		/// entries, A+sep+suffix and B+sep+suffix.
		/// </summary>
		public static List<string> BuildLayerNames(List<SkyGIS.Engine.CadDatOp.ObjDat> objs, string suffix)
		{
			var layers = new List<string>();
			foreach (var obj in objs)
			{
				layers.Add(obj.en.Layer);
			}
			layers = RalvoDor.DatServices.sc删除重复<string>(layers, t => t);
			for (int i = 0; i < layers.Count; i++)
			{
				layers[i] = layers[i] + StringTable.StringTable.GetStringByToken(3380) + suffix;
			}
			return layers;
		}

		/// <summary>
		/// When expand is false the same list instance is returned, not a copy.
		/// </summary>
		public static List<string> ExpandWithVariants(List<string> names, bool expand = false)
		{
			if (!expand)
			{
				return names;
			}
			// Drops names whose right-most part, as returned by jq取文本右边 for the token's length,
			// equals the token 19044, so a name never gets the variant twice.
			List<string> filtered = names.Where(t => RalvoDor.DatServices.jq取文本右边(t, StringTable.StringTable.GetStringByToken(19044).Length) != StringTable.StringTable.GetStringByToken(19044)).ToList();
			var result = new List<string>();
			// Each kept name yields a pair, the name then the name with the variant: ["A",
			// "B"+variant] becomes ["A", "A"+variant].
			foreach (var t in filtered)
			{
				result.Add(t);
				result.Add(t + StringTable.StringTable.GetStringByToken(19044));
			}
			return result;
		}

		public static List<string> AppendSuffix(List<string> names, string suffix)
		{
			var result = new List<string>();
			foreach (var t in names)
			{
				result.Add(t + StringTable.StringTable.GetStringByToken(3380) + suffix);
			}
			return result;
		}

		/// <summary>
		/// Output is three times the input length, in blocks: [A, B] gives A, B, A+sep+First,
		/// B+sep+First, A+sep+Second, B+sep+Second.
		/// </summary>
		List<string> ExpandLayerNames(List<string> names)
		{
			var result = new List<string>();
			var first = AppendSuffix(names, FirstLayerSuffix);
			var second = AppendSuffix(names, SecondLayerSuffix);
			result.AddRange(names);
			result.AddRange(first);
			result.AddRange(second);
			return result;
		}

		/// <summary>
		/// Layer name lists are built before the dialog and built again after it closes, so any
		/// change made in the dialog to layer_fw or layer_qs is used.
		/// </summary>
		public void ExecuteLayerCheck(bool interactive = true)
		{
			layerNames = ExpandWithVariants(RalvoDor.AppHost.AppContext.layer_fw.ToList(), false);
			layerNames = ExpandLayerNames(layerNames);
			List<string> ownershipLayers = RalvoDor.AppHost.AppContext.layer_qs.ToList();
			List<string> visibleLayers = new List<string>();
			visibleLayers.AddRange(ownershipLayers);
			visibleLayers.AddRange(layerNames);

			if (interactive)
			{
				var selectForm = new LayerSelection4.LayerSelectForm();
				selectForm.ShowDialog();
				if (!selectForm.isOK)
				{
					// Cancelling the dialog leaves all fields and the current view untouched.
					return;
				}
				layerNames = ExpandWithVariants(RalvoDor.AppHost.AppContext.layer_fw.ToList(), false);
				layerNames = ExpandLayerNames(layerNames);
				ownershipLayers = RalvoDor.AppHost.AppContext.layer_qs.ToList();
				visibleLayers = new List<string>();
				visibleLayers.AddRange(ownershipLayers);
				visibleLayers.AddRange(layerNames);
				if (selectForm.IsConfirmed)
				{
					// Only layers in visibleLayers are shown while the user picks, which limits
					// what can be selected.
					SkyGIS.o.docGetFocus();
					RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray());
					RalvoDor.cad.图层.显示(visibleLayers.ToArray());
					selectedIds = SkyGIS.o.e.sel.SelectObjs(StringTable.StringTable.GetStringByToken(14588));
				}
			}

			var objs = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
			var plainObjs = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
			var polygonObjs = new List<SkyGIS.Engine.CadDatOp.ObjDat>();
			// Computed before savedColors is created below, so only the first run with a selection
			// saves and recolours.
			bool trackColors = savedColors == null && selectedIds != null;
			if (selectedIds == null)
			{
				// Without a selection every object on the visible layers is read, and colours are
				// not saved.
				objs = SkyGIS.o.GetAllObjs_(visibleLayers.ToArray());
			}
			else
			{
				// On a rerun, result objects of the previous classifier that can still be opened
				// are added back, keeping the selection set free of duplicates.
				if (classifier != null)
				{
					foreach (var item in classifier.ResultObjects)
					{
						if (SkyGIS.o.GetEn_(item.en.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) == null)
						{
							continue;
						}
						if (!selectedIds.Contains(item.en.ObjectId))
						{
							selectedIds.Add(item.en.ObjectId);
						}
					}
				}
				if (trackColors)
				{
					savedColors = new List<CadAnnotations.EntityBinding>();
				}
				foreach (var id in selectedIds)
				{
					var entity = SkyGIS.o.GetEn_(id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
					if (entity == null)
					{
						continue;
					}
					// Selected entities on layers outside the expanded check list are skipped,
					// including ownership layers not also in that list.
					if (layerNames.Where(t => t == entity.Layer).Count() == 0)
					{
						continue;
					}
					var obj = new SkyGIS.Engine.CadDatOp.ObjDat(entity, false, true);
					if (trackColors)
					{
						savedColors.Add(new CadAnnotations.EntityBinding(entity.ObjectId, entity.ColorIndex));
						// Marks the entity as taken into the check; RestoreColors later writes
						// back the saved index.
						obj.en.ColorIndex = LanriNex.CADColorIndex.绿;
					}
					objs.Add(obj);
				}
			}

			foreach (var obj in objs)
			{
				obj.ReadVer_(false);
				// Objects outside layer_qs go to plainObjs; objects on a layer_qs layer are kept
				// only if their CAD type is OP_CRH, and other objects on those layers are dropped.
				if (RalvoDor.AppHost.AppContext.layer_qs.Where(t => t == obj.en.Layer).Count() == 0)
				{
					plainObjs.Add(obj);
					continue;
				}
				if (obj.type.typeCAD != SkyGIS.Engine.CadDatOp.CadObjType.OP_CRH)
				{
					continue;
				}
				polygonObjs.Add(obj);
			}

			List<SkyGIS.Engine.CadDatOp.ObjDat> polsRest;
			// plainObjs is replaced by the result of ToPols_; the rest comes back in polsRest and
			// is not used further here.
			plainObjs = LanriNex.Engine.CadDatOp.PolsOp.ToPols_(plainObjs, out polsRest, false);
			List<SkyGIS.Engine.CadDatOp.ObjDat> ungrouped;
			List<Autodesk.AutoCAD.DatabaseServices.Entity> groups = PolygonGrouping.PolygonGroupService.GroupPolygonObjects(polygonObjs, out ungrouped, false);
			int groupCount = groups.Count;
			// When confirmation fails the method returns before classifier is replaced, so actions
			// keep using the previous run's data.
			if (!PolygonGrouping.PolygonGroupService.RequestConfirmation(groups, StringTable.StringTable.GetStringByToken(3556)))
			{
				RalvoDor.cad.sc(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19290)), new object[0]);
				return;
			}
			polygonObjs = PolygonGrouping.PolygonGroupService.QueryObjDatsByIds(groups, StringTable.StringTable.GetStringByToken(3556));
			// Re-reading the groups must return one object per group; a different count aborts
			// before the classifier is built.
			if (polygonObjs.Count != groupCount)
			{
				MessageBox.Show(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19054)));
				return;
			}
			classifier = new CadBuildingGrouping.ObjDatClassifier(plainObjs, polygonObjs, true);

			// Each section is a NodeItem filled by BuildGroupedNodeItems, either grouped by name
			// or, for the suffixed sets, by typeCADcn with a label made from token 7124 and the
			// full CASS code.
			var openNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(19366), true, false, false);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(CadDataOps.ObjListExtensions.GroupByName(classifier.GetOpenObjects()), openNode, CadDataOps.ObjListExtensions.NodeKind.Normal, null, null);
			var closedNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(19376), true, false, false);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(RalvoDor.DatServices.fz分组<SkyGIS.Engine.CadDatOp.ObjDat>(classifier.GetClosedSuffixed(), t => t.type.typeCADcn), closedNode, CadDataOps.ObjListExtensions.NodeKind.Normal, t => t.type.typeCADcn, t => StringTable.StringTable.GetStringByToken(7124) + t.zd.CASS码_完整);
			var suffixNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(19442), true, false, false);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(RalvoDor.DatServices.fz分组<SkyGIS.Engine.CadDatOp.ObjDat>(classifier.GetOpenSuffixed(), t => t.type.typeCADcn), suffixNode, CadDataOps.ObjListExtensions.NodeKind.Normal, t => t.type.typeCADcn, t => StringTable.StringTable.GetStringByToken(7124) + t.zd.CASS码_完整);
			var houseErrorNode = classifier.BuildHouseErrorNode();
			var buildingNode = classifier.BuildBuildingTree();
			var pointPairNode = classifier.BuildPointPairNode();
			var resultNode = classifier.BuildResultNode();
			var errorNode = classifier.BuildErrorReport();

			// Two roots each hold sub-nodes for the classifier's object sets, built as Error
			// nodes.
			var rootNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(19510), false, true, false);
			var rootCheckNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(7012), rootNode, null, true);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(CadDataOps.ObjListExtensions.GroupByName(classifier.CalcAreaObjects), rootCheckNode, CadDataOps.ObjListExtensions.NodeKind.Error, null, null);
			var rootCodeNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(7020), rootNode, null, true);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(CadDataOps.ObjListExtensions.GroupByName(classifier.HouseObjects), rootCodeNode, CadDataOps.ObjListExtensions.NodeKind.Error, null, null);

			var layerRoot = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(19526), false, true, false);
			var layerCheckNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(7012), layerRoot, null, true);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(CadDataOps.ObjListExtensions.GroupByName(classifier.PlainAreaObjects), layerCheckNode, CadDataOps.ObjListExtensions.NodeKind.Error, null, null);
			var layerAuxNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(7020), layerRoot, null, true);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(CadDataOps.ObjListExtensions.GroupByName(classifier.AuxiliaryObjects), layerAuxNode, CadDataOps.ObjListExtensions.NodeKind.Error, null, null);
			var layerSpecialNode = new LanriNex.Engine.DatError.NodeItem(StringTable.StringTable.GetStringByToken(4474), layerRoot, null, true);
			CadDataOps.ObjListExtensions.BuildGroupedNodeItems(CadDataOps.ObjListExtensions.GroupByName(classifier.SpecialObjects), layerSpecialNode, CadDataOps.ObjListExtensions.NodeKind.Error, null, null);

			// All five sub-nodes under the two roots are marked OK after they are filled.
			rootCheckNode.isOK = rootCodeNode.isOK = layerCheckNode.isOK = layerAuxNode.isOK = layerSpecialNode.isOK = true;

			var nodes = new List<LanriNex.Engine.DatError.NodeItem> { openNode, closedNode, suffixNode, houseErrorNode, buildingNode, pointPairNode, resultNode, rootNode, layerRoot, errorNode };
			// errorList is static and is cleared first, so the view lists only this run's ten
			// nodes.
			LanriNex.Engine.DatError.ViewCon.errorList.Clear();
			LanriNex.Engine.DatError.ViewCon.errorList.AddRange(nodes);
			LanriNex.Engine.DatError.ViewCon.MsgText = string.Format(StringTable.StringTable.GetStringByToken(14974), plainObjs.Count);
			RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray());
			// layerNames is rebuilt at the start of every run, so this added name does not pile up
			// across refreshes.
			layerNames.Add(StringTable.StringTable.GetStringByToken(19542));

			RalvoDor.cad.图层.显示(visibleLayers.ToArray());
			backupButton = new Button();
			backupButton.Width = 80;
			backupButton.Text = StringTable.StringTable.GetStringByToken(19552);
			backupButton.MouseHover += OnBackupHover;
			backupButton.Click += OnBackupClick;
			runButton = new Button();
			runButton.Text = StringTable.StringTable.GetStringByToken(19580);
			runButton.BackColor = Color.DarkGreen;
			runButton.ForeColor = Color.Gold;
			runButton.Click += (sender, args) => SkyGIS.o.RunCmdT(x => { }, "", true, true);
			LanriNex.Engine.DatError.ViewCon.isShowMsg = !RalvoDor.AppHost.AppContext.fw1_不弹出汇总提示框;
			LanriNex.Engine.DatError.ViewCon.MsgText = string.Format(StringTable.StringTable.GetStringByToken(14974), plainObjs.Count);
			refreshButton = new Button();
			refreshButton.Text = StringTable.StringTable.GetStringByToken(19606);
			refreshButton.Width = 42;
			refreshButton.Click += OnRefreshClick;
			trimButton = new Button();
			trimButton.Text = StringTable.StringTable.GetStringByToken(19618);
			trimButton.BackColor = Color.DarkGreen;
			trimButton.ForeColor = Color.Gold;
			trimButton.Click += OnTrimClick;
			// Only the refresh and trim buttons are passed to the view; its title is the selection
			// form's Text plus token 15144.
			view = LanriNex.Engine.DatError.ViewCon.Show(new LayerSelection4.LayerSelectForm().Text + StringTable.StringTable.GetStringByToken(15144), new Control[] { refreshButton, trimButton });
			// Without saved colours there is nothing to restore, so ColorEvent is not subscribed.
			// After a refresh the handler is attached to the new view.
			if (savedColors == null)
			{
				return;
			}
			view.ColorEvent += OnColorEvent;
		}

		/// <summary>
		/// Applies name/value pairs stored in obj.tag to the object's zd data, then saves once. A
		/// tag that is null or not a ZDdat list makes it return without changes.
		/// </summary>
		private void ApplyZdItems(SkyGIS.Engine.CadDatOp.ObjDat obj)
		{
			List<SkyGIS.Engine.CadDatOp.ZDdat> items = obj.tag as List<SkyGIS.Engine.CadDatOp.ZDdat>;
			if (items == null)
			{
				return;
			}
			foreach (var item in items)
			{
				obj.zd.SetZDvalue(item.name, item.value, true, false, SkyGIS.Engine.CadDatOp.CADCode.无效无法确定);
			}
			obj.zd.SaveObjZD_();
		}

		void OnRefreshClick(object sender, EventArgs args)
		{
			// The rerun happens inside a command, through RefreshInCommand and a read-write
			// transaction.
			SkyGIS.o.RunCmdT_One(RefreshInCommand);
		}

		/// <summary>
		/// Sets the suffixes from the string table before any static member is used;
		/// ExpandLayerNames depends on the first two.
		/// </summary>
		static LayerCheckForm()
		{
			FirstLayerSuffix = StringTable.StringTable.GetStringByToken(20062);
			SecondLayerSuffix = StringTable.StringTable.GetStringByToken(19542);
			ReservedLayerSuffix = StringTable.StringTable.GetStringByToken(574);
		}

		void OnBackupHover(object sender, EventArgs args)
		{
			RalvoDor.UiHelper.qpk气泡框(backupButton, StringTable.StringTable.GetStringByToken(20074), title);
		}

		void OnBackupClick(object sender, EventArgs args)
		{
			if (RalvoDor.UiHelper.sfk是否框(StringTable.StringTable.GetStringByToken(20128), title + StringTable.StringTable.GetStringByToken(20138)))
			{
				SkyGIS.o.RunCmdT_One(BackupLayers);
			}
		}

		/// <summary>
		/// Classifier candidates are moved to a layer ending in token 20188, and area objects to
		/// the same layer without it. Removing every copy of the token before appending means "L"
		/// and "L"+token both become "L"+token.
		/// </summary>
		void BackupLayers(object state)
		{
			foreach (var obj in classifier.GetAllCandidates())
			{
				var entity = SkyGIS.o.GetEn_(obj.en.Id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
				string layer = entity.Layer.Replace(StringTable.StringTable.GetStringByToken(20188), "") + StringTable.StringTable.GetStringByToken(20188);
				// CreateLayer1_ is called for every entity, so the target layer is made ready
				// before the entity is assigned to it.
				SkyGIS.o.d.layer.CreateLayer1_(layer, StringTable.StringTable.GetStringByToken(20200), (short)LanriNex.CADColorIndex.白, true);
				entity.Layer = layer;
			}
			foreach (var obj in classifier.GetAreaObjects())
			{
				var entity = SkyGIS.o.GetEn_(obj.en.Id, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
				string layer = entity.Layer.Replace(StringTable.StringTable.GetStringByToken(20188), "");
				SkyGIS.o.d.layer.CreateLayer1_(layer, StringTable.StringTable.GetStringByToken(20222), (short)LanriNex.CADColorIndex.白, true);
				entity.Layer = layer;
			}
			// Disabled after one pass, so the move runs once per run.
			backupButton.Enabled = false;
			string msgText = StringTable.StringTable.GetStringByToken(20242);
			SkyGIS.o.e.sel.OutMsg(msgText);
			RalvoDor.UiHelper.qpk气泡框(backupButton, msgText);
		}

		void OnTrimClick(object sender, EventArgs args)
		{
			SkyGIS.o.RunCmdT(TrimSelectedHouse, "", true, true);
		}

		void TrimSelectedHouse(object state)
		{
			// The picked object is matched to a house by OldId, and only houses with at least two
			// references under token 20314 qualify. The first match wins.
			Autodesk.AutoCAD.DatabaseServices.ObjectId id = SkyGIS.o.e.sel.SelectObj(StringTable.StringTable.GetStringByToken(20274));
			bool found = false;
			List<SkyGIS.Engine.CadDatOp.ObjDat> relations = null;
			SkyGIS.Engine.CadDatOp.ObjDat house = null;
			List<SkyGIS.Engine.CadDatOp.ObjDat> stamps = null;
			foreach (var item in classifier.HouseObjects)
			{
				if (id.OldId != item.en.Id.OldId)
				{
					continue;
				}
				if (item.body.GetObjRef(StringTable.StringTable.GetStringByToken(20314)).Cout < 2)
				{
					continue;
				}
				found = true;
				house = item;
				relations = item.body.GetObjRef(StringTable.StringTable.GetStringByToken(20314)).objs;
				stamps = item.body.GetObjRef(StringTable.StringTable.GetStringByToken(20334)).objs;
				break;
			}
			if (found)
			{
				// Receives the token-20334 references, the house and its token-20314 references,
				// in that order.
				CadBuildingGrouping.ObjDatClassifier.TrimOverlapping(stamps, house, relations);
			}
			else
			{
				// Reached when the pick matches no house object or the match has fewer than two
				// references.
				SkyGIS.o.e.sel.OutMsg(StringTable.StringTable.GetStringByToken(20356));
			}
		}

		void OnColorEvent()
		{
			SkyGIS.o.RunCmdT_One(RestoreColors);
		}

		void RestoreColors(object state)
		{
			foreach (var binding in savedColors)
			{
				// Entities that can no longer be opened are skipped, and the rest get their saved
				// colour index back.
				var entity = SkyGIS.o.GetEn_(binding.TargetId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
				if (entity == null)
				{
					continue;
				}
				entity.ColorIndex = binding.Ordinal;
			}
		}

		void RefreshInCommand(object state)
		{
			RalvoDor.TransactionHost.读写(RefreshInTransaction);
		}

		void RefreshInTransaction(RalvoDor.事务存取 access)
		{
			// Detaches the handler from the button of the view being closed; ExecuteLayerCheck
			// then builds new buttons and a new view.
			refreshButton.Click -= OnRefreshClick;
			view.Winx.Close();
			// Passing false skips the dialog, so the saved selection and the previous classifier's
			// objects are checked again.
			ExecuteLayerCheck(false);
		}
	}
}
