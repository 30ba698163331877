/*
 * Builds attribute records for parcels, boundary lines, boundary points, natural buildings and
 * logical buildings, and shows them in a bottom attribute grid tab. LoadParcelObjects can rerun
 * the topology check and layer dialog first. It then picks a source builder by matching the
 * requested field table's name against the global field registry. CollectFromSource turns each
 * wrapped source into a tag carrying cloned field items. ShowParcelAttributeTab creates the grid
 * with a callback into LoadParcelObjects and binds tab select and close handlers once, guarded by
 * a flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BuildingModel;
using RalvoDor;
using LanriNex.Engine;
using SkyGIS;
using SkyGIS.Engine;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;
using SkyGe;
using App.Grid;
using LanriNex.Engine.Exp;
using FieldData;
using LandParcels;
using BuildingFloors;
using PromptHelper;
using ParcelDrawingSettings;
using MainUI = SkyGIS.MainUI;

namespace Cadastre.Parcel
{
	/// <summary>
	/// 宗地属性数据加载
	/// </summary>
	internal partial class ParcelDataLoader
	{
		/// <summary>
		/// Supplies the wrapped source objects that CollectFromSource turns into tags; each branch
		/// of LoadParcelObjects passes a lambda that builds this list.
		/// </summary>
		public delegate List<ParcelDataSources.CadObjectWrapper> ItemSource();

		#region 静态
		/// <summary>
		/// 静态一个
		/// </summary>
		public static ParcelDataLoader Instance = new ParcelDataLoader();
		#endregion

		/// <summary>
		/// 获得宗地
		/// </summary>
		/// <param name="是否重读数据">whether</param>
		#region 方法  LoadParcelObjects(字段表 zd, List<ParcelBuilding> 权属线s)
		public List<CadLabeling.CadLabelTag> LoadParcelObjects(字段表 zd, List<ParcelBuilding> 权属线s, bool 是否重读数据 = false, bool 是否弹出图层选择界面 = true)
		{
			//刷新关联要素s objs
			List<CadLabeling.CadLabelTag> objs;
			
			//1.判断登记数据是否存在
			if (是否重读数据)
			{
				// On a reread the topology check must pass and then validate; a failed validation
				// also closes every bottom tab, and null means nothing was loaded.
				if (!new TopologyCheckForm().RunTopologyCheck(是否弹出图层选择界面, StringTable.StringTable.GetStringByToken(43170), StringTable.StringTable.GetStringByToken(43192), StringTable.StringTable.GetStringByToken(43306), true, true)) return null;
				if (!TopologyCheckForm.Instance.EnsureValidated()) { MainUI.TabOpBottom.tabView.CloseTabAll(); return null; }
				
				if (是否弹出图层选择界面)
				{
					ParcelDrawSettingsForm dlg = new ParcelDrawSettingsForm();
					// The dialog is filled from the check results; cancelling it reports a message
					// and returns null.
					dlg.LoadLists(	TopologyCheckForm.Instance.Results.PendingObjects,
									TopologyCheckForm.Instance.Results.Zones,
									TopologyCheckForm.Instance.Results.Buildings);
					dlg.ShowDialog();
					if (!dlg.isOK) { cad.sc("您取消了绘制操作。"); return null; }			
				}
			}
			// This runs even without a reread, so a first call depends on results left by an
			// earlier check.
			if (TopologyCheckForm.Instance == null || TopologyCheckForm.Instance.Results == null || TopologyCheckForm.Instance.Results.ObjectCollector == null)
			{
				cad.sc("当前图形中不存在宗地数据！");
				return null;
			}
			
			//2.宗地权属线过滤
			if (权属线s==null)权属线s = TopologyCheckForm.Instance.Results.ObjectCollector.Parcels;
			// Results are tied to the drawing they were checked on; if the open file is different,
			// nothing is loaded.
			if (TopologyCheckForm.DrawingPath != SkyGIS.o.e.sv.File) return null;

			objs = new List<CadLabeling.CadLabelTag>();
			// objs is captured by the lambda, so a failed ProcessParcels during a reread makes the
			// whole call return null.
			SkyGIS.o.ForTime(() =>
				{
					if (是否重读数据 && TopologyCheckForm.Instance.Results.ObjectCollector.ProcessParcels(false, true) == null)
					{
						objs = null;
						return;
					}
					总表 zb = AppHost.zd字段;

					// These are independent ifs; if no table name matches, objs stays an empty
					// list.
					if (zd.名称 == zb.宗地.名称)
					{
						objs = CollectFromSource(zb.宗地, () =>
							{
								List<ParcelDataSources.CadObjectWrapper> dats = new List<ParcelDataSources.CadObjectWrapper>();
								for (int i = 0; i < 权属线s.Count; i++)
								{
									var qsx = 权属线s[i];
									dats.Add(new ParcelDataSources.CadObjectWrapper(qsx, qsx.ParcelObject));
								}
								return dats;
							});
					}
					
					if (zd.名称 == zb.界址线.名称)
					{
						objs = CollectFromSource(zb.界址线, ()=> 
							{
								List<ParcelDataSources.CadObjectWrapper> dats = new List<ParcelDataSources.CadObjectWrapper>();
								for (int i = 0; i < 权属线s.Count; i++)
								{
									var qsx = 权属线s[i];	
									// One wrapper per line in each body's 四至 set, wrapping the
									// line's jzx cast to ObjDat with the parcel as source.
									qsx.ParcelObject.ForBody((bodyObj,par)=>
									{
										for(int j = 0;j<bodyObj.ver.四至.lines.Count;j++)
										{
											V3dLine line = bodyObj.ver.四至.lines[j];
											ParcelDataSources.CadObjectWrapper dat = new ParcelDataSources.CadObjectWrapper(qsx,line.jzx as ObjDat);
											dats.Add(dat);
										}																		
									});
								}
								return dats;							
							});
					}
					
					if (zd.名称 == zb.界址点.名称)
					{
						objs = CollectFromSource(zb.界址点, ()=> 
							{
								List<ParcelDataSources.CadObjectWrapper> dats = new List<ParcelDataSources.CadObjectWrapper>();
								for (int i = 0; i < 权属线s.Count; i++)
								{
									var qsx = 权属线s[i];	
									qsx.ParcelObject.ForBody((bodyObj,par)=>
									{
										for(int j = 0;j<bodyObj.ver.四至.lines.Count;j ++)
										{
											V3dLine line = bodyObj.ver.四至.lines[j];
											// Lines whose start point has an empty tem共点队列 are
											// skipped, so there can be fewer points than lines.
											if(line.p1.tem共点队列.Count == 0) continue;
											ParcelDataSources.CadObjectWrapper dat = new ParcelDataSources.CadObjectWrapper(qsx,line.jzd as ObjDat);
											dats.Add(dat);
										}		
									});
								}
								return dats;							
							});
					}
					
					if(zd.名称 == zb.自然幢.名称)
					{
						objs = CollectFromSource(zb.自然幢, ()=>
						{
							List<ParcelDataSources.CadObjectWrapper> dats = new List<ParcelDataSources.CadObjectWrapper>();
							for(int i = 0;i<权属线s.Count;i ++)
							{
								// Each building of every parcel is wrapped with itself as source
								// and its ObjData as data.
								var djds = 权属线s[i].Buildings;
								foreach (var djd in djds)
								{
									dats.Add(new ParcelDataSources.CadObjectWrapper(djd, djd.ObjData));
								}
							}								
							return dats;
						});
					}
					
					if (zd.名称 == zb.逻辑幢.名称)
					{
						objs = CollectFromSource(zb.逻辑幢, () =>
							{
								List<ParcelDataSources.CadObjectWrapper> dats = new List<ParcelDataSources.CadObjectWrapper>();
								for(int i = 0;i<权属线s.Count;i ++)
								{
									var djds = 权属线s[i].Buildings;
									foreach (var djd in djds)
									{
										// Every object returned by an entry's GetAllObjects
										// becomes its own wrapper, so one entry can yield several
										// tags.
										foreach(var d in djd.Entries)
										{
											foreach(var j in d.GetAllObjects())
											{
												dats.Add(new ParcelDataSources.CadObjectWrapper(d,j));
											}
										}
									}
								}								
								return dats;
							});
					}				
				}, StringTable.StringTable.GetStringByToken(10854), "为宗地赋值");
			
			return objs;
		}

		
		public List<CadLabeling.CadLabelTag> CollectFromSource(字段表 zd, ItemSource Fun)
		{
			var dats = Fun();

			//1.寻找要素字段集合
			var fds = new List<DataFieldItem>();
			// The field list is read and converted once, then used as templates for every tag.
			var fdsL = zd.GetFDS();
			foreach (object anFie in fdsL)
			{
				fds.Add(anFie as DataFieldItem);
			}
			
			//2.创建宗地要素	
			CoreSYS.ThreadTask<ParcelDataSources.CadObjectWrapper>.Run(
					AppHost.AppContext.sz禁用多线程,
					dats,
					fundat =>
					{
						//2.1创建要素对象
						object obj = zd.CreateObject();
						// Each wrapper gets a fresh object from CreateObject; dat.tag2 is set back
						// to the tag so the data can reach its tag.
						CadLabeling.CadLabelTag objo = new CadLabeling.CadLabelTag();							 
						objo.Context = obj;
						objo.Source = fundat.UserData;
						objo.Dat = fundat.ObjData;
						objo.TagLine = fundat.TagAsLine();
						objo.TagPoint = fundat.TagAsPoint();
						objo.Dat.tag2 = objo;
						//2.2 赋值字段集合
						foreach(var fd in fds)
						{
							// Templates are cloned per tag so tags do not share field state; each
							// clone is linked to the data, tag, context and source before
							// WriteBackValue.
							var f = fd.CloneItem();
							f.OwnerData = objo.Dat;
							f.ItemGroup = objo;
							f.TargetObject = objo.Context;
							f.Tag = objo.Source;
							objo.Fields.Add(f);
							f.WriteBackValue();
						}
						// The finished tag is stored on the wrapper's Style, and messages from the
						// run go to OutMsg.
						fundat.Style = objo;
					}, t =>
					{
						SkyGIS.o.e.sel.OutMsg(t);
					}, "创建权属要素中");
			
			
			//初始化数据结果
			List<CadLabeling.CadLabelTag> objs = new List<CadLabeling.CadLabelTag>();	
			// Results are read back in dats order, so the output follows the source order.
			foreach (var item in dats)
			{
				objs.Add(item.Style);
			}
			return objs;	
		}
		#endregion

		#region 方法  AttributeGridPanel ShowParcelAttributeTab(字段表 zd)
		/// <summary>
		/// 获得关系表界面
		/// </summary>
		public AttributeGridPanel ShowParcelAttributeTab(AttributeGridPanel con, 字段表 zd, string name = "宗地属性", bool 是否刷新zd = false, string params_s = "")
		{
			AppHost.zd字段.initName();
			bool isInit = false;
			if (con == null)
			{
				if (TopologyCheckForm.Instance != null)
				{
					// The parcel list is read when the callback runs, not when the grid is
					// created.
					con = new AttributeGridPanel((是否重读数据, 是否弹出图层选择界面) => LoadParcelObjects(zd, TopologyCheckForm.Instance.Results.ObjectCollector.Parcels, 是否重读数据, 是否弹出图层选择界面), name, AppHost.zd字典, zd, 是否刷新zd, params_s);
				}
				else
				{
					// Without a checker, null parcels make LoadParcelObjects fall back to the
					// checked parcels, and isInit suppresses the selection message.
					isInit = true;
					con = new AttributeGridPanel((是否重读数据, 是否弹出图层选择界面) => LoadParcelObjects(zd, null, 是否重读数据, 是否弹出图层选择界面), name, AppHost.zd字典, zd, 是否刷新zd, params_s);
				}
			}

			// If AddTab fails, the grid is returned without binding handlers or scheduling the
			// refresh.
			if (!MainUI.TabOpBottom.AddTab(name, con)) return con;
			// The flag keeps the handlers from being added more than once per loader.
			if (!isEventsBound)
			{
				isEventsBound = true;
				MainUI.TabOpBottom.TabCloseEvent += OnTabClose;
				MainUI.TabOpBottom.tabView.tabConX1.SelectTabEvent += OnSelectTab;
			}
			// The splitter resize, scheduled action and selection message are deferred, with 500
			// passed as the delay argument.
			SkyGIS.o.e.eve.sRun.AddFunOne(() =>
			   {
				   con.ResizeSplitter(); 
				   con.ScheduleAction(null); 
				   if (!isInit) con.ShowSelectionMessage();
			   }, 500);
			return con;
		}

		private void OnSelectTab(int a, CoreUI.TabMenu.TabPar b)
		{
			// Selecting a grid tab brings its linked right-panel tab forward.
			if (b.con is AttributeGridPanel)
			{
				var b1 = b.con as AttributeGridPanel;
				if (b1.ActiveViewState != null)
					MainUI.TabOpRight.tabView.SelectTab(b1.ActiveViewState);
			}
		}

		private bool OnTabClose(int a, CoreUI.TabMenu.TabPar b)
		{
			// Returning false cancels the close when ConfirmClose declines; otherwise the linked
			// right tab is closed and the session released, and tabs that are not grids always
			// close.
			if (b.con is AttributeGridPanel)
			{
				var b1 = b.con as AttributeGridPanel;
				if (!b1.ConfirmClose())
					return false;
				if (b1.ActiveViewState != null)
					MainUI.TabOpRight.tabView.CloseTab(b1.ActiveViewState);
				b1.ReleaseSession();
				return true;
			}
			return true;
		}

		/// <summary>
		/// 事件是否已绑定
		/// </summary>
		private bool isEventsBound;
		#endregion
	}
}
