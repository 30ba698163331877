using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CoreSYS
{
	/// <summary>
	/// MD5：小写十六进制文字。
	/// </summary>
	public static class MD5Op
	{
		/// <summary>文字（UTF-8）的 MD5</summary>
		public static string MD5Encoding(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
			}
		}

		/// <summary>文件内容的 MD5</summary>
		public static string GetMD5HashFromFile(string path)
		{
			using (MD5 md5 = MD5.Create())
			using (FileStream fs = File.OpenRead(path))
			{
				return ToHex(md5.ComputeHash(fs));
			}
		}

		private static string ToHex(byte[] hash)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash)
			{
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
