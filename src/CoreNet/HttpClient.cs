using System.Net;

namespace CoreNet
{
	/// <summary>
	/// HTTP 客户端：上传文件。
	/// </summary>
	public class HttpClient
	{
		/// <summary>把文件以 POST（multipart/form-data）传到 url，返回服务器回复的文字</summary>
		public string PostFile(string url, string file)
		{
			using (WebClient wc = new WebClient())
			{
				return System.Text.Encoding.UTF8.GetString(wc.UploadFile(url, "POST", file));
			}
		}
	}
}
