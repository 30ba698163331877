using System;
using System.Security.Cryptography;
using System.Text;
using SkyNet;

namespace LanriNex.MainUI.MainUI.Buy
{
	/// <summary>
	/// 购买：本机的购买身份。
	/// </summary>
	public class BuyView
	{
		/// <summary>产品名称</summary>
		public const string 产品名称 = "地籍调查";

		/// <summary>
		/// 本机的购买身份：产品名称、机器码（本机名与用户名的摘要）、用户。
		/// </summary>
		public static zmq身份 Getzmq身份(string 用户)
		{
			string text = Environment.MachineName + "|" + Environment.UserName;
			string code;
			using (MD5 md5 = MD5.Create())
			{
				code = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
			}
			return new zmq身份 { 产品名称 = 产品名称, 机器码 = code, 用户 = 用户 ?? "" };
		}
	}
}
