using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LandParcels;
using SkyGIS.Engine.CadDatOp;

namespace ParcelGroups
{
	/// <summary>选出的一组宗地（导出成果包时一包里的宗地，也是宗地结构树的建树者；也写作 OFbemut1BDGdgQET6ti、StructureNodeBuilder）</summary>
	class ParcelSelection
	{
		readonly List<ParcelBuilding> parcels;

		public ParcelSelection(List<ParcelBuilding> parcels)
		{
			this.parcels = parcels;
		}

		/// <summary>
		/// 宗地结构树：每宗一个节点（右键菜单 menu），其下有多户时各户，再下各幢、各幢的建筑（主体）与附属；
		/// childMenu 为下级节点的右键菜单；withChildren 为 false 时只建宗地节点
		/// </summary>
		public List<TreeNode> BuildParcelNodes(ContextMenuStrip menu, ContextMenuStrip childMenu, bool withChildren)
		{
			var nodes = new List<TreeNode>();
			foreach (ParcelBuilding p in parcels)
			{
				var node = new TreeNode(p.ParcelObject.宗地代码 + " " + p.ParcelObject.Lab.RunScript(RalvoDor.AppHost.AppContext.sz权利人, "", false), 1, 1);
				node.Tag = p;
				node.ContextMenuStrip = menu;
				nodes.Add(node);
				if (!withChildren)
				{
					continue;
				}
				if (p.HouseholdPanel != null && p.HouseholdPanel.WorkingRoot != null && p.HouseholdPanel.WorkingRoot.Sections.Count >= 2)
				{
					foreach (Households.Household h in p.HouseholdPanel.WorkingRoot.Sections)
					{
						node.Nodes.Add(new TreeNode(h.户号 + " " + h.姓名, 2, 2) { Tag = h, ContextMenuStrip = childMenu });
					}
				}
				foreach (BuildingFloors.BuildingModel2 b in p.Buildings)
				{
					var bn = new TreeNode(b.ResolveScriptValue(), 3, 3) { Tag = b, ContextMenuStrip = childMenu };
					node.Nodes.Add(bn);
					foreach (BuildingModel.BuildingGroup g in b.Entries)
					{
						var gn = new TreeNode(g.MainBuilding.部件名称 + " " + g.MainBuilding.楼层, 4, 4) { Tag = g, ContextMenuStrip = childMenu };
						bn.Nodes.Add(gn);
						foreach (BuildingAreaReports.FloorAreaReport a in g.Annexes)
						{
							gn.Nodes.Add(new TreeNode(a.部件名称 + " " + a.楼层, 6, 6) { Tag = a, ContextMenuStrip = childMenu });
						}
					}
				}
			}
			return nodes;
		}

		/// <summary>
		/// 分户图的各幅：每户（按宗成图时每宗的每户，否则每幢的每户）一幅，幅内是该户有单元的建筑；
		/// 不按宗时再逐层分幅（合并相同层：相邻楼层的对象相同则并为一幅）。专有/公摊/剩余建筑结构决定
		/// 主体、附属、无户的建筑是否输出，纯公摊面积楼层（无专有单元的层）是否输出。bodies 收集各幅用到的对象。
		/// </summary>
		public List<List<ObjDat>> BuildHouseholdPages(bool 按宗成图, bool 合并相同层, bool 输出专有建筑结构, bool 输出公摊建筑结构, bool 输出剩余建筑结构, bool 输出纯公摊面积楼层, ref List<ObjDat> bodies)
		{
			var pages = new List<List<ObjDat>>();
			foreach (ParcelBuilding p in parcels)
			{
				if (p.HouseholdPanel == null)
				{
					p.OpenHouseholdPanel();
				}
				var households = p.HouseholdPanel.WorkingRoot != null ? p.HouseholdPanel.WorkingRoot.Sections : new List<Households.Household>();
				foreach (Households.Household h in households)
				{
					var owned = p.Buildings.Where(b => b.FindUnitsFor(h).Count > 0).ToList();
					if (按宗成图)
					{
						AddPage(pages, owned.SelectMany(b => Parts(b, 0, 输出专有建筑结构, 输出公摊建筑结构)).ToList(), ref bodies);
						continue;
					}
					foreach (BuildingFloors.BuildingModel2 b in owned)
					{
						AddFloorPages(pages, b, 合并相同层, 输出专有建筑结构, 输出公摊建筑结构, 输出纯公摊面积楼层, ref bodies);
					}
				}
				if (输出剩余建筑结构)
				{
					foreach (BuildingFloors.BuildingModel2 b in p.Buildings.Where(b => households.All(h => b.FindUnitsFor(h).Count == 0)))
					{
						AddPage(pages, Parts(b, 0, 输出专有建筑结构, 输出公摊建筑结构), ref bodies);
					}
				}
			}
			return pages;
		}

