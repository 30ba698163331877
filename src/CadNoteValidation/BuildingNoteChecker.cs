using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using LanriNex.Engine.DatError;
using RalvoDor;
using SkyGIS.Engine.CadDatOp;

namespace CadNoteValidation
{
	/// <summary>房屋注记的检查：注记（结构）与层数是两个文字</summary>
	public class BuildingNoteChecker
	{
		/// <summary>
		/// 把一个复合文字（注记连着层数，如“砖3”）拆成两个：原文字留下注记，其后紧接着一个复制出的层数文字。
		/// 没有层数或没有注记的文字不动。须在事务中调用。
		/// </summary>
		public static void SplitCompositeText(ObjDat text)
		{
			DBText t = text.DBText;
			if (t == null)
			{
				return;
			}
			string s = t.TextString.Trim();
			int cut = s.Length;
			while (cut > 0 && char.IsDigit(s[cut - 1]))
			{
				cut--;
			}
			if (cut == 0 || cut == s.Length)
			{
				return;
			}
			var floor = (DBText)SkyGIS.o.CopyEntity_(t);
			t.UpgradeOpen();
			t.TextString = s.Substring(0, cut);
			floor.TextString = s.Substring(cut);
			double w = SkyGIS.o.x.TextWidth(t.TextString, t.Height) * t.WidthFactor;
			var step = new Vector3d(w * Math.Cos(t.Rotation), w * Math.Sin(t.Rotation), 0);
			floor.Position = t.Position + step;
			floor.AlignmentPoint = t.AlignmentPoint + step;
		}

		/// <summary>房屋面</summary>
		public List<ObjDat> Buildings;

		/// <summary>房屋图层上的文字</summary>
		public List<ObjDat> Texts;

		// 房屋内的注记、层数、复合文字（注记连着层数）
		Dictionary<ObjDat, List<ObjDat>> notes = new Dictionary<ObjDat, List<ObjDat>>();
		Dictionary<ObjDat, List<ObjDat>> floors = new Dictionary<ObjDat, List<ObjDat>>();
		Dictionary<ObjDat, List<ObjDat>> composites = new Dictionary<ObjDat, List<ObjDat>>();
		List<ObjDat> unparented = new List<ObjDat>();

		/// <summary>
		/// 取房屋所在图层上的文字，把每个文字挂到包含它（取文字包围盒中心）的房屋下（关系名同 SyncLabelText 所读），
		/// 并按文字分成注记、层数（纯数字）和复合文字（注记后接层数，如“砖3”）。
		/// </summary>
		public BuildingNoteChecker(List<ObjDat> buildings)
		{
			Buildings = buildings;
			string[] layers = buildings.Select(b => b.layerName).Where(l => l != "").Distinct().ToArray();
			Texts = layers.Length == 0 ? new List<ObjDat>() : SkyGIS.o.GetAllObjs_(layers).Where(t => t.type.typeCAD == CadObjType.文本).ToList();
			string relation = StringTable.StringTable.GetStringByToken(16684);
			foreach (ObjDat b in buildings)
			{
				b.ReadZD_(false);
				b.body.GetObjRef(relation).objs = new List<ObjDat>();
				notes[b] = new List<ObjDat>();
				floors[b] = new List<ObjDat>();
				composites[b] = new List<ObjDat>();
			}
			foreach (ObjDat t in Texts)
			{
				bool inside = false;
				foreach (ObjDat b in buildings)
				{
					if (!b.ver.点是否在多边形内(t.ver.box.CenV3d))
					{
						continue;
					}
					inside = true;
					b.body.Add(relation, t);
					string note, floor;
					Split(t.DBTextString, out note, out floor);
					if (note != "" && floor != "")
					{
						composites[b].Add(t);
					}
					else if (floor != "")
					{
						floors[b].Add(t);
					}
					else
					{
						notes[b].Add(t);
					}
				}
				if (!inside)
				{
					unparented.Add(t);
				}
			}
		}

