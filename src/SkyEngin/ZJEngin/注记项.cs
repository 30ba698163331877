using System;
using System.Collections.Generic;
using System.Linq;
using App.Config.ZDTConfig;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using Xo = SkyGIS.o.x;

namespace SkyEngin.ZJEngin
{
	/// <summary>注记的定位：相对注记点的偏移（图上单位，乘比例），压盖级别（防压盖时优先级）</summary>
	public class 注记定位
	{
		public double 偏移X;
		public double 偏移Y;
		public int 压盖级别;
	}

	/// <summary>注记项：内容是标签脚本（字段名、[字段]、%字段%），字高与偏移乘比例</summary>
	public abstract class 注记项
	{
		public string 内容 = "";
		public double 字高 = 1;
		public string 图层 = "注记";
		public 注记定位 定位 = new 注记定位();

		// 当前对象集里裁剪后的各个面（对象）
		protected static IEnumerable<ObjDat> Objs(curOp op)
		{
			return op.curs.SelectMany(c => c.curs2).Select(k => k.obj).Where(o => o != null && o.ver.ps.Count > 0);
		}

		protected BoundaryPoint 注记点(ObjDat obj, double scale)
		{
			BoundaryPoint p = obj.ver.isClosed && obj.ver.ps.Count > 2 ? obj.ver.x内部最佳点 : obj.ver.box.CenV3d;
			return new BoundaryPoint(p.x + 定位.偏移X * scale, p.y + 定位.偏移Y * scale);
		}

		protected List<CurDrawDat> Each(curOp op, Action<ObjDat, List<Entity>> draw)
		{
			SkyGIS.o.d.layer.CreateLayer_(图层);
			var list = new List<CurDrawDat>();
			foreach (ObjDat obj in Objs(op))
			{
				var d = new CurDrawDat { 焦点对象 = obj };
				draw(obj, d.objs);
				list.Add(d);
			}
			return list;
		}

		protected static string Run(ObjDat obj, string script)
		{
			return obj.Lab.RunScript(script, "", false);
		}
	}

	public class 单行注记项 : 注记项
	{
		public List<CurDrawDat> Draw(CurDatConf cfg, curOp op, double scale)
		{
			return Each(op, (obj, made) => made.Add(Xo.Text(Run(obj, 内容), 注记点(obj, scale), 0, 字高 * scale, 图层)));
		}
	}

	/// <summary>多行注记：内容各行以 ; 隔开，自上而下，整体以注记点为中心</summary>
	public class 多行注记项 : 注记项
	{
		public List<CurDrawDat> Draw(CurDatConf cfg, curOp op, double scale)
		{
			string[] lines = 内容.Split(';');
			return Each(op, (obj, made) =>
			{
				double step = 字高 * scale * 1.5;
				for (int i = 0; i < lines.Length; i++)
				{
					made.Add(Xo.Text(Run(obj, lines[i]), 注记点(obj, scale), ((lines.Length - 1) / 2.0 - i) * step, 字高 * scale, 图层));
				}
			});
		}
	}

	/// <summary>分子分母：分子为内容，分母为 分母</summary>
	public class 分子分母项 : 注记项
	{
		public string 分母 = "";

		public List<CurDrawDat> Draw(CurDatConf cfg, curOp op, double scale)
		{
			return Each(op, (obj, made) => Draw(obj, made, scale));
		}

		protected double Draw(ObjDat obj, List<Entity> made, double scale)
		{
			return Xo.Fraction(Run(obj, 内容), Run(obj, 分母), 注记点(obj, scale), 字高 * scale, 图层, made);
		}
	}

	/// <summary>分子分母面积：分子分母右边注面积（两位小数）</summary>
	public class 分子分母面积项 : 分子分母项
	{
		public new List<CurDrawDat> Draw(CurDatConf cfg, curOp op, double scale)
		{
			return Each(op, (obj, made) =>
			{
				double w = Draw(obj, made, scale), h = 字高 * scale;
				BoundaryPoint p = 注记点(obj, scale);
				string area = obj.ver.Arem.ToString("0.00");
				made.Add(Xo.Text(area, new BoundaryPoint(p.x + w / 2 + h + Xo.TextWidth(area, h) / 2, p.y), 0, h, 图层));
			});
		}
	}

