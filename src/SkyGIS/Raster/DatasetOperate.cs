using System.Drawing;

namespace SkyGIS.Raster
{
	/// <summary>
	/// 栅格数据集: 影像文件的像素大小
	/// </summary>
	public class DatasetOperate
	{
		public int RasterXSize;
		public int RasterYSize;

		public DatasetOperate(string path)
		{
			using (Image img = Image.FromFile(path))
			{
				RasterXSize = img.Width;
				RasterYSize = img.Height;
			}
		}
	}
}
