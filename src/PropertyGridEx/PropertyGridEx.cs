using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PropertyGridEx
{
	/// <summary>
	/// 属性表：PropertyGrid 加上只读（ReadOnly 时改的值退回原值）和它自己的说明区标题、说明文字、工具条。
	/// 说明区的两个标签和工具条是 PropertyGrid 自己的子控件（.NET 与 Mono 都是），从子控件中找出。
	/// </summary>
	public class PropertyGridEx : PropertyGrid
	{
		private readonly Label ownTitle = new Label();
		private readonly Label ownDescription = new Label();
		private readonly ToolStrip ownToolStrip = new ToolStrip();

		public PropertyGridEx()
		{
			PropertyValueChanged += (s, e) =>
			{
				if (ReadOnly && e.ChangedItem.PropertyDescriptor != null)
				{
					object owner = e.ChangedItem.Parent?.Value ?? SelectedObject;
					PropertyDescriptor property = e.ChangedItem.PropertyDescriptor;
					if (owner != null && property.ComponentType.IsInstanceOfType(owner))
					{
						property.SetValue(owner, e.OldValue);
					}
					Refresh();
				}
			};
		}

		/// <summary>只读：看得见，改不了</summary>
		[DefaultValue(false)]
		public bool ReadOnly { get; set; }

		/// <summary>说明区的图</summary>
		[DefaultValue(null)]
		public Image DocCommentImage { get; set; }

		/// <summary>说明区的标题（粗体那个）</summary>
		[Browsable(false)]
		public Label DocCommentTitle => DocLabels()?[0] ?? ownTitle;

		/// <summary>说明区的说明文字</summary>
		[Browsable(false)]
		public Label DocCommentDescription => DocLabels()?[1] ?? ownDescription;

		/// <summary>顶上的工具条（排序、分类按钮）</summary>
		[Browsable(false)]
		public ToolStrip ToolStrip => Controls.OfType<ToolStrip>().FirstOrDefault() ?? ownToolStrip;

		// 说明区：恰有两个标签的子控件，标题在前
		private Label[] DocLabels()
		{
			foreach (Control child in Controls)
			{
				Label[] labels = child.Controls.OfType<Label>().ToArray();
				if (labels.Length == 2)
				{
					return labels[0].Top <= labels[1].Top ? labels : new[] { labels[1], labels[0] };
				}
			}
			return null;
		}
	}
}
