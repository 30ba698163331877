using System.IO;
using System.Windows.Forms;

namespace SkyGe.CoorExp
{
	public static class CoorOp
	{
		// 选坐标系：选一个 .prj 文件，读出其中的 WKT；取消则为 null
		public static CoorDat ShowSelectCoor()
		{
			using (OpenFileDialog d = new OpenFileDialog { Title = "选择坐标系", Filter = "坐标系文件(*.prj)|*.prj" })
			{
				if (d.ShowDialog() != DialogResult.OK)
				{
					return null;
				}
				return new CoorDat { WKT = File.ReadAllText(d.FileName).Trim() };
			}
		}
	}
}
