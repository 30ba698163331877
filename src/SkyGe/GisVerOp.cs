using System.IO;
using OSGeo.OGR;
using SkyGe.GisVer;

namespace SkyGe
{
	// 一个矢量文件（shapefile 数据源）：建、开、存、关，以及按文件删、复制 shapefile（.shp 连同 .shx、.dbf 等）
	public class GisVerOp
	{
		public const string ShpDriver = "ESRI Shapefile";
		private static readonly string[] Parts = { ".shp", ".shx", ".dbf", ".prj", ".cpg", ".sbn", ".sbx", ".qix" };

		public DataSource ds;
		public Lays ls;

		private GisVerOp(DataSource ds)
		{
			this.ds = ds;
			ls = new Lays(this);
		}

		// 新建；driver 为 OGR 驱动名，这里只有 shapefile
		public static GisVerOp CreateVerFile(string path, string driver)
		{
			Ogr.RegisterAll();
			Driver d = Ogr.GetDriverByName(driver) ?? Ogr.GetDriverByName(ShpDriver);
			return new GisVerOp(d.CreateDataSource(path, null));
		}

		// 打开（可写）；打不开为 null
		public static GisVerOp OpenVerFile(string path)
		{
			Ogr.RegisterAll();
			DataSource ds = Ogr.Open(path, 1);
			return ds == null ? null : new GisVerOp(ds);
		}

		public static void DelShp(string shp)
		{
			foreach (string ext in Parts)
			{
				string f = Path.ChangeExtension(shp, ext);
				if (File.Exists(f))
				{
					File.Delete(f);
				}
			}
		}

		public static void CopyShp(string from, string to)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(to)));
			DelShp(to);
			foreach (string ext in Parts)
			{
				string f = Path.ChangeExtension(from, ext);
				if (File.Exists(f))
				{
					File.Copy(f, Path.ChangeExtension(to, ext), true);
				}
			}
		}

		// 写出改过的图层；bSetVR 原为同时写空间索引，这里不建索引
		public void Save(bool bSetVR)
		{
			ds.FlushCache();
		}

		public void Close()
		{
			ds.Dispose();
		}
	}
}
