using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SkyNet;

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

		/// <summary>
		/// 按次登记（模板输出前）：把校验文字 yzText 连同本机的购买身份发给开发商的服务器（记忆.zmq服务器），等它回复。
		/// 回复为“结果&amp;电话&amp;标识码”，返回结果（调用方比对放行的文字），电话、标识码记到 tel、bsm；
		/// 没有回复时返回 ""。此处的服务器是只拒绝的替身，返回的是它拒绝的文字。
		/// </summary>
		public static string RegFunDat(string yzText, out string tel, out string bsm)
		{
			tel = "";
			bsm = "";
			string reply = null;
			zmq身份 b = LanriNex.MainUI.MainUI.Buy.BuyView.Getzmq身份("");
			b.其他信息 = yzText;
			b.m1 = "RegFunDat";
			SkyCADEngine.SkyZmq.zmq.msg.SendObject(b, RequestType.选择检查, msg => reply = msg.dat);
			Stopwatch sw = Stopwatch.StartNew();
			while (reply == null && sw.ElapsedMilliseconds < SkyCADEngine.SkyZmq.zmq.msg.等待毫秒)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			if (reply == null)
			{
				return "";
			}
			string[] ss = reply.Split('&');
			if (ss.Length >= 3)
			{
				tel = ss[1];
				bsm = ss[2];
			}
			return ss[0];
		}

		/// <summary>程序中藏起的文字的原文；此处的文字原本就是明文，原样返回</summary>
		public static string LZOout(string text)
		{
			return text;
		}
	}
}
