using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using RalvoDor._3输出.导航.MapForm;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;
using LanriNex.CADBase.Tool.ZJDraw;

namespace SkyEngin
{
	/// <summary>
	/// 一次出图（裁剪成图）的数据：每组主对象（activeObjs 的一项）出一幅图。
	/// 图框（所选对象 ids，其中外图框、内图框）照样复制到点取的点处，逐幅错开；
	/// 图内是主对象范围（外扩后）里的面、文本、圆圈，缩放到内图框中。
	/// </summary>
	public class CurDat
	{
		public CuttingMainDat conf;
		public List<List<ObjDat>> activeObjs;
		public Dictionary<int, ObjDat> dicActiveObjs;
		public Dictionary<int, ObjDat> dicAllObjs;
		public List<ObjDat> curPolObjs;
		public List<ObjDat> curTxtObjs;
		public List<ObjDat> curCirObjs;
		public LayerConvert layCon;
		/// <summary>中间对象（指北针等），随图框复制</summary>
		public List<ObjDat> zbzs;

		List<ObjectId> tkIds;
		ObjDat wtk;
		ObjDat ntk;
		BoundaryPoint cenP;

		/// <summary>记下图框：所选的全部对象、外图框、内图框，和出图的插入点</summary>
		public void initTK(List<ObjectId> ids, ObjDat 外图框, ObjDat 内图框, BoundaryPoint p)
		{
			tkIds = ids;
			wtk = 外图框;
			ntk = 内图框;
			cenP = p;
			wtk.ReadVer_(false);
			ntk.ReadVer_(false);
		}

		/// <summary>
		/// 画出各幅图。anchor：主对象的图层；隐藏主裁剪图层 时图内不画主对象本身；
		/// 合页输出 时各幅连排成一行，合页跳行 时逐幅往下排（否则各幅向右排）；预览 时只画图框。
		/// </summary>
		public void DrawTK(CuttingConf.AnchorLayerOp anchor, bool 隐藏主裁剪图层, bool 合页输出, bool 合页跳行, bool 预览)
		{
			int pages = 0;
			SkyGIS.o.t(x => pages = Draw(anchor, 隐藏主裁剪图层, 合页输出, 合页跳行, 预览));
			SkyGIS.o.e.sel.OutMsg("出图 " + pages + " 幅");
		}

		// 在当前事务里画各幅，返回幅数
		int Draw(CuttingConf.AnchorLayerOp anchor, bool 隐藏主裁剪图层, bool 合页输出, bool 合页跳行, bool 预览)
		{
			SortBox outer = wtk.ver.box;
			SortBox inner = ntk.ver.box;
			double gapX = outer.Width * (合页输出 ? 1.0 : 1.2);
			double gapY = outer.Height * (合页输出 ? 1.0 : 1.2);
			var all = new List<ObjDat>();
			all.AddRange(curPolObjs);
			all.AddRange(curTxtObjs);
			all.AddRange(curCirObjs);
			int page = 0;
			foreach (List<ObjDat> objs in activeObjs)
			{
				if (objs == null || objs.Count == 0)
				{
					continue;
				}
				foreach (ObjDat o in objs)
				{
					o.ReadVer_(false);
				}
				var main = new HashSet<int>(objs.Select(o => o.en.ObjectId.OldId));
				Vector3d move = 合页跳行
					? new Vector3d(cenP.x - outer.minX, cenP.y - outer.minY - gapY * page, 0)
					: new Vector3d(cenP.x - outer.minX + gapX * page, cenP.y - outer.minY, 0);
				page++;

				// 图框、中间对象
				foreach (ObjectId id in tkIds)
				{
					SkyGIS.o.CopyEntity_(id).TransformBy(Matrix3d.Displacement(move));
				}
				if (预览)
				{
					continue;
				}

				// 图内：主对象范围外扩后缩放到内图框
				var range = new SortBox(objs);
				double ext = Math.Max(range.Width, range.Height) * conf.外扩;
				range = new SortBox(new[]
				{
					new BoundaryPoint(range.minX - ext, range.minY - ext),
					new BoundaryPoint(range.maxX + ext, range.maxY + ext)
				});
				double scale = Math.Min(inner.Width / range.Width, inner.Height / range.Height);
				var from = new Point3d(range.CenX, range.CenY, 0);
				var to = new Point3d(inner.CenX + move.X, inner.CenY + move.Y, 0);
				Matrix3d m = Matrix3d.Displacement(to - from) * Matrix3d.Scaling(scale, from);
				foreach (ObjDat obj in all)
				{
					if (obj.ver == null || obj.ver.ps.Count == 0 || !range.包围盒是否重叠(obj.ver.box, 0))
					{
						continue;
					}
					if (隐藏主裁剪图层 && main.Contains(obj.en.ObjectId.OldId) && anchor != null && anchor.IsAnchor(obj.en.Layer))
					{
						continue;
					}
					SkyGIS.o.CopyEntity_(obj.en.ObjectId).TransformBy(m);
				}
			}
			return page;
		}
	}
}
