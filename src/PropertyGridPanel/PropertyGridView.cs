using System.Collections.Generic;
using System.Windows.Forms;

namespace PropertyGridPanel
{
	/// <summary>右侧选项卡里的属性表：上面一行标题，下面是选中对象的属性</summary>
	public class PropertyGridView : UserControl
	{
		public delegate void KeyHandler(object sender, KeyEventArgs e);

		/// <summary>changedItem：值改过的属性；selectedItem：表中选中的属性</summary>
		public delegate void GridItemChangedHandler(GridItem changedItem, GridItem selectedItem);

		public KeyHandler OnKey;

		public GridItemChangedHandler SelectionChangedCallback;

		public PropertyGridView()
		{
			PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
			HeaderLabel = new Label { Dock = DockStyle.Top, AutoSize = false };
			PropertyGrid.KeyUp += (s, e) => OnKey?.Invoke(s, e);
			PropertyGrid.PropertyValueChanged += (s, e) => SelectionChangedCallback?.Invoke(e.ChangedItem, PropertyGrid.SelectedGridItem);
			Controls.Add(PropertyGrid);
			Controls.Add(HeaderLabel);
		}

		public PropertyGrid PropertyGrid { get; }

		public Label HeaderLabel { get; }

		/// <summary>标题行的高度随字体，宽度随表</summary>
		public void LayoutHeaderLabel()
		{
			HeaderLabel.Height = HeaderLabel.Font.Height + 6;
			HeaderLabel.Width = Width;
		}

		/// <summary>表中所有的项（分类和属性），自上而下</summary>
		public List<GridItem> GetAllGridItems()
		{
			var items = new List<GridItem>();
			GridItem root = PropertyGrid.SelectedGridItem;
			while (root != null && root.Parent != null)
			{
				root = root.Parent;
			}
			if (root != null)
			{
				Add(root.GridItems, items);
			}
			return items;
		}

		static void Add(GridItemCollection from, List<GridItem> to)
		{
			foreach (GridItem item in from)
			{
				to.Add(item);
				Add(item.GridItems, to);
			}
		}

		/// <summary>选中名为 label 的项，能展开的展开</summary>
		public void ExpandGridItemByLabel(string label)
		{
			foreach (GridItem item in GetAllGridItems())
			{
				if (item.Label == label)
				{
					if (item.Expandable)
					{
						item.Expanded = true;
					}
					item.Select();
					return;
				}
			}
		}
	}
}
