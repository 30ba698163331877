// Stand-in for AutoCAD's Autodesk.AutoCAD.Colors (the host can't be had here).
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByLayer = 0xC0, ByBlock = 0xC1, ByColor = 0xC2, ByAci = 0xC3, Foreground = 0xC5, None = 0xC8 }

    public sealed class Color
    {
        static readonly byte[,] aci = { { 255, 0, 0 }, { 255, 255, 0 }, { 0, 255, 0 }, { 0, 255, 255 }, { 0, 0, 255 }, { 255, 0, 255 }, { 255, 255, 255 }, { 128, 128, 128 }, { 192, 192, 192 } };
        short index;
        Color() { }
        public ColorMethod ColorMethod { get; private set; }
        public byte Red { get; private set; }
        public byte Green { get; private set; }
        public byte Blue { get; private set; }

        // For a true colour this is the nearest of the first nine ACI colours (the stand-in keeps no full ACI palette).
        public short ColorIndex => index;
        public static Color FromColorIndex(ColorMethod method, short colorIndex)
        {
            if (colorIndex == 256 || method == ColorMethod.ByLayer) return new Color { ColorMethod = ColorMethod.ByLayer, index = 256 };
            if (colorIndex == 0 || method == ColorMethod.ByBlock) return new Color { ColorMethod = ColorMethod.ByBlock, index = 0 };
            var c = new Color { ColorMethod = method == ColorMethod.None ? ColorMethod.None : ColorMethod.ByAci, index = colorIndex };
            if (colorIndex >= 1 && colorIndex <= 9) { c.Red = aci[colorIndex - 1, 0]; c.Green = aci[colorIndex - 1, 1]; c.Blue = aci[colorIndex - 1, 2]; }
            return c;
        }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            var c = new Color { ColorMethod = ColorMethod.ByColor, Red = red, Green = green, Blue = blue, index = 7 };
            int best = int.MaxValue;
            for (int i = 0; i < 9; i++)
            {
                int d = Sq(red - aci[i, 0]) + Sq(green - aci[i, 1]) + Sq(blue - aci[i, 2]);
                if (d < best) { best = d; c.index = (short)(i + 1); }
            }
            return c;
        }

        static int Sq(int v) => v * v;
        public override string ToString() =>
            ColorMethod == ColorMethod.ByLayer ? "BYLAYER" : ColorMethod == ColorMethod.ByBlock ? "BYBLOCK" :
            ColorMethod == ColorMethod.ByColor ? Red + "," + Green + "," + Blue : index.ToString();
    }
}
