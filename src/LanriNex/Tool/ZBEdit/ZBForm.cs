using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace LanriNex.Tool.ZBEdit
{
	/// <summary>
	/// 坐标编辑器：列出一个图元的折点坐标（X、Y），改好、增删行后按“确定”写回多段线。
	/// 不是多段线的图元只列出坐标。
	/// </summary>
	public class ZBForm : Form
	{
		private readonly ObjectId id;
		private readonly DataGridView grid = new DataGridView();
		private readonly Button okButton = new Button { Text = "确定", DialogResult = DialogResult.None };
		private readonly Button cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
		private bool isPolyline;

		public ZBForm(ObjectId id)
		{
			this.id = id;
			Text = "坐标编辑器";
			StartPosition = FormStartPosition.Manual;
			ShowIcon = false;
			ShowInTaskbar = false;
			grid.Dock = DockStyle.Fill;
			grid.AllowUserToDeleteRows = true;
			grid.RowHeadersWidth = 50;
			grid.Columns.Add("X", "X");
			grid.Columns.Add("Y", "Y");
			grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);
			Controls.Add(grid);
			Controls.Add(buttons);
			AcceptButton = okButton;
			CancelButton = cancelButton;
			okButton.Click += (s, e) => Save();
			Load_();
		}

		// 折点填进表格；闭合多段线末尾重复的首点不列
		private void Load_()
		{
			o.t(t =>
			{
				Entity en = o.GetEn_(id, OpenMode.ForRead);
				if (en == null)
				{
					return;
				}
				isPolyline = en is Polyline;
				var obj = new ObjDat(en, true, false);
				List<BoundaryPoint> ps = obj.ver.ps;
				int n = obj.ver.isClosed && ps.Count > 1 ? ps.Count - 1 : ps.Count;
				for (int i = 0; i < n; i++)
				{
					int row = grid.Rows.Add(ps[i].x.ToString("0.0000", CultureInfo.InvariantCulture), ps[i].y.ToString("0.0000", CultureInfo.InvariantCulture));
					grid.Rows[row].Tag = ps[i];
				}
			});
			grid.AllowUserToAddRows = isPolyline;
			grid.ReadOnly = !isPolyline;
			okButton.Enabled = isPolyline;
		}

		// 表格里的坐标写回多段线（凸度随原折点，新加的行为直线段）
		private void Save()
		{
			var ps = new List<BoundaryPoint>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (row.IsNewRow)
				{
					continue;
				}
				double x, y;
				if (!double.TryParse(Convert.ToString(row.Cells[0].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					|| !double.TryParse(Convert.ToString(row.Cells[1].Value), NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				{
					MessageBox.Show(this, string.Format("第{0}行的坐标不是数字！", row.Index + 1), Text);
					return;
				}
				var old = row.Tag as BoundaryPoint;
				ps.Add(new BoundaryPoint(x, y) { bulge = old == null ? 0 : old.bulge });
			}
			if (ps.Count < 2)
			{
				MessageBox.Show(this, "多段线至少要有两个点！", Text);
				return;
			}
			o.t(t =>
			{
				var obj = new ObjDat(o.GetEn_(id, OpenMode.ForWrite), true, false);
				bool closed = obj.ver.isClosed;
				obj.ver.ps = ps;
				obj.ver.isClosed = closed;
				obj.ver.SaveVer_();
			});
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
