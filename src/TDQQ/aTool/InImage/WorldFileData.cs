/*
 * Reads a six-value world file and opens the matching raster to get its pixel size, which together
 * give the image's extent. The constructor stops at the first failure; isFileOK becomes true only
 * after both steps succeed, and error holds a message on failure. Bounds uses xSize and ySize,
 * which stay zero until the raster opens.
 */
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
                // The far corner is the origin plus resolution times pixel count, with rotation
                // terms ignored; e.g. origin (1000, 2000), resolutions 0.5 and -0.5, 200×100
                // pixels gives (1100, 1950).
                BoundaryPoint p1 = new BoundaryPoint(左上角象素中心X坐标 + X方向上的象素分辨素 * xSize, 左上角象素中心Y坐标 + Y方向上的象素分辨素 * ySize);
                return new SortBox(new BoundaryPoint[] { p0, p1 });
            }
        }

        public SkyGIS.Raster.DatasetOperate DatasetOp;
        public double xSize;
        public double ySize;

        /// <summary>
        /// 读取影像的TFW文件(6行: X像素分辨率, X旋转系数, Y旋转系数, Y像素分辨率, 左上角X, 左上角Y)和影像大小
        /// </summary>
        public WorldFileData(string imgPath, string tfwPath)
        {
            error = "";
            // A missing world file leaves error empty and isFileOK false.
            if (!System.IO.File.Exists(tfwPath))
                return;
            string[] ss = System.IO.File.ReadAllLines(tfwPath);
            double[] v = new double[6];
            for (int i = 0; i < 6; i++)
            {
                // Fewer than six lines or any non-numeric line stops before any field is set; the
                // invariant culture makes '.' the decimal separator whatever the system locale.
                if (i >= ss.Length || !double.TryParse(ss[i].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v[i]))
                {
                    error = "TFW文件格式错误:" + tfwPath;
                    return;
                }
            }
            X方向上的象素分辨素 = v[0];
            X方向的旋转系数 = v[1];
            Y方向的旋转系数 = v[2];
            Y方向上的象素分辨素 = v[3];
            左上角象素中心X坐标 = v[4];
            左上角象素中心Y坐标 = v[5];
            try
            {
                DatasetOp = new SkyGIS.Raster.DatasetOperate(imgPath);
            }
            catch (System.Exception)
            {
                error = "无法读取影像:" + imgPath;
                return;
            }
            xSize = DatasetOp.RasterXSize;
            ySize = DatasetOp.RasterYSize;
            isFileOK = true;
        }

        /// <summary>
        /// Takes the second and third comma-separated fields as x and y, e.g. "P1,100.5,200.25"
        /// gives 100.5 and 200.25; fewer than three fields or a failed parse returns false.
        /// </summary>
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
            int expzbW = CoordinatePrecision.CoordinateDecimals.DecimalZeros.ToString().Length;
            int nowzbC = 0, nowzbW;
            // Counts the characters after the last '.', or the whole length if there is none.
            for (int i = zb.Length - 1; i >= 0; i--)
            {
                if (zb[i] == '.')
                {
                    break;
                }
                nowzbC++;
            }
            nowzbW = expzbW - nowzbC;
            // With 4 expected decimals, "12.5" counts 1 and becomes "12.5000"; strings already
            // that long are unchanged.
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
