using System.Windows.Forms;

namespace LanriNex2
{
	/// <summary>
	/// 购买：购买只经开发商办理。
	/// </summary>
	public static class SkyCmdOp
	{
		/// <summary>
		/// 购买窗口：说明购买须经开发商办理，而此处连不上开发商。不授予任何东西。
		/// </summary>
		public static void ShowBuyForm(string 产品名称)
		{
			MessageBox.Show(string.Format("购买“{0}”须经开发商办理，此处连不上开发商，未购买。", 产品名称), "购买");
		}
	}
}
