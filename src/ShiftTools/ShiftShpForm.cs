using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetTopologySuite.Geometries.Utilities;
using SkyGe;

namespace ShiftTools
{
	/// <summary>
	/// SHP批量平移(加带号)：文件夹里的每个 shapefile 平移 (dx, dy) 后写到输出文件夹（同名）。
	/// 加带号即 X 加上 带号×1000000。
	/// </summary>
	public class ShiftShpForm : CoreUI.TitleCenForm
	{
		public readonly TextBox inDir = new TextBox { Dock = DockStyle.Top };
		public readonly TextBox outDir = new TextBox { Dock = DockStyle.Top };
		public readonly TextBox dx = new TextBox { Dock = DockStyle.Top, Text = "0" };
		public readonly TextBox dy = new TextBox { Dock = DockStyle.Top, Text = "0" };
		public readonly Button ok = new Button { Text = "平移", Dock = DockStyle.Bottom };

		public ShiftShpForm()
		{
			Title = "SHP批量平移(加带号)";
			Text = Title;
			Width = 480;
			Height = 330;
			foreach (var (label, box) in new[] { ("X 平移（加带号：带号×1000000）", dx), ("Y 平移", dy), ("输出文件夹", outDir), ("SHP所在文件夹", inDir) })
			{
				Controls.Add(box);
				Controls.Add(new Label { Text = label, Dock = DockStyle.Top });
			}
			Controls.Add(ok);
			ok.Click += (s, e) => Run();
		}

		private void Run()
		{
			if (!Directory.Exists(inDir.Text) || outDir.Text.Trim() == "" || !double.TryParse(dx.Text, out double x) || !double.TryParse(dy.Text, out double y))
			{
				CoreSYS.Steep.SteepShowhd(ok, "请填写文件夹和平移量");
				return;
			}
			int n = Shift(inDir.Text, outDir.Text, x, y);
			MessageBox.Show(string.Format("平移了{0}个文件", n));
			isOK = true;
			Close();
		}

		/// <summary>平移 inDir 里的 shp 写到 outDir，得文件个数</summary>
		public static int Shift(string inDir, string outDir, double dx, double dy)
		{
			List<string> shps = Directory.GetFiles(inDir, "*.shp").ToList();
			if (Path.GetFullPath(inDir).TrimEnd('/', '\\') == Path.GetFullPath(outDir).TrimEnd('/', '\\'))
			{
				return 0;
			}
			var move = AffineTransformation.TranslationInstance(dx, dy);
			foreach (string shp in shps)
			{
				string to = Path.Combine(outDir, Path.GetFileName(shp));
				GisVerOp.CopyShp(shp, to);
				GisVerOp op = GisVerOp.OpenVerFile(to);
				OSGeo.OGR.Layer lay = op.ls.lays[0].lay;
				for (int i = 0; i < lay.GetFeatureCount(1); i++)
				{
					OSGeo.OGR.Feature fe = lay.GetFeature(i);
					if (fe.GetGeometryRef() != null)
					{
						fe.SetGeometry(new OSGeo.OGR.Geometry(move.Transform(fe.GetGeometryRef().g)));
						lay.SetFeature(fe);
					}
				}
				op.Save(false);
				op.Close();
			}
			return shps.Count;
		}
	}
}
