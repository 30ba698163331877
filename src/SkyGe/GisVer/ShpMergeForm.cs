using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OSGeo.OGR;

namespace SkyGe.GisVer
{
	// SHP批量合并：一个文件夹里的 shapefile 合成一个。图形类别取第一个文件的，别类的要素跳过；字段为各文件字段之并
	public class ShpMergeForm : Form
	{
		private readonly TextBox inDir = new TextBox { Dock = DockStyle.Top };
		private readonly TextBox outShp = new TextBox { Dock = DockStyle.Top };
		private readonly Button ok = new Button { Text = "合并", Dock = DockStyle.Bottom };

		public ShpMergeForm()
		{
			Text = "SHP批量合并";
			Width = 480;
			Height = 190;
			Controls.Add(outShp);
			Controls.Add(new Label { Text = "输出文件（.shp）", Dock = DockStyle.Top });
			Controls.Add(inDir);
			Controls.Add(new Label { Text = "待合并的SHP所在文件夹", Dock = DockStyle.Top });
			Controls.Add(ok);
			ok.Click += (s, e) => Run();
		}

		private void Run()
		{
			if (!Directory.Exists(inDir.Text) || !outShp.Text.EndsWith(".shp", StringComparison.OrdinalIgnoreCase))
			{
				MessageBox.Show("请选择文件夹和输出的 .shp 文件");
				return;
			}
			string outFull = Path.GetFullPath(outShp.Text);
			List<string> shps = Directory.GetFiles(inDir.Text, "*.shp").Where(f => Path.GetFullPath(f) != outFull).OrderBy(f => f).ToList();
			int n = Merge(shps, outShp.Text);
			MessageBox.Show(string.Format("合并了 {0} 个文件，共 {1} 个要素", shps.Count, n));
		}

		// 合并 shps 写到 outShp，得要素个数
		public static int Merge(List<string> shps, string outShp)
		{
			List<Lay> ins = new List<Lay>();
			List<GisVerOp> ops = new List<GisVerOp>();
			foreach (string f in shps)
			{
				GisVerOp op = GisVerOp.OpenVerFile(f);
				if (op != null && op.ls.lays.Count > 0)
				{
					ops.Add(op);
					ins.Add(op.ls.lays[0]);
				}
			}
			if (ins.Count == 0)
			{
				return 0;
			}
			GisVerOp.DelShp(outShp);
			GisVerOp outOp = GisVerOp.CreateVerFile(outShp, GisVerOp.ShpDriver);
			Lay lay = outOp.ls.CreateLayer(Path.GetFileNameWithoutExtension(outShp), ins[0].type, null);
			foreach (Lay l in ins)
			{
				FeatureDefn d = l.lay.GetLayerDefn();
				for (int i = 0; i < d.GetFieldCount(); i++)
				{
					if (lay.zdOp.GetObj(d.GetFieldDefn(i).GetName()) == null)
					{
						lay.lay.CreateField(d.GetFieldDefn(i), 0);
					}
				}
			}
			lay.zdOp.UpZD();
			int n = 0;
			foreach (Lay l in ins.Where(t => t.type == lay.type))
			{
				for (int i = 0; i < l.Cout; i++)
				{
					Feature from = l.lay.GetFeature(i), to = new Feature(lay.lay.GetLayerDefn());
					to.SetGeometry(from.GetGeometryRef());
					FeatureDefn d = l.lay.GetLayerDefn();
					for (int j = 0; j < d.GetFieldCount(); j++)
					{
						to.SetField(d.GetFieldDefn(j).GetName(), from.GetFieldAsString(j));
					}
					lay.lay.CreateFeature(to);
					n++;
				}
			}
			lay.Save();
			outOp.Close();
			ops.ForEach(o => o.Close());
			return n;
		}
	}
}
