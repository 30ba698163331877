using System.Collections.Generic;

namespace RalvoDor._3输出.导航.MapForm
{
	/// <summary>出图（裁剪）配置：参与裁剪的图层、按比例缩放的文本与圆圈所在图层、范围外扩</summary>
	public class CuttingMainDat
	{
		/// <summary>裁剪出图的面（线）图层（可写转义名，如 宗地）</summary>
		public List<string> 裁剪图层 = new List<string>();
		/// <summary>随图缩放的文本图层</summary>
		public List<string> 缩放_文本 = new List<string>();
		/// <summary>随图缩放的圆圈（点符号）图层</summary>
		public List<string> 缩放_圆圈 = new List<string>();
		/// <summary>出图范围比对象范围外扩的比例</summary>
		public double 外扩 = 0.1;
	}
}
