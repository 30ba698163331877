using System.Drawing;

namespace App.Config
{
	/// <summary>选中的资料（注记）通知</summary>
	public delegate void UpZJEvent(ZJdat zj);

	/// <summary>资料框与锚点的对应关系</summary>
	public enum AnchorDat
	{
		上左,
		下左,
		上右,
		下右,
		中中,
		上中,
		下中,
		中左,
		中右,
	}

	/// <summary>资料的显示设置</summary>
	public class ZJdatSet
	{
		public bool is禁用;
	}

	/// <summary>区域中的一项资料（注记）：锚点位置为控件宽高的比例 xbl、ybl</summary>
	public class ZJdat
	{
		public string name = "";
		public double xbl = 0.5;
		public double ybl = 0.5;
		public AnchorDat anchor;
		public ZJdatSet tsd = new ZJdatSet();
		/// <summary>最近一次绘制时的图框（点选、拖动用）</summary>
		[System.Xml.Serialization.XmlIgnore]
		public Rectangle rect;

		public override string ToString()
		{
			return name;
		}
	}
}
