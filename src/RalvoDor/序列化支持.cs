using System.IO;
using System.Xml.Serialization;

namespace RalvoDor
{
	/// <summary>
	/// 序列化支持：把配置对象以 XML 保存到文件，再从文件读回。
	/// </summary>
	public class 序列化支持
	{
		/// <summary>保存路径</summary>
		[XmlIgnore]
		public string 保存路径;

		public void 保存()
		{
			保存(保存路径);
		}

		public void 保存(string path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (var stream = File.Create(path))
			{
				new XmlSerializer(GetType()).Serialize(stream, this);
			}
		}

		/// <summary>
		/// 读取文件，文件不存在或格式不对时返回 null。
		/// </summary>
		public static T 读<T>(string path) where T : class
		{
			if (!File.Exists(path))
			{
				return null;
			}
			try
			{
				using (var stream = File.OpenRead(path))
				{
					return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
				}
			}
			catch (System.InvalidOperationException)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// 记忆支持：可保存到其保存路径的配置（总表、字典操作）的基类。
	/// </summary>
	public class 记忆支持 : 序列化支持
	{
	}
}
