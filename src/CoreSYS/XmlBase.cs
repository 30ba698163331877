using System;
using System.IO;
using System.Xml.Serialization;
using LanriNex;

namespace CoreSYS
{
	/// <summary>
	/// 存为 XML 文件的设置/数据：Read 读出（文件不在或读不出时新建），Save 写回读出的文件。
	/// </summary>
	[Serializable]
	public class XmlBase
	{
		/// <summary>读出（或将写入）的文件</summary>
		[XmlIgnore]
		public string XmlFile { get; set; }

		/// <summary>用 io（XmlIO&lt;T&gt; 的类型）读 file；文件不在或读不出时用 fun 新建。</summary>
		public static XmlBase Read(string file, Type io, VoidFun fun)
		{
			XmlBase dat = null;
			if (File.Exists(file))
			{
				try { dat = ((XmlIO)Activator.CreateInstance(io)).Load(file) as XmlBase; }
				catch (Exception) { dat = null; }
			}
			if (dat == null) dat = fun() as XmlBase;
			if (dat != null) dat.XmlFile = file;
			return dat;
		}

		/// <summary>写回 XmlFile；写不成返回 false</summary>
		public bool Save()
		{
			if (string.IsNullOrEmpty(XmlFile)) return false;
			try
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(XmlFile));
				if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
				using (var w = new StreamWriter(XmlFile, false, System.Text.Encoding.UTF8))
					new XmlSerializer(GetType()).Serialize(w, this);
				return true;
			}
			catch (Exception) { return false; }
		}

		/// <summary>写到 file（以后的 Save 也写到它）</summary>
		public bool Save(string file)
		{
			XmlFile = file;
			return Save();
		}
	}

	/// <summary>XML 读写器</summary>
	public abstract class XmlIO
	{
		public abstract object Load(string file);
	}

	/// <summary>T 类型的 XML 读写器</summary>
	public class XmlIO<T> : XmlIO
	{
		public static new Type GetType() { return typeof(XmlIO<T>); }

		public override object Load(string file)
		{
			using (var r = new StreamReader(file, true))
				return new XmlSerializer(typeof(T)).Deserialize(r);
		}
	}
}