		// 文字拆成注记和末尾的层数（纯数字），如“砖3”为“砖”和“3”
		static void Split(string text, out string note, out string floor)
		{
			string s = (text ?? "").Trim();
			int cut = s.Length;
			while (cut > 0 && char.IsDigit(s[cut - 1]))
			{
				cut--;
			}
			note = s.Substring(0, cut).Trim();
			floor = s.Substring(cut);
		}

		// 房屋的全部注记文字（单独的与复合文字中的）
		List<string> NoteTexts(ObjDat b)
		{
			List<string> r = new List<string>();
			foreach (ObjDat t in notes[b].Concat(composites[b]))
			{
				string note, floor;
				Split(t.DBTextString, out note, out floor);
				r.Add(note);
			}
			return r;
		}

		// 房屋的全部层数文字（单独的与复合文字中的）
		List<string> FloorTexts(ObjDat b)
		{
			List<string> r = new List<string>();
			foreach (ObjDat t in floors[b].Concat(composites[b]))
			{
				string note, floor;
				Split(t.DBTextString, out note, out floor);
				r.Add(floor);
			}
			return r;
		}

		static jzw建筑物 TypeOf(ObjDat b)
		{
			return b.zd.CASS码_完整 == "" ? null : AppHost.AppContext.jz建筑.Get取建筑物(b.zd.CASS码_完整);
		}

		static string Describe(ObjDat b)
		{
			return AppHost.AppContext.jz建筑.Get建筑物描述(b.zd.CASS码_完整);
		}

		// 逐个房屋，符合条件的挂一个子节点
		NodeItem BuildingNode(string title, bool isError, Func<ObjDat, string> text)
		{
			NodeItem root = new NodeItem(title, isError, !isError, false);
			foreach (ObjDat b in Buildings)
			{
				string s = text(b);
				if (s != null)
				{
					new NodeItem(b, root, s, true);
				}
			}
			return root;
		}

		/// <summary>编码为空或不在建筑物库中的房屋：注记无从核对</summary>
		public NodeItem BuildFailedNode()
		{
			return BuildingNode("编码为空或不在建筑物库中的房屋", true, b => TypeOf(b) == null ? Describe(b) : null);
		}

		/// <summary>不在任何房屋内的注记文字</summary>
		public NodeItem BuildUnparentedNode()
		{
			NodeItem root = new NodeItem("不在房屋内的注记", true, false, false);
			foreach (ObjDat t in unparented)
			{
				new NodeItem(t, root, t.DBTextString, true);
			}
			return root;
		}

		/// <summary>内部没有任何文字的房屋</summary>
		public NodeItem BuildUnlabeledNode()
		{
			return BuildingNode("没有注记的房屋", true, b => notes[b].Count + floors[b].Count + composites[b].Count == 0 ? Describe(b) : null);
		}

		/// <summary>注记不是建筑物库中任何一类的注记文本</summary>
		public NodeItem BuildUnmatchedTextNode()
		{
			NodeItem root = new NodeItem("注记不是建筑物库中的注记文本", true, false, false);
			foreach (ObjDat b in Buildings)
			{
				foreach (ObjDat t in notes[b].Concat(composites[b]))
				{
					string note, floor;
					Split(t.DBTextString, out note, out floor);
					if (AppHost.AppContext.jz建筑.zjqdx注记取对象(note) == null)
					{
						new NodeItem(t, root, t.DBTextString, true) { flyObjs = new List<ObjDat> { b } };
					}
				}
			}
			return root;
		}

		/// <summary>有多个注记的房屋</summary>
		public NodeItem BuildMultiNoteNode()
		{
			return BuildingNode("有多个注记的房屋", true, b => NoteTexts(b).Count > 1 ? string.Join("、", NoteTexts(b)) : null);
		}

