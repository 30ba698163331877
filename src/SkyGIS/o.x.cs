using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS
{
	public static partial class o
	{
		public partial class 设置
		{
			/// <summary>注记（o.x）：内容是标签脚本（字段名、[字段]、%字段%）</summary>
			public string zj单行内容 = "[编码]";
			/// <summary>多行注记各行的脚本，以 ; 隔开</summary>
			public string zj多行内容 = "[编码];[权利人]";
			public string zj分子 = "[编码]";
			public string zj分母 = "[地类]";
			public double zj字高 = 1;
			public string zj图层 = "注记";
		}

		/// <summary>注记：单行、多行、分子分母、分子分母面积。先问内容（空行用上次的），再逐个对象注记。</summary>
		public static class x
		{
			/// <summary>单行注记；任意图元为 false 时只注记闭合的面。取消时返回 false。</summary>
			public static bool zj1fun(List<ObjectId> ids, bool 任意图元)
			{
				if (!Ask("单行注记内容", ref c.zj单行内容) || !AskCommon())
				{
					return false;
				}
				return Each(ids, 任意图元, (obj, p) => Text(obj.Lab.RunScript(c.zj单行内容, "", false), p, 0)) > 0;
			}

			/// <summary>多行注记：各行自上而下，整体以对象内部点为中心</summary>
			public static bool zj1Muilfun(List<ObjectId> ids, bool 任意图元)
			{
				if (!Ask("多行注记内容(各行以 ; 隔开)", ref c.zj多行内容) || !AskCommon())
				{
					return false;
				}
				string[] lines = c.zj多行内容.Split(';');
				return Each(ids, 任意图元, (obj, p) =>
				{
					double step = c.zj字高 * 1.5;
					for (int i = 0; i < lines.Length; i++)
					{
						Text(obj.Lab.RunScript(lines[i], "", false), p, ((lines.Length - 1) / 2.0 - i) * step);
					}
				}) > 0;
			}

			/// <summary>分子分母注记：分子在分数线上，分母在下</summary>
			public static bool zj2fun(List<ObjectId> ids, bool 任意图元)
			{
				if (!AskFraction())
				{
					return false;
				}
				return Each(ids, 任意图元, (obj, p) => Fraction(obj, p)) > 0;
			}

			/// <summary>分子分母面积注记：分子分母右边注面积（两位小数）</summary>
			public static bool zj3fun(List<ObjectId> ids, bool 任意图元)
			{
				if (!AskFraction())
				{
					return false;
				}
				return Each(ids, 任意图元, (obj, p) =>
				{
					double w = Fraction(obj, p);
					string area = obj.ver.Arem.ToString("0.00");
					Text(area, new BoundaryPoint(p.x + w / 2 + c.zj字高 + TextWidth(area, c.zj字高) / 2, p.y), 0);
				}) > 0;
			}

			static bool AskFraction()
			{
				return Ask("分子内容", ref c.zj分子) && Ask("分母内容", ref c.zj分母) && AskCommon();
			}

			static bool AskCommon()
			{
				string h = c.zj字高.ToString();
				if (!Ask("字高", ref h) || !Ask("注记图层", ref c.zj图层))
				{
					return false;
				}
				if (double.TryParse(h, out double v) && v > 0)
				{
					c.zj字高 = v;
				}
				c.Save();
				return true;
			}

			// 问一个值：空行用原值，取消返回 false
			static bool Ask(string what, ref string value)
			{
				string s = e.sel.CinString(what + " <" + value + ">:", null);
				if (s == null)
				{
					return false;
				}
				if (s.Trim().Length > 0)
				{
					value = s.Trim();
				}
				return true;
			}

			// 逐个对象：读折点、字段，交给 draw（对象与注记点）；返回注记的个数
			static int Each(List<ObjectId> ids, bool 任意图元, Action<ObjDat, BoundaryPoint> draw)
			{
				int n = 0;
				foreach (ObjectId id in ids)
				{
					Entity en = GetEn_(id, OpenMode.ForRead);
					if (en == null || !任意图元 && !(en is Curve cu && cu.Closed))
					{
						continue;
					}
					var obj = new ObjDat(en, true, true);
					if (obj.ver.ps.Count == 0)
					{
						continue;
					}
					draw(obj, obj.ver.isClosed && obj.ver.ps.Count > 2 ? obj.ver.x内部最佳点 : obj.ver.box.CenV3d);
					n++;
				}
				return n;
			}

			static double Fraction(ObjDat obj, BoundaryPoint p)
			{
				return Fraction(obj.Lab.RunScript(c.zj分子, "", false), obj.Lab.RunScript(c.zj分母, "", false), p, c.zj字高, c.zj图层, null);
			}

			/// <summary>分子、分数线、分母（以 p 为中心），做出的图元加到 made；返回分数线长</summary>
			public static double Fraction(string up, string down, BoundaryPoint p, double h, string layer, List<Entity> made)
			{
				double w = Math.Max(TextWidth(up, h), TextWidth(down, h)) + h * 0.4;
				var ens = new[]
				{
					Text(up, p, h * 0.8, h, layer),
					Text(down, p, -h * 0.8, h, layer),
					ObjDat.CreatePolyline_(new List<BoundaryPoint> { new BoundaryPoint(p.x - w / 2, p.y), new BoundaryPoint(p.x + w / 2, p.y) }, 256, layer, false).en,
				};
				made?.AddRange(ens);
				return w;
			}

			/// <summary>文字宽度的估计：汉字一个字高，其余六成</summary>
			public static double TextWidth(string s, double h)
			{
				return (s ?? "").Sum(ch => ch > 0x7f ? 1.0 : 0.6) * h;
			}

			static void Text(string s, BoundaryPoint p, double dy)
			{
				Text(s, p, dy, c.zj字高, c.zj图层);
			}

			/// <summary>居中文字，dy 为相对 p 的上移</summary>
			public static Entity Text(string s, BoundaryPoint p, double dy, double h, string layer, double rotation = 0)
			{
				d.layer.CreateLayer_(layer);
				return ObjDat.CreateDBText(t =>
				{
					t.TextString = s ?? "";
					t.Height = h;
					t.Layer = layer;
					t.Rotation = rotation;
					t.HorizontalMode = TextHorizontalMode.TextCenter;
					t.VerticalMode = TextVerticalMode.TextVerticalMid;
					t.Position = t.AlignmentPoint = new Point3d(p.x, p.y + dy, 0);
				}).en;
			}
		}
	}
}
