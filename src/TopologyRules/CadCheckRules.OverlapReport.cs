/*
 * Builds a tree report of topology overlap results and edits drawing entities from it.
 * BuildOverlapReport runs the state object's ResolveOverlaps over every input object, then turns
 * the gathered vsObj pieces and boundary candidates into four root nodes that share lazily built
 * context menus. ClassifyOverlap compares one object with one boundary and returns a code; it
 * appends overlap pieces to the boundary's tag list, which BuildOverlapReport reads when it groups
 * parts. ResolveTreeNode handles one selected node: it rebuilds polygons from the entity and its
 * ranges, writes copies for the pieces that touch the target, deletes the temporary and source
 * entities, then marks the node text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;
using System.Windows.Forms;
using SkyGIS.Engine;
using System.Drawing;
using RalvoDor;
using GeoAPI.Geometries;
using LanriNex.Engine.DatError;
using LanriNex.Engine;
using Strings = StringTable.StringTable;

namespace TopologyRules {
	//检查基础地质图层的相关问题（拓扑）
	internal static partial class CadCheckRules {
		//对层结构化
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static List<NodeItem> BuildOverlapReport(this List<ObjDat> objects, out List<ObjDat> errors, List<ObjDat> boundaries, string title, params string[] 包围盒) {
			// The state object carries the inputs and the accumulators; ResolveOverlaps fills idts
			// and error, which are read only after the progress pass.
			var state = new BoundaryState();
			state.包围盒 = 包围盒;
			state.Candidates = boundaries;
			errors = new List<ObjDat>();
			state.anum = 0; state.OverlapCount = 0;
			var defectNode = new NodeItem(title + Strings.GetStringByToken(16338), true, false, false);
			var overlapNode = new NodeItem(Strings.GetStringByToken(16354), true, false, false);
			var invalidNode = new NodeItem(Strings.GetStringByToken(16378), true, false, false);
			var boundaryNode = new NodeItem(Strings.GetStringByToken(16398), true, false, false);
			state.idts = new List<vsObj>();
			state.error = new List<ObjDat>();
			// This pass must finish before state.error and state.idts are used below, because the
			// loop is what fills them.
			CadDataOps.ObjListExtensions.ForEachWithProgress(objects, title + Strings.GetStringByToken(16420), new CadDataOps.ObjListExtensions.ObjAction(state.ResolveOverlaps), 100, true);

			// Each context menu is created once, on the first qualifying item, and the same
			// instance is then attached to every later node.
			ContextMenuStrip itemMenu = null;
			ToolStripMenuItem repairMenuItem = null;
			ToolStripMenuItem selectMenuItem = null;
			ToolStripMenuItem showMenuItem = null;
			ToolStripMenuItem fixMenuItem = null;
			errors = state.error;
			// The pieces are sorted with CompareAreaAscPair before nodes are built, so defect
			// children appear in that order.
			CoreSYS.LinqExp.SortSky(state.idts, new CoreSYS.LinqExp.CachedSortComparison<vsObj>(DelegateCache.Instance.CompareAreaAscPair));
			ContextMenuStrip groupMenu;
			ToolStripMenuItem selectRunMenuItem, fixAllMenuItem;
			foreach (var item in state.idts) {
				// Only pieces whose boundary has exactly one reference under this token go to
				// defectNode; boundaries with two or more are grouped under overlapNode further
				// down.
				if (item.tag_fw.par.GetObjRef(Strings.GetStringByToken(16434)).Cout == 1) {
					var handler = new MenuNodeHandler();
					string layerText = "";
					// Different layers are joined with a separator, for example "A" and "B" give
					// "A" + separator + "B"; equal layers show once.
					if (item.layer1 != item.layer2) {
						layerText = item.layer1 + Strings.GetStringByToken(3448) + item.layer2;
					} else {
						layerText = item.layer1;
					}
					string smallText = "";
					// An area below 0.01, such as 0.005, adds marker text to the label and later
					// colours the node Chocolate.
					if (item.Area < 0.01) {
						smallText = Strings.GetStringByToken(16452);
					}
					handler.Node = new NodeItem(item.vs.ToArray(), defectNode, string.Format(Strings.GetStringByToken(16472) + smallText + Strings.GetStringByToken(16504), item.Area, layerText), false, true);
					// The tag keeps the vsObj so that ResolveTreeNode can fall back to its tag_fw
					// when the node has no object.
					handler.Node.tag = item;
					if (smallText != "") {
						handler.Node.SetFontColor(Color.Chocolate);
					}

					if (itemMenu == null) {
						itemMenu = new ContextMenuStrip();
						repairMenuItem = new ToolStripMenuItem(Strings.GetStringByToken(16524));
						selectMenuItem = new ToolStripMenuItem(Strings.GetStringByToken(16544));
						showMenuItem = new ToolStripMenuItem(Strings.GetStringByToken(16564));
						fixMenuItem = new ToolStripMenuItem(Strings.GetStringByToken(15506));

						itemMenu.Items.Add(repairMenuItem);
						itemMenu.Items.Add(selectMenuItem);
						itemMenu.Items.Add(showMenuItem);
						itemMenu.Items.Add(fixMenuItem);

						fixMenuItem.Click += handler.OnFixClick;
						showMenuItem.Click += handler.OnShowClick;
						repairMenuItem.Click += handler.OnRepairClick;
						selectMenuItem.Click += handler.OnSelectClick;
					}
					handler.Node.menu = itemMenu;

					new NodeItem(item.tag_fw, handler.Node, Strings.GetStringByToken(7012), true);
				}
			}
			foreach (var item in objects) {
				// An object that has no reference under either token is listed under invalidNode.
				if (item.body.GetObjRef(Strings.GetStringByToken(7012)).Cout == 0 && item.body.GetObjRef(Strings.GetStringByToken(16576)).Cout == 0) {
					new NodeItem(item, invalidNode, true);
				}
			}
			foreach (var item in state.Candidates) {
				// A boundary that has neither reference is listed under boundaryNode.
				if (item.par.GetObjRef(Strings.GetStringByToken(15522)).Cout == 0 && item.par.GetObjRef(Strings.GetStringByToken(16434)).Cout == 0) {
					new NodeItem(item, boundaryNode, true);
				}
			}

			groupMenu = null;
			selectRunMenuItem = null;
			fixAllMenuItem = null;
			foreach (var item in state.Candidates) {
				// This relies on item.tag holding the List<vsObj> that ClassifyOverlap appends to.
				if (item.par.GetObjRef(Strings.GetStringByToken(16434)).Cout >= 2) {
					var groupHandler = new GroupNodeHandler();
					var parts = item.tag as List<vsObj>;
					// The smallest part area goes into the group label and becomes the node tag
					// that the sort at the end uses.
					double minArea = parts.Min(new Func<vsObj, double>(DelegateCache.Instance.GetVsObjArea));
					groupHandler.fwNode = new NodeItem(item, overlapNode, string.Format(Strings.GetStringByToken(16588), minArea), true);
					groupHandler.fwNode.tag = minArea;

					if (groupMenu == null) {
						groupMenu = new ContextMenuStrip();
						selectRunMenuItem = new ToolStripMenuItem(Strings.GetStringByToken(16620));
						fixAllMenuItem = new ToolStripMenuItem(Strings.GetStringByToken(15506));

						groupMenu.Items.Add(selectRunMenuItem);
						groupMenu.Items.Add(fixAllMenuItem);
						fixAllMenuItem.Click += groupHandler.OnFixAllClick;
						selectRunMenuItem.Click += groupHandler.OnSelectRunClick;
					}
					groupHandler.fwNode.menu = groupMenu;

					foreach (var part in parts) {
						string smallText = "";
						if (part.Area < 0.01) {
							smallText = Strings.GetStringByToken(16452);
						}
						var partNode = new NodeItem(part.vs, groupHandler.fwNode, string.Format(Strings.GetStringByToken(16632) + smallText, part.Area), false, true);
						if (smallText != "") {
							partNode.SetFontColor(Color.Chocolate);
						}
						// flyObjs links each part node back to its boundary object.
						partNode.flyObjs = new List<ObjDat>() { item };
					}
				}
			}
			// Overlap groups are ordered by their tag, the minimum part area, through
			// IsTagGreater.
			CoreSYS.LinqExp.SortSky(overlapNode.body, new CoreSYS.LinqExp.CachedSortComparison<NodeItem>(DelegateCache.Instance.IsTagGreater));

			return new List<NodeItem>() { defectNode, overlapNode, invalidNode, boundaryNode };
		}

		/// <summary>
		/// 返回 0-没有重叠  1-有非法图形  2-全重叠 3-部分重叠
		/// </summary>
		/// <param name="qsx"></param>
		/// <param name="fw"></param>
		/// <param name="re">重叠部分</param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int ClassifyOverlap(ObjDat qsx, ObjDat fw, out List<vsObj> re) {
			// Codes: 0 means no result, 1 means a geometry call threw, 2 means full overlap, and 3
			// means remainder pieces were recorded.
			int reR = 0;
			bool 全重叠 = false;
			List<InterDat> outs;
			IGeometry outs2 = null;
			re = new List<vsObj>();

			if (fw.ver.g == null) {
				return reR;
			}

			try {
				// If qsx wholly contains fw, the method returns 2 at once; an exception leaves the
				// flag false, sets 1 and continues.
				全重叠 = ((IGeometry)GetVersionData(qsx.ver)).Contains((IGeometry)GetVersionData(fw.ver));
			} catch (System.Exception) {
				reR = 1;
			}
			if (全重叠) {
				return 2;
			}

			outs = new List<InterDat>();
			try {
				outs2 = (IGeometry)IntersectGeometries(qsx.ver.g, fw.ver.g);
			} catch (System.Exception) {
				reR = 1;
			}
			// A null intersection, also after an exception, returns 0 or 1.
			if (outs2 == null) {
				return reR;
			}
			ObjVer.取图形结果集(fw.ver, outs2, outs, qsx.ver, fw.ver);

			foreach (var inter in outs) {
				// Only result entries whose typeInt is 3 or more are examined.
				if (inter.typeInt >= 3) {
					foreach (var part in inter.vs) {
						if (fw.ver.sfcd是否完全重叠(part.vs)) {
							return 2;
						}
						// When the intersection area equals fw's area within 1e-7, for example
						// 25.0 against 25.0, the overlap counts as full.
						var ov1 = GetGeometryArea(outs2);
						var ov2 = GetGeometryArea(fw.ver.g);
						if (Math.Abs(ov1 - ov2) < 0.0000001)
							return 2;
						// Parts at or below the topology tolerance are skipped.
						if (part.Area > AppHost.AppContext.tp拓扑.tprc拓扑容差) {
							part.layer1 = (string)GetEntityLayer(qsx.en); part.layer2 = ((Entity)GetEntity(fw)).Layer;

							try {
								// The difference is fw minus the overlap. Pieces above the
								// tolerance are simplified, linked to both objects and recorded
								// with code 3; smaller pieces give 2 unless 3 is already set. With
								// a tolerance of 0.001, pieces of 4.2 and 0.0005 record only the
								// first and return 3.
								var curxx = ((IGeometry)GetVersionData(fw.ver)).Difference(outs2);
								if (curxx != null) {
									var outs3 = new List<InterDat>();
									ObjVer.取图形结果集(qsx.ver, curxx, outs3, qsx.ver, fw.ver);

									if (outs3 != null) {
										foreach (InterDat abc in outs3) {
											foreach (var ac1 in abc.vs) {
												if (ac1.Area > AppHost.AppContext.tp拓扑.tprc拓扑容差) {
													ac1.vs = SimplifyPolyline(ac1.vs, ((RalvoDor.记忆)GetMemoryStore()).tp拓扑.tprc拓扑容差, AppHost.AppContext.tp拓扑.jjrc夹角容差, 3);
													ac1.tag_fw = fw;
													ac1.tag_qsx = qsx;
													ac1.tag_fw重叠区域_当前 = part;
													ac1.tag_fw重叠区域_全部 = outs;
													if (fw.tag == null)
														fw.tag = new List<vsObj>();
													((List<vsObj>)fw.tag).Add(ac1);
													re.Add(ac1);
													reR = 3;
												} else if (reR != 3) {
													reR = 2;
												}
											}
										}
									}
								}
							} catch (System.Exception) {
								// If the difference throws, fw's whole point list is recorded as
								// one piece with its full area, and the code is 3.
								if (fw.tag == null)
									fw.tag = new List<vsObj>();
								var ass = fw.tag as List<vsObj>;

								var aa2 = new vsObj(fw.ver.ps, fw.ver.g.Area);
								aa2.tag_fw = fw;
								aa2.tag_qsx = qsx;
								aa2.tag_fw重叠区域_当前 = part;
								aa2.tag_fw重叠区域_全部 = outs;
								ass.Add(aa2);
								re.Add(aa2);
								reR = 3;
							}
						}
					}
				}
			}

			return reR;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ResolveTreeNode(NodeItem node) {
			string L1;
			// The target comes from the node's object, or else from the tag vsObj's tag_fw.
			var 选择图形 = (ObjDat)GetNodeObject(node);
			if (选择图形 == null) {
				选择图形 = (node.tag as vsObj).tag_fw;
			}
			// If the entity cannot be opened for writing, a message is shown and nothing is
			// changed.
			Entity entity = SkyGIS.o.GetEn_(选择图形.en.ObjectId, OpenMode.ForWrite);
			if (entity == null) {
				SkyGIS.o.e.sel.OutMsg(string.Format(Strings.GetStringByToken(16706)));
				return;
			}
			var sourceObj = new ObjDat(entity, true, true);
			List<ObjDat> ranges = 选择图形.par.GetObjRef(Strings.GetStringByToken(16434)).objs;
			List<ObjDat> a1 = new List<ObjDat>();
			// Copies of the source and of each range object are passed on, then filtered by
			// HasObject.
			a1.Add(SkyGIS.o.CopyObjDat_(sourceObj));
			foreach (var range in ranges) {
				a1.Add(SkyGIS.o.CopyObjDat_(range));
			}
			a1 = a1.Where(new Func<ObjDat, bool>(DelegateCache.Instance.HasObject)).ToList();
			var dsfs = SkyGIS.AutoPolForm.TopToPol_20180728作废(a1, true, 0.01, sourceObj.en.Layer, false);
			var a3 = 0;
			foreach (var d in dsfs) {
				// Each rebuilt polygon that overlaps the target by more than 0.1 area becomes a
				// saved copy of the source entity with the label synced; a3 counts these copies.
				if (GetGeometryArea(d.ver.g.Intersection((IGeometry)GetVersionData(选择图形.ver))) > 0.1) {
					var a4 = new ObjDat((DBObject)CopyEntity(sourceObj.en), true, true) { ver = { ps = d.ver.ps } };
					SaveVersion(a4.ver);
					SyncLabelText(a4, 选择图形, true);
					a3++;
				}
			}
			// The temporary polygons are deleted whether or not any copy was made.
			foreach (var d in dsfs)
				SkyGIS.o.DelEn_(d.en);
			// With no copies the source is kept, because the method returns before the deletion
			// below.
			if (a3 == 0) {
				L1 = Strings.GetStringByToken(16654);
				RalvoDor.cad.sc(L1);
				ShowSteepMessage(L1);
				return;
			}
			DeleteEntity(GetEntity(sourceObj));

			List<ObjDat> wo = 选择图形.body.GetObjRef(Strings.GetStringByToken(16684)).objs; List<ObjDat> re = new List<ObjDat>(); List<ObjDat> re1d = new List<ObjDat>();
			// Texts are split into integer and non-integer strings, and only the first of each
			// group is deleted.
			foreach (var text in wo) {
				if (IsIntegerString(text.DBTextString))
					re1d.Add(text);
				else
					re.Add(text);
			}
			if (re.Count != 0) {
				DeleteEntityById(((DBObject)GetEntity(re[0])).ObjectId);
			}
			if (GetObjectCount(re1d) != 0) {
				SkyGIS.o.DelEn_(GetObjectId(re1d[0].en));
			}

			// The prefix is added only once, so repeated runs do not stack it.
			if (((string)GetNodeText(node.treeNode)).Contains(Strings.GetStringByToken(16692))) {
				return;
			}
			node.treeNode.Text = (string)ConcatStrings(Strings.GetStringByToken(16692), node.treeNode.Text);
		}
	}
}
