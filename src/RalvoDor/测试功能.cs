/*
 * Declares an empty class whose attribute sets an icon path, sort order 7 and hidden flag.
 */
using LanriNex;
using SkyGIS;
using OSGeo.OGR;
using System.Windows.Forms;
using Autodesk.AutoCAD.Interop;

namespace RalvoDor
{
    [功能组(图标 = @"资源\模块.png", 排序 = 7, 是否隐藏 = true)]
    public class 测试功能
    {
        public 测试功能()
        {
        }
    }
}
