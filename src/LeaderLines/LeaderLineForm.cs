using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CoreUI;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace LeaderLines
{
	/// <summary>
	/// 绘制牵引线（qyx）：给出图层，按“绘制”后在图上逐条取起点（注记的对象）和终点（注记处），
	/// 画成牵引线，空回答结束。
	/// </summary>
	public class LeaderLineForm : TitleCenForm
	{
		/// <summary>牵引线图层（本次运行内记住）</summary>
		public static string 图层 = "牵引线";

		/// <summary>画出的条数</summary>
		public int 条数;

		readonly TextBox layer = new TextBox { Width = 200 };
		readonly Button draw = new Button { Text = "绘制", AutoSize = true };

		public LeaderLineForm()
		{
			Title = Text = "绘制牵引线";
			ClientSize = new System.Drawing.Size(320, 130);
			var p = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			p.Controls.Add(new Label { Text = "牵引线图层", AutoSize = true });
			p.Controls.Add(layer);
			p.Controls.Add(draw);
			Controls.Add(p);
			p.BringToFront();
			layer.Text = 图层;
			draw.Click += DrawClick;
			AcceptButton = draw;
		}

		void DrawClick(object sender, EventArgs e)
		{
			if (layer.Text.Trim().Length > 0)
			{
				图层 = layer.Text.Trim();
			}
			Hide();
			SkyGIS.o.t(x =>
			{
				while (true)
				{
					BoundaryPoint a = SkyGIS.o.e.sel.PrickPoint("牵引线起点(注记的对象):");
					BoundaryPoint b = a == null ? null : SkyGIS.o.e.sel.PrickPoint("牵引线终点(注记处):");
					if (b == null)
					{
						break;
					}
					ObjDat.CreatePolyline_(new List<BoundaryPoint> { a, b }, 256, 图层, false);
					条数++;
				}
			});
			isOK = true;
			Close();
		}
	}
}
