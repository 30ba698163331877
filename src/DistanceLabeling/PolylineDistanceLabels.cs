using System;
using System.Linq;
using RalvoDor;
using SkyEngin.ZJEngin;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace DistanceLabeling
{
	/// <summary>多段线距离注记（jlzj）：按 jlConf 注记一个面的各边长</summary>
	public static class PolylineDistanceLabels
	{
		/// <summary>
		/// 注记 obj 的各边：短于 注记最小距离 的边不注；不进行重复注记时，与 body "共线" 里已注记过（tagBool）的面
		/// 共有的边不再注。文字在边中点离边 注记间距 处，面 范围 之外（在外部）或之内，启用旋转时随边转。
		/// </summary>
		public static void WriteEdgeLabels(jlConf conf, ObjDat obj, ObjDat 范围, bool 在外部)
		{
			SkyGIS.o.d.layer.CreateLayer1_(conf.字体图层, "", (short)conf.字体颜色);
			var ps = obj.ver.ps;
			int n = obj.ver.isClosed ? ps.Count : ps.Count - 1;
			var done = obj.body.GetObjRef("共线")?.objs.Where(t => t.tagBool).ToList();
			var style = SkyGIS.o.d.font.GetObj(conf.字体样式);
			for (int i = 0; i < n; i++)
			{
				BoundaryPoint a = ps[i], b = ps[(i + 1) % ps.Count];
				double len = Cal.Distance(a, b);
				if (len < 1e-9 || len < conf.注记最小距离)
				{
					continue;
				}
				if (conf.不进行重复注记 && done != null && done.Any(t => 有边(t, a, b)))
				{
					continue;
				}
				string text = 沿线注记项.长度文字(obj, conf.注记内容, len);
				var en = 沿线注记项.边注记(text, 范围, a, b, conf.字体大小, conf.注记间距 + conf.字体大小 / 2, 在外部, conf.字体图层, conf.启用旋转);
				en.ColorIndex = (int)conf.字体颜色;
				if (style != null)
				{
					((Autodesk.AutoCAD.DatabaseServices.DBText)en).TextStyle = style.font.ObjectId;
				}
			}
		}

		// other 是否有边 a-b（两个方向）
		static bool 有边(ObjDat other, BoundaryPoint a, BoundaryPoint b)
		{
			var ps = other.ver.ps;
			int n = other.ver.isClosed ? ps.Count : ps.Count - 1;
			for (int i = 0; i < n; i++)
			{
				BoundaryPoint c = ps[i], d = ps[(i + 1) % ps.Count];
				if (Cal.Distance(a, c) < 1e-4 && Cal.Distance(b, d) < 1e-4 || Cal.Distance(a, d) < 1e-4 && Cal.Distance(b, c) < 1e-4)
				{
					return true;
				}
			}
			return false;
		}
	}
}
