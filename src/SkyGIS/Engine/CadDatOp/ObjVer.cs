using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using GisMath;
using SkyGe.GisBase;

namespace SkyGIS.Engine.CadDatOp
{
	// 对象的折点。闭合对象的 ps 末尾再放一次首点
	public partial class ObjVer
	{
		public ObjDat obj;
		public List<BoundaryPoint> ps = new List<BoundaryPoint>();
		public bool isClosed;
		public SortBox box;

		public ObjVer(List<BoundaryPoint> ps) : this(ps, null)
		{
		}

		public ObjVer(List<BoundaryPoint> ps, ObjDat obj)
		{
			this.ps = ps;
			this.obj = obj;
			isClosed = IsPsClosed;
			box = new SortBox(ps);
		}

		// 读图元的折点：多段线各顶点（带凸度），直线两端，文字的插入点，圆的圆心
		public ObjVer(Entity en, ObjDat obj)
		{
			this.obj = obj;
			if (en is Polyline)
			{
				Polyline pl = (Polyline)en;
				for (int i = 0; i < pl.NumberOfVertices; i++)
				{
					Point2d p = pl.GetPoint2dAt(i);
					ps.Add(new BoundaryPoint(p.X, p.Y) { bulge = pl.GetBulgeAt(i) });
				}
				isClosed = pl.Closed;
				if (isClosed && ps.Count > 0)
				{
					ps.Add(new BoundaryPoint(ps[0].x, ps[0].y));
				}
			}
			else if (en is Line)
			{
				Line l = (Line)en;
				ps.Add(new BoundaryPoint(l.StartPoint.X, l.StartPoint.Y));
				ps.Add(new BoundaryPoint(l.EndPoint.X, l.EndPoint.Y));
			}
			else if (en is DBText)
			{
				ps.Add(new BoundaryPoint(((DBText)en).Position.X, ((DBText)en).Position.Y));
			}
			else if (en is MText)
			{
				ps.Add(new BoundaryPoint(((MText)en).Location.X, ((MText)en).Location.Y));
			}
			else if (en is Circle)
			{
				ps.Add(new BoundaryPoint(((Circle)en).Center.X, ((Circle)en).Center.Y));
				isClosed = true;
			}
			box = en is Polyline || en is Line ? new SortBox(ps) : new SortBox(en);
		}

		public bool IsPsClosed
		{
			get { return ps.Count > 2 && ps[0].Sameto(ps[ps.Count - 1]); }
		}

		// 面积（折线按首尾相连算）
		public double Arem
		{
			get { return Math.Abs(SignedArea()); }
		}

		private double SignedArea()
		{
			double s = 0;
			for (int i = 0; i < ps.Count; i++)
			{
				BoundaryPoint a = ps[i], b = ps[(i + 1) % ps.Count];
				s += a.x * b.y - b.x * a.y;
			}
			return s / 2;
		}

		public bool 点是否在多边形内(BoundaryPoint p)
		{
			return GisSelect.PointInGeometry(p, ps.ToArray());
		}

		public bool 点是否在多边形内(Point3d p)
		{
			return 点是否在多边形内(new BoundaryPoint(p.X, p.Y));
		}

		// 面积质心；面积为 0 时取各点平均
		public BoundaryPoint z质心点
		{
			get
			{
				double a = SignedArea(), cx = 0, cy = 0;
				if (Math.Abs(a) < 1e-12)
				{
					return new BoundaryPoint(ps.Average(p => p.x), ps.Average(p => p.y));
				}
				for (int i = 0; i < ps.Count; i++)
				{
					BoundaryPoint p = ps[i], q = ps[(i + 1) % ps.Count];
					double f = p.x * q.y - q.x * p.y;
					cx += (p.x + q.x) * f;
					cy += (p.y + q.y) * f;
				}
				return new BoundaryPoint(cx / (6 * a), cy / (6 * a));
			}
		}

		// 质心在图形内就取质心，否则取过质心的水平线在图形内最长一段的中点
		public BoundaryPoint z质心最佳点
		{
			get
			{
				BoundaryPoint c = z质心点;
				if (!isClosed || 点是否在多边形内(c))
				{
					return c;
				}
				List<double> xs = new List<double>();
				for (int i = 0; i + 1 < ps.Count; i++)
				{
					BoundaryPoint a = ps[i], b = ps[i + 1];
					if ((a.y > c.y) != (b.y > c.y))
					{
						xs.Add(a.x + (c.y - a.y) * (b.x - a.x) / (b.y - a.y));
					}
				}
				xs.Sort();
				BoundaryPoint best = c;
				double len = 0;
				for (int i = 0; i + 1 < xs.Count; i += 2)
				{
					if (xs[i + 1] - xs[i] > len)
					{
						len = xs[i + 1] - xs[i];
						best = new BoundaryPoint((xs[i] + xs[i + 1]) / 2, c.y);
					}
				}
				return best;
			}
		}

		// 标注用的内部点，同 z质心最佳点
		public BoundaryPoint x内部最佳点
		{
			get { return z质心最佳点; }
		}

		// 去掉与前一点重合的点
		public void 删除重叠点()
		{
			for (int i = ps.Count - 1; i > 0; i--)
			{
				if (ps[i].Sameto(ps[i - 1]))
				{
					ps.RemoveAt(i);
				}
			}
		}

		// 自缠绕修复：折线又回到走过的点（容差 tol，闭合的首末点除外）时，去掉两次经过之间绕的圈；去掉的点放 windingPoints
		public static List<BoundaryPoint> 自缠绕修复(List<BoundaryPoint> ps, double tol, out List<BoundaryPoint> windingPoints, out bool hasWinding)
		{
			List<BoundaryPoint> r = ps.ToList();
			windingPoints = new List<BoundaryPoint>();
			for (int i = 0; i < r.Count; i++)
			{
				for (int j = r.Count - 1; j > i + 1; j--)
				{
					if (!(i == 0 && j == r.Count - 1) && Cal.Distance(r[i], r[j]) < tol)
					{
						windingPoints.AddRange(r.GetRange(i + 1, j - i));
						r.RemoveRange(i + 1, j - i);
						break;
					}
				}
			}
			hasWinding = windingPoints.Count > 0;
			return r;
		}

		// 去掉重合点、走回头路的点和三点一线的中间点
		public void 删除回头线和直线点()
		{
			删除重叠点();
			bool closed = IsPsClosed;
			if (closed)
			{
				ps.RemoveAt(ps.Count - 1);
			}
			for (int i = closed ? 0 : 1; ps.Count > 2 && i < (closed ? ps.Count : ps.Count - 1);)
			{
				BoundaryPoint a = ps[(i - 1 + ps.Count) % ps.Count], p = ps[i], b = ps[(i + 1) % ps.Count];
				double cross = (p.x - a.x) * (b.y - a.y) - (p.y - a.y) * (b.x - a.x);
				if (Math.Abs(cross) < 1e-9)
				{
					ps.RemoveAt(i);
					i = Math.Max(closed ? 0 : 1, i - 1);
				}
				else
				{
					i++;
				}
			}
			if (closed)
			{
				ps.Add(new BoundaryPoint(ps[0].x, ps[0].y));
			}
		}

		public void get转换为顺时针()
		{
			if (SignedArea() > 0)
			{
				ps.Reverse();
			}
		}

		// 把 ps 写回多段线。ps 末点与首点重合的按闭合写，不再重复首点
		public bool SaveVer_()
		{
			bool closed = isClosed || IsPsClosed;
			SetPolyline((Polyline)obj.en, ps, closed);
			isClosed = closed;
			box = new SortBox(ps);
			return true;
		}
	}
}
