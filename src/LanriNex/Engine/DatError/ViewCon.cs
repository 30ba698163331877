using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;

namespace LanriNex.Engine.DatError
{
	/// <summary>
	/// 检查结果窗：errorList 里的错误树，说明文字与调用者的按钮。单击节点定位，右键出节点的菜单
	/// （没有时是“定位”）。窗口（Winx）关上时发 ColorEvent（还原颜色）。
	/// </summary>
	public class ViewCon : UserControl
	{
		public delegate void voidPar0();

		/// <summary>下一次 Show 显示的根节点</summary>
		public static List<NodeItem> errorList = new List<NodeItem>();

		/// <summary>Show 时弹出汇总提示框（MsgText 与错误数）</summary>
		public static bool isShowMsg = true;

		public static string MsgText = "";

		public event voidPar0 ColorEvent;

		/// <summary>装着本控件的窗口</summary>
		public Window Winx;

		public readonly CoreUI.SkyTree skyTree1 = new CoreUI.SkyTree();
		public readonly List<NodeItem> nodes;
		private readonly Label info = new Label();
		private readonly FlowLayoutPanel bar = new FlowLayoutPanel();
		private readonly ContextMenuStrip flyMenu = new ContextMenuStrip();

		public ViewCon(List<NodeItem> nodes, string text, Control[] cons)
		{
			this.nodes = nodes.Where(t => t != null).ToList();
			Size = new Size(360, 560);
			skyTree1.Dock = DockStyle.Fill;
			skyTree1.ItemHeight = 20;
			skyTree1.NodeMouseClick += OnNodeMouseClick;
						info.Dock = DockStyle.Top;
			info.AutoSize = false;
			info.Height = string.IsNullOrEmpty(text) ? 0 : 60;
			info.Text = text ?? "";
			bar.Dock = DockStyle.Bottom;
			bar.Height = 36;
			bar.FlowDirection = FlowDirection.RightToLeft;
			if (cons != null)
			{
				bar.Controls.AddRange(cons.Where(t => t != null).ToArray());
			}
			flyMenu.Items.Add("定位", null, (s, e) => Fly(skyTree1.SelectedNode));
			Controls.Add(skyTree1);
			Controls.Add(info);
			Controls.Add(bar);
			LoadTree();
		}

		/// <summary>重建树</summary>
		public void LoadTree()
		{
			skyTree1.BeginUpdate();
			skyTree1.Nodes.Clear();
			foreach (NodeItem item in nodes)
			{
				int n;
				TreeNode node = item.GetNode(out n);
				SetMenus(node);
				skyTree1.Nodes.Add(node);
			}
			skyTree1.EndUpdate();
		}

		private void SetMenus(TreeNode node)
		{
			if (node.ContextMenuStrip == null)
			{
				node.ContextMenuStrip = flyMenu;
			}
			foreach (TreeNode child in node.Nodes)
			{
				SetMenus(child);
			}
		}

		// 点到的节点成为选中的（右键也是）：菜单里的修复以选中的节点为准；左键定位
		private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			skyTree1.SelectedNode = e.Node;
			if (e.Button == MouseButtons.Left)
			{
				Fly(e.Node);
			}
		}

		private static void Fly(TreeNode node)
		{
			var item = node == null ? null : node.Tag as NodeItem;
			if (item != null)
			{
				item.fly(item.defZoom, true);
			}
		}

		/// <summary>errorList 里错误根节点的错误数之和</summary>
		public static int GetErrorCout()
		{
			return errorList.Where(t => t != null).Sum(t => t.GetErrorCout());
		}

		/// <summary>本窗里错误根节点的错误数之和</summary>
		public int GetErrorCout2()
		{
			return nodes.Sum(t => t.GetErrorCout());
		}

		public static ViewCon Show(string title)
		{
			return Show(title, "", null);
		}

		public static ViewCon Show(string title, string text)
		{
			return Show(title, text, null);
		}

		public static ViewCon Show(string title, Control[] cons)
		{
			return Show(title, "", cons);
		}

		/// <summary>开一个结果窗（不等它关上）</summary>
		public static ViewCon Show(string title, string text, Control[] cons)
		{
			var view = new ViewCon(errorList, text, cons);
			view.Dock = DockStyle.Fill;
			var win = new Window { Text = title ?? "", ClientSize = view.Size, StartPosition = FormStartPosition.CenterScreen };
			win.Controls.Add(view);
			win.FormClosed += (s, e) => view.ColorEvent?.Invoke();
			view.Winx = win;
			win.Show();
			if (isShowMsg)
			{
				MessageBox.Show(MsgText + "\n错误数：" + GetErrorCout(), title ?? "");
			}
			return view;
		}

		/// <summary>关上结果窗</summary>
		public static void Clsoe(Form winx)
		{
			if (winx != null && !winx.IsDisposed)
			{
				winx.Close();
			}
		}

		public new void Close()
		{
			Clsoe(Winx);
		}
	}
}
