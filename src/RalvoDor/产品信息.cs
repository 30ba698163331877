namespace RalvoDor
{
	/// <summary>
	/// 产品信息（AppHost.cp）：调用方读到的字段。
	/// </summary>
	public class 产品信息
	{
		/// <summary>产品名称：与购买身份所报的名称相同</summary>
		public string 产品名称 = LanriNex.MainUI.MainUI.Buy.BuyView.产品名称;
	}

	public partial class AppHost
	{
		/// <summary>产品信息</summary>
		public static 产品信息 cp = new 产品信息();
	}
}
