using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGe;
using SkyGe.GisVer;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace TDQQ.outShp
{
	/// <summary>
	/// 导出SHP：勾选的每个图层的多段线写成一个 shapefile（输出目录\图层名.shp），字段为图形的字段（XData）。
	/// 层上多段线全闭合的为面，否则为线。
	/// </summary>
	public class OutShpForm : CoreUI.TitleCenForm
	{
		public readonly CheckedListBox layers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
		public readonly TextBox outDir = new TextBox { Dock = DockStyle.Top };
		public readonly Button ok = new Button { Text = "导出", Dock = DockStyle.Bottom };

		public OutShpForm() : this("")
		{
		}

		// layer：先勾上的图层
		public OutShpForm(string layer)
		{
			Title = "导出SHP";
			Text = Title;
			Width = 420;
			Height = 460;
			foreach (string name in o.d.layer.layerNames)
			{
				layers.Items.Add(name, name == layer);
			}
			Controls.Add(layers);
			Controls.Add(outDir);
			Controls.Add(new Label { Text = "输出目录", Dock = DockStyle.Top });
			Controls.Add(ok);
			layers.BringToFront();
			ok.Click += (s, e) => Run();
		}

		private void Run()
		{
			if (layers.CheckedItems.Count == 0 || !CoreSYS.OSEnvironment.CreateDirectory(outDir.Text))
			{
				CoreSYS.Steep.SteepShowhd(ok, "请勾选图层，填写输出目录");
				return;
			}
			int n = layers.CheckedItems.Cast<string>().Sum(l => Export(l, Path.Combine(outDir.Text, l + ".shp")));
			o.e.sel.OutMsg(string.Format("导出SHP完成，共{0}个图形", n));
			isOK = true;
			Close();
			CoreSYS.OSEnvironment.OpenFileBrow(outDir.Text);
		}

		/// <summary>图层上的多段线写到 shp，得图形个数；层上没有多段线时不写</summary>
		public static int Export(string layer, string shp)
		{
			List<ObjDat> objs = o.GetAllObjs_(layer).Where(t => t.en is Polyline).ToList();
			if (objs.Count == 0)
			{
				return 0;
			}
			List<string> names = objs.SelectMany(t => t.zd.GetZDnames()).Distinct().ToList();
			GisVerOp.DelShp(shp);
			GisVerOp op = GisVerOp.CreateVerFile(shp, GisVerOp.ShpDriver);
			Lay lay = op.ls.CreateLayer(Path.GetFileNameWithoutExtension(shp), objs.All(t => ((Polyline)t.en).Closed) ? GisType.vecPolygon : GisType.Line, null);
			foreach (string name in names)
			{
				lay.lay.CreateField(new OSGeo.OGR.FieldDefn(name, OSGeo.OGR.FieldType.OFTString), 1);
			}
			lay.zdOp.UpZD();
			foreach (ObjDat t in objs)
			{
				lay.verOp.AddVerObj(new VerObj(lay, t.ver.ps.ToList(), names.Select(n => t.zd.GetZDvalue(n, "", CADCode.All)).ToList()), true);
			}
			lay.Save();
			op.Close();
			return objs.Count;
		}
	}
}