		/// <summary>有多个层数的房屋</summary>
		public NodeItem BuildMultiFloorNode()
		{
			return BuildingNode("有多个层数的房屋", true, b => FloorTexts(b).Count > 1 ? string.Join("、", FloorTexts(b)) : null);
		}

		/// <summary>有层数、没有注记的房屋（其建筑物类有注记文本时）</summary>
		public NodeItem BuildMissingNoteNode()
		{
			return BuildingNode("缺少注记的房屋", true, b =>
			{
				jzw建筑物 w = TypeOf(b);
				return FloorTexts(b).Count != 0 && NoteTexts(b).Count == 0 && w != null && (w.zjwb注记文本 ?? "") != "" ? Describe(b) : null;
			});
		}

		/// <summary>有注记、没有层数的房屋（房屋类）</summary>
		public NodeItem BuildMissingFloorNode()
		{
			return BuildingNode("缺少层数的房屋", true, b =>
			{
				jzw建筑物 w = TypeOf(b);
				return NoteTexts(b).Count != 0 && FloorTexts(b).Count == 0 && w != null && w.lx类型 == jzwType.房屋 ? Describe(b) : null;
			});
		}

		/// <summary>唯一的注记与房屋编码的注记文本不符</summary>
		public NodeItem BuildCodeMismatchNode()
		{
			return BuildingNode("注记与房屋编码不符", true, b =>
			{
				jzw建筑物 w = TypeOf(b);
				List<string> n = NoteTexts(b);
				if (w == null || n.Count != 1 || n[0] == (w.zjwb注记文本 ?? "") || AppHost.AppContext.jz建筑.zjqdx注记取对象(n[0]) == null)
				{
					return null;
				}
				return string.Format("{0}：注记“{1}”，编码应为“{2}”", Describe(b), n[0], w.zjwb注记文本);
			});
		}

		/// <summary>唯一的层数与房屋编码中的楼层数不符</summary>
		public NodeItem BuildFloorMismatchNode()
		{
			return BuildingNode("层数与房屋编码的楼层数不符", true, b =>
			{
				List<string> f = FloorTexts(b);
				if (f.Count != 1 || b.zd.CASS码楼层 == "" || f[0].TrimStart('0') == b.zd.CASS码楼层.TrimStart('0'))
				{
					return null;
				}
				return string.Format("{0}：层数“{1}”，编码中为“{2}”", Describe(b), f[0], b.zd.CASS码楼层);
			});
		}

		/// <summary>只有注记、不计层数的建筑物（非房屋类）</summary>
		public NodeItem BuildSingleNoteNode()
		{
			return BuildingNode("只有注记的附属建筑", false, b =>
			{
				jzw建筑物 w = TypeOf(b);
				return NoteTexts(b).Count != 0 && FloorTexts(b).Count == 0 && w != null && w.lx类型 != jzwType.房屋 ? Describe(b) : null;
			});
		}

		/// <summary>只有层数、其建筑物类没有注记文本的房屋</summary>
		public NodeItem BuildSingleFloorNode()
		{
			return BuildingNode("只有层数的房屋", false, b =>
			{
				jzw建筑物 w = TypeOf(b);
				return FloorTexts(b).Count != 0 && NoteTexts(b).Count == 0 && w != null && (w.zjwb注记文本 ?? "") == "" ? Describe(b) : null;
			});
		}

		/// <summary>注记连着层数的复合文字；修复时拆成注记、层数两个文字（SplitCompositeText）</summary>
		public NodeItem BuildCompositeTextNode()
		{
			NodeItem root = new NodeItem("注记与层数连在一起的文字", true, false, true);
			foreach (ObjDat b in Buildings)
			{
				foreach (ObjDat t in composites[b])
				{
					new NodeItem(t, root, t.DBTextString, true) { flyObjs = new List<ObjDat> { b } };
					if (!root.tagObjs.Contains(t))
					{
						root.tagObjs.Add(t);
					}
				}
			}
			root.XFcode = SplitCompositeText;
			return root;
		}
	}
}
