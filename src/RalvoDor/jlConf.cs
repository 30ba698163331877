/*
 * Holds annotation display settings in public fields, and the constructor fills in starting values
 * that callers can overwrite afterwards.
 */
using System;
using LanriNex;
using System.Windows.Forms;

namespace RalvoDor
{
    public class jlConf
    {
        public string 字体样式;                       //注记显示的字体样式
        public Double 字体大小;                       //注记显示的字体大小
        public CADColor 字体颜色;          //注记显示的字体颜色
        public string 字体图层;                        //注记显示的图层
        public string 注记内容;                        //注记显示的内容表达式
        public Double 注记间距;                          //注记的间接
        public Double 注记最小距离;               //注记允许进行注记的最小距离
        public bool 不进行重复注记;                      //是否进行重复注记
        public bool 启用旋转;                                    //是否启用旋转角度
        public bool 注记在外部;                              // 是否注记在最外围处
        /// <summary>
        /// The minimum-distance and no-repeat fields are not set here, so they start at the
        /// language defaults of 0 and false.
        /// </summary>
        public jlConf()
        {
            字体样式 = "";
            字体大小 = 1.0;
            字体颜色 = CADColor.Red;
            字体图层 = "ZJJL";
            注记内容 = "[实测长度]";
            注记间距 = 0.5;
            启用旋转 = true;
            注记在外部 = true;
        }
    }
}
