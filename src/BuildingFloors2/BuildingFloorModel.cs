/*
 * Builds a per-building floor model over an area calculator, which is created lazily from the
 * building's coefficient text, its CASS floor string and its geometry area. It answers per-floor
 * questions such as area, height, hollowness, code and name, and reports floor counts and labels.
 * It also produces part-name summaries, a building's position in a structure-ordered list, and a
 * tree node describing the building. The building record comes from the application's building
 * table by full CASS code. Any member that touches the floor set needs `BuildingObject` to be
 * assigned first.
 */
namespace BuildingFloors2
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using App.Startup2;
	using BuildingAreaReports;
	using BuildingModel;
	using CoreSYS;
	using GeoAPI.Geometries;
	using ParcelLabeling;
	using RalvoDor;
	using RalvoDor.标准;
	using LanriNex.Engine.DatError;
	using SkyGIS.Engine.CadDatOp;
	using AreaFormulas;

	internal class BuildingFloorModel
	{
		
		public ObjDat BuildingObject; //外部使用
		
		public BuildingGroup Selection; //外部使用

		/// <summary>
		/// Cached area calculator, created on first use by GetOrCreateFloorSet and never reset in
		/// this class.
		/// </summary>
		private AreaCalculator floorSet;
		
		/// <summary>
		/// With includeTop, a last entry whose formula has `是否顶面层` wins regardless of floor.
		/// Otherwise that last entry is skipped and the first entry whose `楼层` equals floor is
		/// used. Returns 0 when nothing matches.
		/// </summary>
		public double GetFloorArea(int floor, bool includeTop)
		{
			if (includeTop && GetOrCreateFloorSet().Floors.Count > 0 && GetOrCreateFloorSet().Floors[GetOrCreateFloorSet().Floors.Count - 1].公式.是否顶面层)
			{
				return GetOrCreateFloorSet().Floors[GetFloorEntryCount(GetOrCreateFloorSet().Floors) - 1].建筑面积;
			}
			foreach (FloorInfo entry in GetOrCreateFloorSet().Floors)
			{
				if (object.ReferenceEquals(entry, GetOrCreateFloorSet().Floors[GetOrCreateFloorSet().Floors.Count - 1]) && entry.公式.是否顶面层)
				{
					continue;
				}
				if (entry.楼层 == floor)
				{
					return entry.建筑面积;
				}
			}
			return 0;
		}

		/// <summary>
		/// FindFloorEntry never returns null, so an unmatched floor takes its height from the
		/// placeholder entry's formula; the value is rounded by BoundaryBuilder.RoundValue.
		/// </summary>
		public double GetFloorHeight(int floor)
		{
			FloorInfo entry = FindFloorEntry(floor);
			return entry == null ? 0 : BoundaryBuilder.RoundValue(entry.公式.层高);
		}

		/// <summary>
		/// Lookup runs in three stages: an exact `楼层` match, then a copy of the first `是否为任意楼层`
		/// entry relabelled to the requested floor, then a placeholder with area 0 and `系数` 1. The
		/// copy is a new object, so changing it leaves the set's entry untouched.
		/// </summary>
		public FloorInfo FindFloorEntry(int floor)
		{
			FloorInfo found = null;
			foreach (FloorInfo entry in GetOrCreateFloorSet().Floors)
			{
				if (entry.楼层 == floor)
				{
					found = entry;
					break;
				}
			}
			if (found == null)
			{
				foreach (FloorInfo entry in GetOrCreateFloorSet().Floors)
				{
					if (IsAnyFloorEntry(entry.公式))
					{
						found = new FloorInfo
						{
							公式 = new MJdat(entry.公式.code),
							建筑面积 = entry.建筑面积,
							建筑面积_原始精度 = entry.建筑面积_原始精度,
							楼层 = floor,
							系数 = entry.系数
						};
						break;
					}
				}
			}
			if (found == null)
			{
				return new FloorInfo
				{
					公式 = new MJdat("<不在系数表>"),
					建筑面积 = 0,
					建筑面积_原始精度 = 0,
					系数 = 1
				};
			}
			return found;
		}

		public bool IsFloorHollow(int floor)
		{
			FloorInfo entry = FindFloorEntry(floor);
			return entry == null || entry.公式.是否镂空;
		}

		/// <summary>
		/// Bounds come from GetFloorLimit, while IsFloorWithinCounts uses GetFloorCount. Floor 0 is
		/// never valid; with limits of 2 below and 5 above, -2..-1 and 1..5 pass.
		/// </summary>
		public bool IsFloorInRange(int floor)
		{
			if (floor <= CountAboveGroundLevels() && floor >= -CountBasementLevels() && floor != 0)
			{
				return true;
			}
			return false;
		}

		public bool IsFloorWithinCounts(int floor)
		{
			if (floor >= -地下层数 && floor <= 地上层数 && floor != 0)
			{
				return true;
			}
			return false;
		}

		public int GetFloorSetSize()
		{
			return CountFloorSetItems(GetOrCreateFloorSet());
		}

		/// <summary>
		/// Unlike FindFloorEntry, only exact floor matches count here; there is no `是否为任意楼层`
		/// fallback.
		/// </summary>
		public string GetFloorCode(int floor)
		{
			foreach (FloorInfo entry in GetOrCreateFloorSet().Floors)
			{
				if (entry.楼层 == floor)
				{
					return entry.公式.code;
				}
			}
			return "<不在系数表>";
		}

		/// <summary>
		/// An empty formula name falls back to `部件名称`, which queries the building table on each
		/// call; an unmatched floor gives "".
		/// </summary>
		public string GetFloorName(int floor)
		{
			foreach (FloorInfo entry in GetOrCreateFloorSet().Floors)
			{
				if (entry.楼层 == floor)
				{
					return IsNotEqualText(entry.公式.name, "") ? entry.公式.name : 部件名称;
				}
			}
			return "";
		}

		/// <summary>
		/// Walks every floor from -地下层数 to 地上层数 except 0. It titles each one with its formula name
		/// or `部件名称`, groups parts with equal titles, and joins each group's title plus its
		/// formatted floor ranges with "、". With 2 below and 3 above, floors -2, -1, 1, 2, 3 are
		/// visited.
		/// </summary>
		public string BuildPartNames()
		{
			List<Bootstrap2> parts = new List<Bootstrap2>();
			for (int floor = 0 - 地下层数; floor <= 地上层数; floor += 1)
			{
				if (floor == 0)
				{
					continue;
				}
				MJdat formula = GetOrCreateFloorSet().GetFormula(floor);
				Bootstrap2 part = new Bootstrap2();
				part.Index = floor;
				part.Title = formula.name;
				if (part.Title == "")
				{
					part.Title = 部件名称;
				}
				parts.Add(part);
			}
			List<List<Bootstrap2>> groups = DatServices.fz分组<Bootstrap2>(parts, (x, y) => x.Title == y.Title);
			String text = "";
			for (int i = 0; i < CountGroups(groups); i += 1)
			{
				List<Bootstrap2> group = groups[i];
				text += group[0].Title + FloorAreaReport.FormatFloorRanges(group);
				if (i != groups.Count - 1)
				{
					text += "、";
				}
			}
			return text;
		}

		public String 部件名称
		{
			get
			{
				// Empty when the building table has no record for the full CASS code.
				ObjDat building = BuildingObject;
				String name = "";
				jzw建筑物 record = ((记忆)GetAppInstance()).jz建筑.Get取建筑物((string)GetFullCassCode(building.zd));
				if (record != null)
				{
					name = record.mc名称;
				}
				return name;
			}
		}

		/// <summary>
		/// Same result as GetDistinctPartNames, joined with "、": names are deduplicated by their
		/// text and blank or whitespace-only ones are dropped.
		/// </summary>
		public string JoinPartNames()
		{
			List<String> names = new List<String>();
			foreach (MJdat formula in GetOrCreateFloorSet().Formulas)
			{
				names.Add((string)GetPartNameOf(formula, 部件名称));
			}
			names = DatServices.sc删除重复<String>(names, (String t) => t);
			names = names.Where((String t) => t.Trim() != "").ToList();
			return ListHelper.ListToText<String>(names, "、", "", new int[0]);
		}

		public List<String> GetDistinctPartNames()
		{
			List<String> names = GetOrCreateFloorSet().Formulas.ConvertAll<String>((MJdat t) =>
			{
				return t.取部件名称(部件名称);
			});
			names = DatServices.sc删除重复<String>(names, (String t0) =>
			{
				return t0;
			});
			names = names.FindAll((String t) => t.Trim() != "");
			return names;
		}

		/// <summary>
		/// Never returns null; a missing record becomes a new one with empty `mc名称` and `建筑结构`.
		/// </summary>
		public jzw建筑物 GetBuildingRecord()
		{
			ObjDat building = BuildingObject;
			jzw建筑物 result = new jzw建筑物();
			result.mc名称 = "";
			result.建筑结构 = "";
			jzw建筑物 found = (jzw建筑物)GetBuildingByCode(((记忆)GetAppInstance()).jz建筑, building.zd.CASS码_完整);
			if (found != null)
			{
				result = found;
			}
			return result;
		}

		public int GetBuildingCount()
		{
			return CountMatchingBuildings(GetBuildingRecord());
		}

		/// <summary>
		/// Gives the building's 1-based position among all house records, walked in the order of
		/// the default structure labels; an empty label takes whatever remains. Each record is
		/// removed once counted, so it is numbered only once. With labels A, B, "" and records A1,
		/// B1, C1, C1 gets 3. Returns 100000 when no `dm代码` matches.
		/// </summary>
		public static int CountMatchingBuildings(jzw建筑物 building)
		{
			List<jzw建筑物> remaining = AppHost.AppContext.jz建筑.fw房屋().ToList<jzw建筑物>();
			int index = 0;
			foreach (string structure in ParcelDrawingSettings.ParcelDrawSettingsForm.DefaultLabels)
			{
				List<jzw建筑物> candidates = null;
				if (structure != "")
				{
					candidates = remaining.Where(t => t.建筑结构 == structure).ToList();
				}
				else
				{
					candidates = remaining.ToList();
				}
				foreach (jzw建筑物 candidate in candidates)
				{
					index++;
					remaining.Remove(candidate);
					if (IsSameCode(candidate.dm代码, building.dm代码))
					{
						return index;
					}
				}
			}
			return 100000;
		}

		public String 楼层
		{
			get
			{
				return BuildingObject.zd.CASS码楼层;
			}
		}

		/// <summary>
		/// These two properties use GetFloorCount; CountBasementLevels and CountAboveGroundLevels
		/// use GetFloorLimit instead.
		/// </summary>
		public int 地下层数
		{
			get
			{
				return CountFloors(GetOrCreateFloorSet(), false);
			}
		}

		public int 地上层数
		{
			get
			{
				return CountFloors(GetOrCreateFloorSet(), true);
			}
		}

		public int CountBasementLevels()
		{
			return GetOrCreateFloorSet().GetFloorLimit(false);
		}

		public int CountAboveGroundLevels()
		{
			return CountFloorsFrom(GetOrCreateFloorSet(), true);
		}

		public int 总层数
		{
			get
			{
				return 地下层数 + 地上层数;
			}
		}

		public int CountAllLevels()
		{
			return CountBasementLevels() + CountAboveGroundLevels();
		}

		/// <summary>
		/// With no basement this returns only the above-ground count, for example "5"; otherwise it
		/// returns both counts in words.
		/// </summary>
		public string GetFloorRangeText()
		{
			if (地下层数 == 0)
			{
				return 地上层数.ToString();
			}
			return String.Format("地下{0}层，地上{1}层", 地下层数, 地上层数);
		}

		/// <summary>
		/// "7" gives "7层". "2.5" is read as 2 below and 5 above, with the above count printed
		/// first; parts beyond the second are ignored. The non-short-circuit &amp; runs both
		/// parses.
		/// </summary>
		public string FormatFloorLabel()
		{
			if (int.TryParse(楼层, out int floors))
			{
				return String.Concat(floors.ToString(), "层");
			}
			String[] parts = 楼层.Split(new char[] {'.'});
			if (parts.Length >= 2)
			{
				if (int.TryParse(parts[0], out int below) & int.TryParse(parts[1], out int above))
				{
					return String.Format("地上{0}层，地下{1}层", above, below);
				}
				return String.Concat("<无法在", 楼层, ">里判断出层数>");
			}
			return String.Concat("<无法在", 楼层, ">里判断出层数>");
		}

		public string 面积系数
		{
			get
			{
				ObjDat building = BuildingObject;
				return GetAreaCoefficientText(building);
			}
		}

		/// <summary>
		/// Reads the same reference list that GetAreaCoefficientText uses to override the
		/// coefficient; null when the list is empty.
		/// </summary>
		public static ObjDat GetFirstChildObject(ObjDat building)
		{
			List<ObjDat> notes = building.body.GetObjRef("FQtbkEKHCPv1iOWL8M3u").objs;
			if (notes.Count == 0)
			{
				return null;
			}
			return notes[0];
		}

		/// <summary>
		/// Starts from the record's `mjxs面积系数` and is replaced by the first referenced object's
		/// Text whenever that list is non-empty.
		/// </summary>
		public static string GetAreaCoefficientText(ObjDat building)
		{
			String str = "";
			jzw建筑物 record = (jzw建筑物)GetBuildingByCode(((记忆)GetAppInstance()).jz建筑, GetFullCassCode(building.zd));
			if (record != null)
			{
				str = record.mjxs面积系数;
			}
			List<ObjDat> notes = building.body.GetObjRef("FQtbkEKHCPv1iOWL8M3u").objs;
			if (CountObjects(notes) == 0)
			{
				return str;
			}
			str = notes[0].zd.Text;
			return str;
		}

		/// <summary>
		/// Coefficient text, floor string and geometry area are read once, so later edits to the
		/// building are not reflected in the cached set.
		/// </summary>
		public AreaCalculator GetOrCreateFloorSet()
		{
			if (floorSet == null)
			{
				floorSet = new AreaCalculator(面积系数);
				floorSet.Load(楼层, BuildingObject.ver.g.Area);
			}
			return floorSet;
		}

		public double 建筑面积
		{
			get
			{
				return GetOrCreateFloorSet().建筑面积;
			}
		}

		public double GetTotalFloorArea()
		{
			return GetFloorSetArea(GetOrCreateFloorSet());
		}

		public double 建筑占地面积
		{
			get
			{
				// Geometry area minus the `tagDouble2` adjustment; when that lies within 0.001 of
				// the set's footprint area, the set's `建筑面积` is returned instead.
				double area = ((IGeometry)GetGeometry(BuildingObject.ver)).Area - BuildingObject.tagDouble2;
				if (System.Math.Abs(area - GetTotalFloorArea()) < 0.001)
				{
					area = 建筑面积;
				}
				return area;
			}
		}

		public double 图形面积
		{
			get
			{
				return GetGeometryArea(GetGeometry(BuildingObject.ver));
			}
		}

		/// <summary>
		/// A positive `tagDouble2` appends the adjustment to the node text, for area 100 and
		/// adjustment 5 "面积调整[100-95=5]", and colours the node and its parent orange. grayed then
		/// overrides both colours with gray.
		/// </summary>
		public void AddFloorNode(NodeItem parent, bool grayed = false)
		{
			String adjustment = "";
			if (BuildingObject.tagDouble2 > 0)
			{
				adjustment += String.Format("面积调整[{0}-{1}={2}]", BuildingObject.ver.g.Area, BuildingObject.ver.g.Area - BuildingObject.tagDouble2, BuildingObject.tagDouble2);
			}
			NodeItem node = new NodeItem(BuildingObject, parent, (String)ConcatText(StringTable.StringTable.GetStringByToken(21580), adjustment), true);
			// The fly-to target is the anchor marker's parcel when a marker exists, else the
			// anchor's own object; without a Selection none is set.
			if (Selection != null && Selection.Anchor.Marker != null)
			{
				node.flyObjs = new List<ObjDat>() {Selection.Anchor.Marker.ParcelObject};
			}
			else if (Selection != null)
			{
				node.flyObjs = new List<ObjDat>() {Selection.Anchor.ObjData};
			}
			if (BuildingObject.tagDouble2 > 0)
			{
				node.SetFontColor(GetHighlightColor());
				SetNodeFontColor(parent, GetHighlightColor());
			}
			if (grayed == false)
			{
				return ;
			}
			node.SetFontColor(GetGrayColor());
			parent.SetFontColor(Color.Gray);
		}

		/// <summary>
		/// These helpers take object and cast to the concrete type, so a wrong argument type throws
		/// InvalidCastException at run time.
		/// </summary>
		internal static int GetFloorEntryCount(object list)
		{
			return ((List<FloorInfo>)list).Count;
		}

		internal static bool IsAnyFloorEntry(object formula)
		{
			return ((MJdat)formula).是否为任意楼层;
		}

		internal static int CountFloorSetItems(object set)
		{
			return ((AreaCalculator)set).GetItemCount();
		}

		internal static bool IsNotEqualText(object left, object right)
		{
			return (string)left != (string)right;
		}

		internal static object ConcatText(object left, object right)
		{
			return (string)left + (string)right;
		}

		internal static int CountGroups(object groups)
		{
			return ((List<List<Bootstrap2>>)groups).Count;
		}

		internal static object GetAppInstance()
		{
			return AppHost.AppContext;
		}

		internal static object GetFullCassCode(object fields)
		{
			return ((ObjZD)fields).CASS码_完整;
		}

		internal static object GetPartNameOf(object formula, object defaultName)
		{
			return ((MJdat)formula).取部件名称((string)defaultName);
		}

		internal static object GetBuildingByCode(object buildings, object code)
		{
			return ((jz建筑)buildings).Get取建筑物((string)code);
		}

		internal static bool IsSameCode(object left, object right)
		{
			return (string)left == (string)right;
		}

		internal static int CountFloors(object set, bool aboveGround)
		{
			return ((AreaCalculator)set).GetFloorCount(aboveGround);
		}

		internal static int CountFloorsFrom(object set, bool aboveGround)
		{
			return ((AreaCalculator)set).GetFloorLimit(aboveGround);
		}

		internal static object FormatText(object format, object first, object second)
		{
			return String.Format((string)format, first, second);
		}

		internal static object SplitText(object text, object separators)
		{
			return ((string)text).Split((char[])separators);
		}

		internal static object ConcatThree(object first, object second, object third)
		{
			return (string)first + (string)second + (string)third;
		}

		internal static int CountObjects(object objects)
		{
			return ((List<ObjDat>)objects).Count;
		}

		internal static object GetGeometry(object version)
		{
			return ((ObjVer)version).g;
		}

		internal static double GetFloorSetArea(object set)
		{
			return ((AreaCalculator)set).GetFootprintArea();
		}

		internal static double GetGeometryArea(object geometry)
		{
			return ((IGeometry)geometry).Area;
		}

		internal static object FormatFourText(object format, object first, object second, object third)
		{
			return String.Format((string)format, first, second, third);
		}

		internal static Color GetHighlightColor()
		{
			return Color.DarkOrange;
		}

		internal static void SetNodeFontColor(object node, Color color)
		{
			((NodeItem)node).SetFontColor(color);
		}

		internal static Color GetGrayColor()
		{
			return Color.Gray;
		}

		/// <summary>
		/// 主房屋 buildingObject 的楼层模型；selection 为它所在的逻辑幢组（不在幢内时为 null）
		/// </summary>
		public BuildingFloorModel(ObjDat buildingObject, BuildingGroup selection)
		{
			// Nothing is computed here; the floor set is built on first use.
			BuildingObject = buildingObject;
			Selection = selection;
		}
	}
}
