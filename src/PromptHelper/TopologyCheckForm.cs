/*
 * Runs a layer-based topology and area check on drawing objects, shows the errors in a result
 * window, and can apply fixes and run the check again. RunTopologyCheck gathers objects from the
 * configured layer lists and sorts them by layer and type into a ParcelAreaChecker. It then gives
 * a fresh GUID to later buildings that repeat an attribute value, counts the errors, and builds
 * the description and buttons for the result view. The fix and refresh buttons queue commands that
 * run inside a read-write transaction and end by calling RunTopologyCheck again. EnsureValidated
 * and ShowResultView rely on the fields that RunTopologyCheck sets, so they must come after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;

using Ck = CadAreaCheck;

using LanriNex.Engine.DatError;

using SkyGIS;
using SkyGIS.Engine.CadDatOp;

using RalvoDor;

using CadAnnotations;
using CadDataOps;
using CadLayerCheck;
using DatErrorSelection;
using LayerSelection;

using ww = SkyGIS.o;
using sel = SkyGIS.o.e.sel;

namespace PromptHelper
{
	class TopologyCheckForm{
		/// <summary>
		/// The constructor sets this static field. EnsureValidated clears it when the user does not
		/// confirm closing.
		/// </summary>
		public static TopologyCheckForm Instance;
		public static string DrawingPath = "";

		List<EntityBinding> bindings;
		List<ObjectId> objectIds;

		public Ck.ParcelAreaChecker Results;

		/// <summary>
		/// Set when RunTopologyCheck gets a non-empty tMsg, so the check runs without opening the
		/// result view. Only Refresh and ApplyFixes set it back to false.
		/// </summary>
		bool suppressView;
		/// <summary>
		/// Set to true only when a check finds zero errors. EnsureValidated then returns true
		/// without showing a dialog.
		/// </summary>
		public bool IsClean;

		public int ErrorCount;
		string checkDescription;

		ViewCon resultView;
		Button confirmButton;
		Button fixButton;
		Button refreshButton;

		public TopologyCheckForm(){
			Instance = this;
			DrawingPath = ww.e.sv.File;
		}

		/// <summary>
		/// Returns true at once if the last check was clean. Otherwise it shows the error count,
		/// reopens the result view, and returns whether the dialog reports IsClosing. When the
		/// dialog does not report IsClosing, Instance is cleared.
		/// </summary>
		public bool EnsureValidated(){
			if (IsClean) return true;
			ConfirmDialog confirmDialog = new ConfirmDialog(ErrorCount);
			confirmDialog.ShowDialog();
			Instance.ShowResultView();
			if (!confirmDialog.IsClosing) Instance = null;
			return confirmDialog.IsClosing;
		}

		//检查自然资源
		public bool RunTopologyCheck(
			bool showLayerSelect=true,
			string tMsg="",
			string firstStep="",
			string MsgOK="",
			bool farmLimitShow=true,
			bool AddZCheck=true
		){
			if (tMsg != "") suppressView = true;

			// Each list is read as a copy from AppContext. The zrz list also gets the drawing
			// layer added and is then passed through sc删除重复 with the name itself as the key.
			List<string> qsLayers = RalvoDor.AppHost.AppContext.layer_qs.ToList();
			List<string> fwLayers = LayerCheckForm.ExpandWithVariants(RalvoDor.AppHost.AppContext.layer_fw.ToList(), false);
			List<string> zrzLayers = RalvoDor.AppHost.AppContext.zrzLayers.ToList();
			zrzLayers.Add(RalvoDor.AppHost.AppContext.zrz绘制图层);
			zrzLayers = RalvoDor.DatServices.sc删除重复<string>(zrzLayers, x=>x);

			String tempMsg;
			bool needShowMsg = !(
				LayerSelectForm.CheckLayerConflicts(
					RalvoDor.AppHost.AppContext.layer_fw,
					RalvoDor.AppHost.AppContext.zrzLayers,
					RalvoDor.AppHost.AppContext.layer_qs,
					out tempMsg
				)
			);
			// If CheckLayerConflicts returns false, the layer dialog is forced open even when the
			// caller passed showLayerSelect false.
			if (needShowMsg) showLayerSelect = true;

			if (showLayerSelect){
				LayerSelectForm layerSelectForm = new LayerSelectForm(
					tMsg,firstStep,MsgOK
				);
				if (tMsg == ""){
					// The options panel is shown only when tMsg is non-empty and farmLimitShow is
					// true.
					layerSelectForm.optionsPanel.Visible = false;
				}else{
					layerSelectForm.optionsPanel.Visible = true;
					if (!farmLimitShow) layerSelectForm.optionsPanel.Visible = false;
				}
				layerSelectForm.ShowDialog();
				if (!layerSelectForm.isOK) return false;

				// The layer lists are read again from AppContext after the dialog, so they reflect
				// the settings at that point.
				qsLayers = RalvoDor.AppHost.AppContext.layer_qs.ToList();
				fwLayers = LayerCheckForm.ExpandWithVariants(RalvoDor.AppHost.AppContext.layer_fw.ToList(), false);
				zrzLayers = RalvoDor.AppHost.AppContext.zrzLayers.ToList();
				zrzLayers.Add(RalvoDor.AppHost.AppContext.zrz绘制图层);
				zrzLayers = RalvoDor.DatServices.sc删除重复<string>(zrzLayers, x=>x);
			}

			// Builds suffixed layer names from the base lists with the two LayerCheckForm
			// suffixes. Every list, base and suffixed, is merged into allLayers so one query
			// fetches all the objects.
			var fwLength = LayerCheckForm.AppendSuffix(fwLayers, LayerCheckForm.FirstLayerSuffix);
			var fwLength0 = LayerCheckForm.AppendSuffix(fwLayers, LayerCheckForm.SecondLayerSuffix);
			var qsLength = LayerCheckForm.AppendSuffix(qsLayers, LayerCheckForm.SecondLayerSuffix);
			var zrzLength = LayerCheckForm.AppendSuffix(zrzLayers, LayerCheckForm.SecondLayerSuffix);
			var fwLength2 = LayerCheckForm.AppendSuffix(fwLayers, LayerCheckForm.SecondLayerSuffix);
			var fwLength3 = LayerCheckForm.AppendSuffix(fwLayers, LayerCheckForm.FirstLayerSuffix);

			List<string> allLayers = new List<string>();
			allLayers.AddRange(qsLayers);
			allLayers.AddRange(fwLayers);
			allLayers.AddRange(zrzLayers);
			allLayers.AddRange(fwLength);
			allLayers.AddRange(fwLength0);
			allLayers.AddRange(qsLength);
			allLayers.AddRange(zrzLength);
			allLayers.AddRange(fwLength2);
			allLayers.AddRange(fwLength3);

			Results = new Ck.ParcelAreaChecker();
			Results.SourceLayerNames = fwLayers;
			Results.ExtraLayerNames = qsLayers;
			Results.ExcludedLayerNames = zrzLayers;

			// Hidden entities are made visible. A polyline goes to the collection of the first
			// list in this order that holds its layer: qs, fw, zrz, fw with the second suffix, qs
			// with that suffix, zrz with that suffix. A matched polyline is also added to
			// OverlapCandidates.
			foreach (ObjDat obj in ww.GetAllObjs_(allLayers.ToArray())){
				if (!obj.en.Visible) obj.en.Visible = true;
				bool matched = false;
				string layer = obj.en.Layer;

				if (obj.type.typeCAD == CadObjType.Polyline){
					obj.ReadVer_(false);
					if (qsLayers.Contains(layer)){
						matched = true;
						Results.PendingObjects.Add(obj);
					}else if (fwLayers.Contains(layer)){
						matched = true;
						Results.Buildings.Add(obj);
					}else if (zrzLayers.Contains(layer)){
						matched = true;
						Results.Zones.Add(obj);
					}else if (fwLength0.Contains(layer)){
						matched = true;
						Results.MergedParts.Add(obj);
					}else if (qsLength.Contains(layer)){
						matched = true;
						Results.OwnershipExtras.Add(obj);
					}else if (zrzLength.Contains(layer)){
						matched = true;
						Results.DiffObjects.Add(obj);
					}
					if (matched) Results.OverlapCandidates.Add(obj);
				}
				else if (obj.type.typeCAD == CadObjType.Line){
					// Only lines on fw layers with the first suffix count as matched. Lines on
					// plain fw layers are added to ParcelObjects but stay unmatched, so they also
					// reach ClippedObjects.
					if (fwLength.Contains(layer)){
						Results.AuxiliaryObjects.Add(obj);
						matched = true;
					}
					if (fwLayers.Contains(layer)) Results.ParcelObjects.Add(obj);
				}

				if (matched) continue;
				Results.ClippedObjects.Add(obj);
			}

			Results.RunAreaCheck();

			// If the checker still has pending changes, the method stops before any grouping,
			// counting or view setup.
			if (Results.HasPendingChanges) return false;

			Dictionary<string, LayerGroup> dqsObjects = new Dictionary<string, LayerGroup>();
			List<LayerGroup> dqsObjects1 = new List<LayerGroup>();
			// Buildings are grouped by the attribute named by token 24412; empty values are
			// skipped. The first object with a given value creates its group. Each later one adds
			// the group to dqsObjects1, so only repeated values are processed below.
			foreach (var i in Results.Buildings){
				ZDdat zd = i.zd.GetZDdat(StringTable.StringTable.GetStringByToken(24412), false);
				if (zd == null) continue;
				if (zd.value.Trim() == "") continue;

				LayerGroup dqsObj;
				if (!dqsObjects.TryGetValue(zd.value,out dqsObj)){
					dqsObj = new LayerGroup();
					dqsObj.GroupKey = zd.value;
					dqsObj.Objects.Add(i);
					dqsObjects.Add(zd.value,dqsObj);
					continue;
				}
				dqsObj.Objects.Add(i);
				dqsObjects1.Add(dqsObj);
			}

			foreach (var m in dqsObjects1){
				// Example: two buildings share a value. After sorting by ObjectId.OldId, the
				// object at index 0 keeps the value and the object at index 1 gets a new GUID,
				// which is then saved.
				CoreSYS.LinqExp.SortSky<ObjDat>(m.Objects, (x, y) => x.en.ObjectId.OldId > y.en.ObjectId.OldId);
				for (int n = 1;n < m.Objects.Count;n++){
					var item = m.Objects[n];
					item.zd.SetZDvalue(StringTable.StringTable.GetStringByToken(24412),Guid.NewGuid().ToString(),false,false,CADCode.none测试使用);
					item.zd.SaveObjZD_();
				}
			}
			ErrorCount = Results.ErrorCount();
			if (ErrorCount == 0) IsClean = true;

			if (AddZCheck) {
				RalvoDor.cad.图层.显示(allLayers.ToArray());
			}

			//错误处理部分窗口
			ViewCon.errorList.Clear();
			ViewCon.errorList.AddRange(Results.ReportNodes);
			ViewCon.isShowMsg = false;

			refreshButton = new Button();
			refreshButton.Width = 50;
			refreshButton.Text = StringTable.StringTable.GetStringByToken(31536);
			refreshButton.Click += OnRefreshClick;

			fixButton = new Button();
			fixButton.Width = 60;
			fixButton.Text = StringTable.StringTable.GetStringByToken(31550);
			TopologyCheck.TopologyCheckForm.AttachButtonTip(fixButton);
			fixButton.Click += OnFixClick;

			confirmButton = new Button();
			confirmButton.Width = 80;
			confirmButton.Text = StringTable.StringTable.GetStringByToken(31566);
			confirmButton.Click += OnConfirmClick;

			// The format string uses eight placeholders. They are filled with the fw layer list,
			// five topology tolerance settings from tp拓扑, and the zrz layer list.
			checkDescription = string.Format(("检验项目说明：检查自然资{0}范围内的图斑图型质量和自然资图斑类型是否规范，最小面积{1}㎡，距离容差{2}m，顶点重合容差{3}M，{6}米范围的{4}°以上的别角，重合点忽略{5}米范围内的共线点，检验范围为{7}中的自然资；"),CoreSYS.ListHelper.ListToText<string>(RalvoDor.AppHost.AppContext.layer_fw,"、",""),RalvoDor.AppHost.AppContext.tp拓扑.zxmj最小面积,RalvoDor.AppHost.AppContext.tp拓扑.zdjl最短距离,RalvoDor.AppHost.AppContext.tp拓扑.tprc拓扑容差,RalvoDor.AppHost.AppContext.tp拓扑.zddj最大钝角,RalvoDor.AppHost.AppContext.tp拓扑.zxrj最小锐角,RalvoDor.AppHost.AppContext.tp拓扑.jjrc夹角容差,CoreSYS.ListHelper.ListToText<string>(RalvoDor.AppHost.AppContext.zrzLayers,"、",""));

			// In suppressed mode the buttons and description are built, but no view opens. The
			// method still returns true.
			if (suppressView){
				Results.ErrorCount();
				return true;
			}

			resultView = ViewCon.Show(new LayerSelectForm("", "", "").Text + StringTable.StringTable.GetStringByToken(15144), checkDescription, new Control[]{refreshButton, fixButton});
			return true;
		}

		void ShowResultView(){
			resultView = ViewCon.Show(new LayerSelectForm("", "", "").Text + StringTable.StringTable.GetStringByToken(15144), checkDescription, new Control[]{refreshButton, fixButton});
		}

		void OnConfirmClick(object a,EventArgs b){
		}

		void OnFixClick(
			object a,
			EventArgs b
		){
			// Nothing changes unless the node selection dialog is accepted. The fix then runs as a
			// queued command.
			NodeSelectionForm group13 = new NodeSelectionForm(Results.CheckNodes);
			group13.ShowDialog();
			if (!group13.Accepted) return;

			confirmButton.Enabled = false;

			confirmButton.Text = ("确定");

			ww.RunCmdT_One(new LanriNex.CmdFun(RunFix));
		}

		void OnRefreshClick(
			object a,
			EventArgs b
		){
			// The current view is closed before the refresh command runs, because that command
			// opens a new one.
			resultView.Winx.Close();
			ww.RunCmdT_One(new LanriNex.CmdFun(RunRefresh));
		}

		void RunFix(object a){
			RalvoDor.TransactionHost.读写(new RalvoDor.TransactionHost.ReadWriteFunction(ApplyFixes));
		}

		void ApplyFixes(RalvoDor.事务存取 a){
			// RunXF runs on every node that is not null before any vertex changes are written.
			foreach (NodeItem node in Results.CheckNodes){
				if (node != null) node.RunXF();
			}

			foreach (NodeItem node in Results.CheckNodes){
				ObjListExtensions.ForEachWithProgress(
					node.tagObjs,
					StringTable.StringTable.GetStringByToken(15170),
					(obj)=>{
						if (obj.ver == null) return;
						Entity t = ww.GetEn_(obj.en.ObjectId, OpenMode.ForWrite);
						if (t == null) return;
						ObjDat vb = new ObjDat(t, true, false);
						// Stored vertices are written back only if there are at least two points.
						// A polyline with fewer points is deleted. The stored vertex data is then
						// cleared.
						if (obj.ver.ps.Count >= 2){
							vb.ver.ps = obj.ver.ps;
							vb.ver.SaveVer_();
						}
						else if (obj.type.typeCAD == CadObjType.Polyline){
							ww.DelEn_(vb.en);
						}
						obj.ver = null;
					},
					100,
					true
				);
			}

			sel.OutMsg(("请放大地图观察最新的检查结果，完成核查后，请关闭cad检查程序窗口，再点击其他菜单功能。"));

			// The click handler is removed before the view closes. The check then runs again with
			// no layer dialog and with the view shown.
			fixButton.Click -= OnFixClick;
			resultView.Winx.Close();
			suppressView = false;
			RunTopologyCheck(false,"","","",true,true);
		}
		void RunRefresh(object a){
			RalvoDor.TransactionHost.读写(new RalvoDor.TransactionHost.ReadWriteFunction(Refresh));
		}
		void Refresh(RalvoDor.事务存取 a){
			suppressView = false;
			RunTopologyCheck(false,"","","",true,true);
		}

		/// <summary>
		/// Holds the buildings that share one attribute value (GroupKey).
		/// </summary>
		class LayerGroup{
			public string GroupKey;
			public List<ObjDat> Objects;

			public LayerGroup(){
				Objects = new List<ObjDat>();
			}
		}
	}

}
