using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;

namespace RalvoDor
{
	/// <summary>
	/// 按面积缩放多段线：输入目标面积，确定后选择闭合多段线，各自绕面积质心缩放到该面积。
	/// </summary>
	public class fDlgWj : CoreUI.CenForm
	{
		private readonly TextBox areaBox = new TextBox { Width = 160 };
		private readonly Button okButton = new Button { Text = "确定" };
		private readonly Button cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel };

		public fDlgWj()
		{
			Text = "按面积缩放多段线";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			panel.Controls.Add(new Label { Text = "目标面积(平方米)", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
			panel.Controls.Add(areaBox);
			panel.Controls.Add(okButton);
			panel.Controls.Add(cancelButton);
			Controls.Add(panel);
			ClientSize = new System.Drawing.Size(300, 70);
			AcceptButton = okButton;
			CancelButton = cancelButton;
			okButton.Click += (s, e) => Run();
		}

		private void Run()
		{
			double area;
			if (!double.TryParse(areaBox.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out area) || area <= 0)
			{
				MessageBox.Show(this, "请输入大于0的面积！", Text);
				return;
			}
			isOK = true;
			Hide();
			int count = 0;
			o.e.sel.SelectObjsPolAll("请选择要缩放的闭合多段线", objs =>
			{
				foreach (ObjDat obj in objs)
				{
					if (按面积缩放(obj.ver, area))
					{
						obj.ver.SaveVer_();
						count++;
					}
				}
			}, true);
			o.e.sel.OutMsg(string.Format("已缩放{0}条多段线", count));
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>折点绕面积质心缩放，使面积为 area；面积为 0 的不缩放，返回 false</summary>
		public static bool 按面积缩放(ObjVer ver, double area)
		{
			double now = ver.Arem;
			if (now < 1e-12)
			{
				return false;
			}
			double k = Math.Sqrt(area / now);
			BoundaryPoint c = ver.z质心点;
			ver.ps = ver.ps.Select(p => new BoundaryPoint(c.x + (p.x - c.x) * k, c.y + (p.y - c.y) * k) { bulge = p.bulge }).ToList();
			return true;
		}
	}
}
