/*
 * Builds per-floor area and naming figures for one building part, taken from a drawing object and
 * its building group. Its queries go through one AreaCalculator. That calculator is created on
 * first use from the area-coefficient text, then loaded with the main building's floor string and
 * the object's geometric area. The building record is looked up by the object's full CASS code and
 * supplies the part name and the default coefficient. Floor numbers are signed: negative numbers
 * are below ground, positive numbers are above ground, and 0 is never a valid floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSYS;
using RalvoDor;
using RalvoDor.标准;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;

namespace BuildingAreaReports
{
	class FloorAreaReport
	{
		public SkyGIS.Engine.CadDatOp.ObjDat SourceObj;
		public BuildingModel.BuildingGroup ReportContext;
		
		public FloorAreaReport(SkyGIS.Engine.CadDatOp.ObjDat sourceObj, BuildingModel.BuildingGroup reportContext)
		{
			ReportContext = reportContext;
			SourceObj = sourceObj;
		}
		
		public string 楼层
		{
			get{return ReportContext.MainBuilding.楼层;}
		}

		public string 部件名称
		{
			get
			{
				string r = "";

				SkyGIS.Engine.CadDatOp.ObjDat o = SourceObj;
				// A missing building record yields the placeholder name "无" rather than null.
				var jz = AppHost.AppContext.jz建筑.Get取建筑物(o.zd.CASS码_完整);
				if(jz != null) r = jz.mc名称;
				else r = "无";
				return r;
			}
		}
		
		public jzw建筑物 GetBuildingRecord()
		{
			jzw建筑物 r=null;
			
			SkyGIS.Engine.CadDatOp.ObjDat o=SourceObj;
			r = AppHost.AppContext.jz建筑.Get取建筑物(o.zd.CASS码_完整);
			
			if(r==null)
			{
				r = new jzw建筑物();
				r.mc名称 = "无";
				r.建筑结构 = "无";
			}
			
			return r;
		}
		public int 地下层数
		{
			get{return GetAreaCalculator().GetFloorCount(false);}
		}
		public int 地上层数
		{
			get{return GetAreaCalculator().GetFloorCount(true);}
		}
		public int 总层数
		{
			get{return (地下层数 + 地上层数);}
		}

		public int GetFloorSpan()
		{
			// Adds the below-ground and above-ground limits, so 2 basement levels and 5 upper
			// levels give 7.
			return GetLowestFloor() + GetHighestFloor();
		}

		/// <summary>
		/// 返回地下层楼层范围上限
		/// </summary>
		/// <returns></returns>
		public int GetLowestFloor()
		{
			return GetAreaCalculator().GetFloorLimit(false);
		}
		/// <summary>
		/// 返回地上层楼层范围上限
		/// </summary>
		/// <returns></returns>
		public int GetHighestFloor()
		{
			return GetAreaCalculator().GetFloorLimit(true);
		}
		
		public int GetItemCount()
		{
			return GetAreaCalculator().GetItemCount();
		}
		
		public string 面积系数
		{
			get
			{
				string r = "";
				ObjDat o = SourceObj;
				RalvoDor.jzw建筑物 jz;
							
				jz = AppHost.AppContext.jz建筑.Get取建筑物(o.zd.CASS码_完整);
				if(jz != null)
					r = jz.mjxs面积系数;
				
				// Text on the first linked fly object overrides the building record's coefficient.
				var flyobjs = o.body.GetObjRef("flyObjs").objs;
				if(flyobjs.Count > 0) r = flyobjs[0].zd.Text;
				
				return r;
			}
		}
		
		public AreaFormulas.AreaCalculator GetAreaCalculator()
		{
			// The calculator is cached, so a coefficient or floor string that changes after the
			// first call is not picked up.
			if(areaCalculator==null)
			{
				areaCalculator = new AreaFormulas.AreaCalculator(面积系数);
				areaCalculator.Load(楼层,this.SourceObj.ver.g.Area);
			}
			return areaCalculator;
		}
		
		/// <summary>
		/// 面积系数的项数（同 BuildingFloorModel.GetFloorSetSize）
		/// </summary>
		public int GetFloorSetSize()
		{
			return GetAreaCalculator().GetItemCount();
		}
		
		/// <summary>
		/// 顶面层所在的楼层；没有顶面层为 0
		/// </summary>
		public int MainFloorIndex()
		{
			List<FloorInfo> floors = GetAreaCalculator().Floors;
			// Only a top-surface formula in the last position counts, so its floor number is
			// returned; otherwise the result is 0.
			if (floors.Count == 0 || !floors[floors.Count - 1].公式.是否顶面层) return 0;
			return floors[floors.Count - 1].楼层;
		}
		
		public bool IsExistingFloor(int floor)
		{
			//只有地上和地下层才判断
			if(floor==0 || floor < -GetLowestFloor() || floor > GetHighestFloor())
				return false;
			
			return true;
		}
		
		public bool IsFloorWithinBounds(int floor)
		{
			// Same check as IsExistingFloor, but bounded by floor counts instead of floor limits.
			if(floor==0 || floor < -地下层数 || floor > 地上层数)
				return false;
			return true;
		}
		
		public double 建筑面积
		{
			get{return GetAreaCalculator().建筑面积;}
		}
		
		public double GetFootprintArea()
		{
			return GetAreaCalculator().GetFootprintArea();
		}
		
		public double 建筑占地面积
		{
			get
			{
				double rslt;

				//镂空层没有建筑占地面积
				if(GetAreaCalculator().GetFormula(1).是否镂空)
					return 0;
				
				// Takes tagDouble2 away from the shape area. If the remainder matches the
				// calculator's footprint within 0.001, the full building area is returned instead.
				// For example, 120 - 20 = 100 with a footprint of 100 returns 建筑面积.
				rslt = SourceObj.ver.g.Area - SourceObj.tagDouble2;
				
				if(Math.Abs(rslt - GetFootprintArea()) < 0.001)
					rslt = 建筑面积;
				
				return rslt;
			}
		}

		public double 图形面积			
		{
			get
			{
				return this.SourceObj.ver.g.Area;
			}
		}

		public bool IsHollowFloor(int floor)
		{
			// FindFloorRecord always returns a record, so the result comes from that record's
			// formula.
			FloorInfo lc = FindFloorRecord(floor);
			if (lc == null) return true;
			return lc.公式.是否镂空;
		}

		public FloorInfo FindFloorRecord(int floor)
		{
			FloorInfo rslt = null;
			foreach (FloorInfo item in this.GetAreaCalculator().Floors)
			{
				if (item.楼层 == floor)
				{
					rslt = item;
					break;
				}
			}
			//如果没有，则返回任意楼层
			if (rslt == null)
			{
				foreach (var item in this.GetAreaCalculator().Floors)
				{
					if(item.公式.是否为任意楼层){
						rslt = new FloorInfo()
						{
							公式 = new MJdat(item.公式.code),
							建筑面积 = item.建筑面积,
							建筑面积_原始精度 = item.建筑面积_原始精度,
							楼层 = floor,
							系数 = item.系数
						}; break;
					}
				}
			}
			// The last fallback is an empty formula with area 0 and coefficient 1, so callers
			// never receive null.
			if (rslt == null)
				return new FloorInfo()
				{
					公式 = new MJdat(""),
					建筑面积 = 0,
					建筑面积_原始精度 = 0,
					系数 = 1
				};
			return rslt;
		}
		
		public string GetFloorCode(int floor)
		{
			foreach (FloorInfo item in GetAreaCalculator().Floors)
			{
				if (item.楼层 == floor)
					return item.公式.code;
			}
			return "";
		}
		
		public string GetFloorName(int floor)
		{
			foreach (FloorInfo item in GetAreaCalculator().Floors)
			{
				if (item.楼层 == floor)
				{
					if (item.公式.name != "") return item.公式.name;
					// A floor whose formula has no name takes the part name.
					return 部件名称;
				}
			}
			return "";
		}
		
		public double GetFloorHeight(int floor)
		{
			FloorInfo la = FindFloorRecord(floor);
			if(la == null) return 0;
			return ParcelLabeling.BoundaryBuilder.RoundValue(la.公式.层高);
		}
		
		public double GetFloorArea(int floor, bool 如果没有分层楼层_以顶层为准)
		{
			//最顶层
			if(如果没有分层楼层_以顶层为准 && GetAreaCalculator().Floors.Count > 0 && GetAreaCalculator().Floors[GetAreaCalculator().Floors.Count-1].公式.是否顶面层) return GetAreaCalculator().Floors[GetAreaCalculator().Floors.Count-1].建筑面积;
			foreach(var item in GetAreaCalculator().Floors)
			{
				// Otherwise a trailing top-surface entry is never matched by floor number; only
				// ordinary entries are.
				if((item == GetAreaCalculator().Floors[GetAreaCalculator().Floors.Count-1]))
				{
					if(!item.公式.是否顶面层 && item.楼层 == floor)
						return item.建筑面积;
				}
				else if(item.楼层 == floor)
					return item.建筑面积;
			}
			
			return 0;
		}
		
		/// <summary>
		/// 一个自然间中的部件放在一行中
		/// </summary>
		/// <returns></returns>
		public string JoinComponentNames()
		{
			List<string> objs = new List<string>();
			foreach(var mj in GetAreaCalculator().Formulas)
				objs.Add(mj.取部件名称(部件名称));
			
			// Duplicates and blank names are removed before the names are joined with "；".
			objs = DatServices.sc删除重复(objs, t => t);
			objs = objs.Where(t => t.Trim() != "").ToList();
			
			return ListHelper.ListToText(objs, "；", "");
		}
		
		public List<string> GetComponentNames()
		{
			List<string> rslt = new List<string>();
			foreach(var mj in GetAreaCalculator().Formulas)
				rslt.Add(mj.取部件名称(部件名称));
			
			rslt = DatServices.sc删除重复(rslt, t => t);
			rslt = rslt.Where(t => t.Trim() != "").ToList();
			return rslt;
		}
		
	    public void FillNodeItem(LanriNex.Engine.DatError.NodeItem ndt, bool mjBianHao = false)
	    {
	        string msgdsc = "";
	        {
	            // A positive tagDouble2 adds the total area, the area less tagDouble2, and
	            // tagDouble2 itself to the node label.
	            if (SourceObj.tagDouble2 > 0)
	            {
	                msgdsc = string.Format("面积：{0:0.00}-露台面积 {1:0.00}  图形红线外：{2:0.00}"
	                    , SourceObj.ver.g.Area
	                    , SourceObj.ver.g.Area - SourceObj.tagDouble2
	                    , SourceObj.tagDouble2);
	            }
	            NodeItem ndtif = new LanriNex.Engine.DatError.NodeItem(SourceObj, ndt, 部件名称 + msgdsc, true);
	
	            // The new node links to the anchor marker's parcel object when a marker exists,
	            // and to the anchor's own object otherwise.
	            if (ReportContext.Anchor.Marker != null) ndtif.flyObjs = new System.Collections.Generic.List<ObjDat>() { ReportContext.Anchor.Marker.ParcelObject };
	            else ndtif.flyObjs = new System.Collections.Generic.List<ObjDat>() { ReportContext.Anchor.ObjData };
	            if (SourceObj.tagDouble2 > 0)
	            {
	                ndtif.SetFontColor(System.Drawing.Color.DarkOrange);
	                ndt.SetFontColor(System.Drawing.Color.DarkOrange);
	            }
				// Gray is applied after orange, so mjBianHao overrides the orange colour on both
				// nodes.
				if (mjBianHao)
				{
					ndtif.SetFontColor(System.Drawing.Color.Gray);
					ndt.SetFontColor(System.Drawing.Color.Gray);
				}
	        }
	    }
		
		public string BuildFloorRangeText()
		{
			string r = "";

			List<App.Startup2.Bootstrap2> mjs = new List<App.Startup2.Bootstrap2>();
			// Walks every floor from the deepest basement to the top and skips 0. Each floor gets
			// its formula name, or the part name when that is blank.
			for (int i = -地下层数; i <= 地上层数; i++)
			{
				if (i == 0) continue;
				MJdat mj = GetAreaCalculator().GetFormula(i);
				App.Startup2.Bootstrap2 x = new App.Startup2.Bootstrap2();
				x.Index = i;
				x.Title = mj.name;
				if (x.Title == "") x.Title = 部件名称;
				mjs.Add(x);
			}
			
			// Floors with equal titles are grouped, and each group becomes its title followed by
			// its floor ranges. For example, floors 1–3 named "住宅" give "住宅1-3".
			var groups = DatServices.fz分组<App.Startup2.Bootstrap2>(mjs, (x, y) => { return x.Title == y.Title; });
			r = "";
			
			for (int i = 0; i < groups.Count; i++)
			{
				r += groups[i][0].Title + FormatFloorRanges(groups[i]);
				if (i != groups.Count - 1)
					r += "；";
			}
			
			return r;
		}
		
		public static List<List<int>> GroupConsecutive(List<int> floors)
		{
			// The run test below expects ascending order: a value joins the current run only when
			// it is exactly one more than the run's last value.
			LinqExp.SortSky(floors, (x, y) => { return x > y; });
			List<List<int>> r = new List<List<int>>();
			
			List<int> current = new List<int>();
			
			for (int i = 0; i < floors.Count; i++)
			{
				if(current.Count == 0) current.Add(floors[i]);
				else
				{
					// Duplicates start a new run, because 2 - 1 is not 2. Runs also break across
					// the skipped floor 0, so -2, -1, 1 gives [-2,-1] and [1].
					if(floors[i]-1 == current[current.Count-1]) current.Add(floors[i]);
					else
					{
						r.Add(current);
						current = new List<int>();
						current.Add(floors[i]);
					}
				}
			}
			if(current.Count != 0) r.Add(current);
			
			return r;
		}
		
		public static string FormatFloorRanges(List<App.Startup2.Bootstrap2> items)
		{
			List<int> floors = new List<int>();
			foreach (var item in items)
			{
				floors.Add(item.Index);
			}
			
			List<List<int>> floorGroups = GroupConsecutive(floors);
			string r = "";
			for (int i = 0; i < floorGroups.Count; i++)
			{
				string msg = "";
				var group = floorGroups[i];
				// A single floor prints as itself and a run prints as first-last, so [1,2,3] and
				// [5] give "1-3；5".
				if(group.Count == 1) msg = group[0].ToString();
				else msg = string.Format("{0}-{1}", group[0], group[group.Count-1]);
				if(i != floorGroups.Count-1)
				    msg = msg + "；";
				r += msg;
			}
			
			return r;
		}

		/// <summary>
		/// Lazily created by GetAreaCalculator and shared by every area and floor query.
		/// </summary>
		AreaFormulas.AreaCalculator areaCalculator;
	}
}
