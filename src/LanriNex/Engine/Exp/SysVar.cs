using System.IO;

namespace LanriNex.Engine.Exp
{
	/// <summary>当前图纸的文件变量（SkyGIS.o.e.sv）</summary>
	public class SysVar
	{
		string fileCache;

		/// <summary>当前图纸的文件（全路径；未保存的图纸为文档名）</summary>
		public string File
		{
			get
			{
				var doc = SkyGIS.o.doc;
				return string.IsNullOrEmpty(doc.Database.Filename) ? doc.Name : doc.Database.Filename;
			}
		}

		/// <summary>图纸所在的文件夹，带结尾的分隔符</summary>
		public string FileDir
		{
			get
			{
				string dir = Path.GetDirectoryName(File);
				return string.IsNullOrEmpty(dir) ? "" : dir + Path.DirectorySeparatorChar;
			}
		}

		/// <summary>不带扩展名的文件名</summary>
		public string FileNameNoKZM
		{
			get { return Path.GetFileNameWithoutExtension(File); }
		}

		/// <summary>缓存所属的图纸文件；未设时为当前图纸</summary>
		public string FileCache
		{
			get { return fileCache ?? File; }
			set { fileCache = value; }
		}

		/// <summary>屏幕（当前视图）的中心点：系统变量 VIEWCTR</summary>
		public SkyGe.GisBase.BoundaryPoint 屏幕中心点
		{
			get
			{
				var p = (Autodesk.AutoCAD.Geometry.Point3d)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("VIEWCTR");
				return new SkyGe.GisBase.BoundaryPoint(p.X, p.Y);
			}
		}
	}
}
