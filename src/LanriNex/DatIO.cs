using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine.Exp;
using SkyGe;
using SkyGe.GisBase;
using SkyGe.GisVer;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex
{
	/// <summary>
	/// 数据导入：shapefile 的每个要素成为图形，放在与文件同名的图层上；面的每个环、每条线为一条多段线（面的闭合），
	/// 点为半径 0.1 的小圆；要素的属性写成图形的字段（XData）。
	/// </summary>
	public static class DatIO
	{
		/// <summary>导入的界面：填 shp 路径（多个用 ; 隔开），确定即导入；界面交给 show 打开</summary>
		public static void OpenIn_(GisExp exp, Action<Form> show, bool b, string path)
		{
			var form = new CoreUI.TitleCenForm { Title = "导入SHP", Text = "导入SHP", Width = 480, Height = 170 };
			var box = new TextBox { Dock = DockStyle.Top, Text = path, Name = "path" };
			var ok = new Button { Text = "导入", Dock = DockStyle.Bottom, Name = "ok" };
			form.Controls.Add(box);
			form.Controls.Add(new Label { Text = "SHP文件（多个用 ; 隔开）", Dock = DockStyle.Top });
			form.Controls.Add(ok);
			box.BringToFront();
			ok.Click += (s, e) =>
			{
				List<string> files = box.Text.Split(';').Select(f => f.Trim()).Where(f => f != "").ToList();
				if (files.Count == 0 || !files.All(File.Exists))
				{
					CoreSYS.Steep.SteepShowhd(box, "请填写SHP文件");
					return;
				}
				files.ForEach(f => OpenIn(exp, b, f));
				form.isOK = true;
				form.Close();
			};
			show(form);
		}

		/// <summary>导入一个 shp，得图形个数。b：调用处都为 false，不用</summary>
		public static int OpenIn(GisExp exp, bool b, string path)
		{
			GisVerOp op = GisVerOp.OpenVerFile(path);
			if (op == null || op.ls.lays.Count == 0)
			{
				SkyGIS.o.e.sel.OutMsg("打不开：" + path);
				return 0;
			}
			Lay lay = op.ls.lays[0];
			string layer = Path.GetFileNameWithoutExtension(path);
			SkyGIS.o.d.layer.CreateLayer_(layer);
			int n = 0;
			for (int i = 0; i < lay.Cout; i++)
			{
				VerObj obj = lay.verOp.GetObj(i);
				obj.ReadVer();
				foreach (Vers vers in obj.Ge.vs.v)
				{
					ObjDat dat = lay.type == GisType.矢量点
						? ObjDat.CreateCircle_(vers.vs[0], 0.1, layer, 256)
						: ObjDat.CreatePolyline_(Open(vers.vs, lay.type), 256, layer, lay.type == GisType.vecPolygon);
					foreach (string name in lay.zdOp.zds)
					{
						dat.zd.SetZDvalue(name, obj.fe.GetFieldAsString(name));
					}
					dat.zd.SaveObjZD_();
					n++;
				}
			}
			op.Close();
			SkyGIS.o.e.sel.OutMsg(string.Format("导入SHP：{0}，{1}个图形", layer, n));
			return n;
		}

		// 面的环首尾同点，闭合的多段线不重复末点
		private static List<BoundaryPoint> Open(List<BoundaryPoint> ps, GisType type)
		{
			return type == GisType.vecPolygon && ps.Count > 1 ? ps.Take(ps.Count - 1).ToList() : ps;
		}
	}
}