	/// <summary>拐点注记：每个拐点在离中心向外 偏移 处注 前缀+序号（从 1 起）</summary>
	public class 拐点注记项 : 注记项
	{
		public string 前缀 = "J";
		public double 偏移 = 1;

		public List<CurDrawDat> Draw(CurDatConf cfg, curOp op, double scale, CurPar par, BoundaryPoint center, boxPar box)
		{
			return Each(op, (obj, made) =>
			{
				List<BoundaryPoint> ps = obj.ver.ps;
				int n = ps.Count > 1 && ps[0].Sameto(ps[ps.Count - 1]) ? ps.Count - 1 : ps.Count;
				BoundaryPoint c = center ?? obj.ver.box.CenV3d;
				for (int i = 0; i < n; i++)
				{
					BoundaryPoint p = Cal.Distance(c, ps[i]) < 1e-9 ? ps[i] : Cal.Extend(c, ps[i], 偏移 * scale);
					made.Add(Xo.Text(前缀 + (i + 1), p, 0, 字高 * scale, 图层));
				}
			});
		}
	}

	public class 沿线注记设置
	{
		/// <summary>与别的边共线时只注一次</summary>
		public bool 共线不注记;
		/// <summary>短于此长度的边不注</summary>
		public double 最小长度;
	}

	/// <summary>沿线注记：每条边的中点外侧注边长（内容里的 [实测长度]），字头随边转</summary>
	public class 沿线注记项 : 注记项
	{
		public 沿线注记设置 注记 = new 沿线注记设置();

		public 沿线注记项()
		{
			内容 = "[实测长度]";
		}

		public List<CurDrawDat> Draw(CurDatConf cfg, curOp op, double scale, CurPar par, BoundaryPoint center, boxPar box)
		{
			SkyGIS.o.d.layer.CreateLayer_(图层);
			var list = new List<CurDrawDat>();
			foreach (ObjDat obj in Objs(op))
			{
				List<BoundaryPoint> ps = obj.ver.ps;
				int n = obj.ver.isClosed ? ps.Count : ps.Count - 1;
				for (int i = 0; i < n; i++)
				{
					BoundaryPoint a = ps[i], b = ps[(i + 1) % ps.Count];
					double len = Cal.Distance(a, b);
					if (len < 1e-9 || len < 注记.最小长度)
					{
						continue;
					}
					var d = new CurDrawDat { 焦点对象 = obj, 距离线 = new ObjDat(new List<BoundaryPoint> { a, b }) };
					d.objs.Add(边注记(长度文字(obj, 内容, len), obj, a, b, 字高 * scale, 字高 * scale * 0.5 + 定位.偏移Y * scale, true, 图层));
					list.Add(d);
				}
			}
			return list;
		}

		/// <summary>边的注记文字：脚本里的 实测长度 为边长（两位小数），其余字段取对象的</summary>
		public static string 长度文字(ObjDat obj, string script, double len)
		{
			CoreSYS2.AreaReport3 lab = obj.Lab.Copy();
			lab.SetDatsValue("实测长度", len.ToString("0.00"));
			return lab.RunScript(script, "", false);
		}

		/// <summary>在边 a-b 的中点、离边 gap 处注文字；外部为 true 时在面外一侧。旋转时字头朝上（转角在 -90°~90°）</summary>
		public static Entity 边注记(string text, ObjDat obj, BoundaryPoint a, BoundaryPoint b, double h, double gap, bool 外部, string layer, bool 旋转 = true)
		{
			double dx = b.x - a.x, dy = b.y - a.y, len = Math.Sqrt(dx * dx + dy * dy);
			var mid = new BoundaryPoint((a.x + b.x) / 2, (a.y + b.y) / 2);
			double nx = -dy / len, ny = dx / len;
			bool inside = obj.ver.isClosed && obj.ver.点是否在多边形内(new BoundaryPoint(mid.x + nx * len * 1e-3, mid.y + ny * len * 1e-3));
			if (inside == 外部)
			{
				nx = -nx;
				ny = -ny;
			}
			double ang = Math.Atan2(dy, dx);
			if (ang > Math.PI / 2 + 1e-9)
			{
				ang -= Math.PI;
			}
			else if (ang <= -Math.PI / 2 + 1e-9)
			{
				ang += Math.PI;
			}
			return Xo.Text(text, new BoundaryPoint(mid.x + nx * gap, mid.y + ny * gap), 0, h, layer, 旋转 ? ang : 0);
		}
	}
}