		/// <summary>分层图的各幅：按宗成图时每宗的各层，否则每幢的各层（合并相同层同上）</summary>
		public List<List<ObjDat>> BuildFloorPages(bool 按宗成图, bool 合并相同层, bool 输出专有建筑结构, bool 输出公摊建筑结构, bool 输出纯公摊面积楼层, ref List<ObjDat> bodies)
		{
			var pages = new List<List<ObjDat>>();
			foreach (ParcelBuilding p in parcels)
			{
				if (!按宗成图)
				{
					foreach (BuildingFloors.BuildingModel2 b in p.Buildings)
					{
						AddFloorPages(pages, b, 合并相同层, 输出专有建筑结构, 输出公摊建筑结构, 输出纯公摊面积楼层, ref bodies);
					}
					continue;
				}
				int low = p.Buildings.Count == 0 ? 0 : -p.Buildings.Max(b => b.地下层数);
				int high = p.Buildings.Count == 0 ? 0 : p.Buildings.Max(b => b.地上层数);
				List<ObjDat> last = null;
				for (int f = low; f <= high; f++)
				{
					if (f == 0)
					{
						continue;
					}
					var objs = p.Buildings.SelectMany(b => Parts(b, f, 输出专有建筑结构, 输出公摊建筑结构)).ToList();
					last = AddFloorPage(pages, objs, last, 合并相同层, ref bodies);
				}
			}
			return pages;
		}

		// 幢在 floor 层（0：不分层）的主体与附属
		static List<ObjDat> Parts(BuildingFloors.BuildingModel2 b, int floor, bool 主体, bool 附属)
		{
			var objs = new List<ObjDat>();
			foreach (BuildingModel.BuildingGroup g in b.Entries)
			{
				if (主体 && (floor == 0 || g.MainBuilding.IsFloorInRange(floor)))
				{
					objs.Add(g.MainBuilding.BuildingObject);
				}
				if (附属)
				{
					objs.AddRange(g.Annexes.Where(a => floor == 0 || a.IsExistingFloor(floor)).Select(a => a.SourceObj));
				}
			}
			return objs;
		}

		static void AddFloorPages(List<List<ObjDat>> pages, BuildingFloors.BuildingModel2 b, bool 合并相同层, bool 主体, bool 附属, bool 纯公摊层, ref List<ObjDat> bodies)
		{
			List<ObjDat> last = null;
			for (int f = -b.地下层数; f <= b.地上层数; f++)
			{
				if (f == 0)
				{
					continue;
				}
				var objs = Parts(b, f, 主体, 附属);
				// 纯公摊面积楼层：这层只有附属（无主体）
				if (!纯公摊层 && !b.Entries.Any(g => g.MainBuilding.IsFloorInRange(f)))
				{
					continue;
				}
				last = AddFloorPage(pages, objs, last, 合并相同层, ref bodies);
			}
		}

		static List<ObjDat> AddFloorPage(List<List<ObjDat>> pages, List<ObjDat> objs, List<ObjDat> last, bool 合并相同层, ref List<ObjDat> bodies)
		{
			if (objs.Count == 0)
			{
				return last;
			}
			if (合并相同层 && last != null && last.SequenceEqual(objs))
			{
				return last;
			}
			AddPage(pages, objs, ref bodies);
			return objs;
		}

		static void AddPage(List<List<ObjDat>> pages, List<ObjDat> objs, ref List<ObjDat> bodies)
		{
			if (objs.Count == 0)
			{
				return;
			}
			pages.Add(objs);
			if (bodies == null)
			{
				bodies = new List<ObjDat>();
			}
			foreach (ObjDat o in objs)
			{
				if (!bodies.Contains(o))
				{
					bodies.Add(o);
				}
			}
		}
	}
}
