using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace TDQQ.aTool.InImage
{
    public class WorldFileData
    {
        /// <summary>
        /// X方向上的象素分辨率（若图像不旋转，就是象素大小；否则其符号也需要考虑应用）
        /// </summary>
        public double X方向上的象素分辨素;
        /// <summary>
        /// X方向的旋转系数（若图像不旋转，无此项）
        /// </summary>
        public double X方向的旋转系数;
        /// <summary>
        /// Y方向的旋转系数（若图像不旋转，无此项）
        /// </summary>
        public double Y方向的旋转系数;
        /// <summary>
        /// Y方向上的象素分辨率（若图像不旋转，就是象素大小；否则其符号也需要考虑应用）
        /// </summary>
        public double Y方向上的象素分辨素;
        /// <summary>
        /// 左上角象素中心X坐标
        /// </summary>
        public double 左上角象素中心X坐标;
        /// <summary>
        /// 左上角象素中心Y坐标
        /// </summary>
        public double 左上角象素中心Y坐标;

        public bool isFileOK;

        public string error;

        public SortBox Bounds
        {
            get
            {
                BoundaryPoint p0 = new BoundaryPoint(左上角象素中心X坐标, 左上角象素中心Y坐标);
                BoundaryPoint p1 = new BoundaryPoint(左上角象素中心X坐标 + X方向上的象素分辨素 * xSize, 左上角象素中心Y坐标 + Y方向上的象素分辨素 * ySize);
                return new SortBox(new BoundaryPoint[] { p0, p1 });
            }
        }

        public SkyGIS.Raster.DatasetOperate DatasetOp;
        public double xSize;
        public double ySize;

        private bool Get坐标(string a, out double x, out double y)
        {
            x = 0;
            y = 0;
            string[] ss = a.Replace("：", ":").Split(',');
            if (ss.Length < 3 || !double.TryParse(ss[1], out x))
            {
                return false;
            }
            if (!double.TryParse(ss[2], out y))
            {
                return false;
            }
            return true;
        }

        public string Get00(string zb)
        {
            int expzbW = UEbWXU1QjEwDRUNSo7q.D7vDVy1sEkWV7qQEx4o.pBkU6GwuOl.ToString().Length;
            int nowzbC = 0, nowzbW;
            for (int i = zb.Length - 1; i >= 0; i--)
            {
                if (zb[i] == '.')
                {
                    break;
                }
                nowzbC++;
            }
            nowzbW = expzbW - nowzbC;
            if (nowzbW > 0)
            {
                for (int j = 0; j < nowzbW; j++)
                {
                    zb += "0";
                }
            }
            zb = zb.Replace("。", "");
            return zb;
        }
    }
}
