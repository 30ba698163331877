using System;
using System.Collections.Generic;
using System.Linq;
using RalvoDor.标准;

namespace AreaFormulas
{
    /// <summary>
    /// 面积系数：文本（多项以 ";" 分开，每项的写法见 MJdat(string)）解析成 MJdat 项；Load 按楼层数和图形面积
    /// 算出各层的 FloorInfo（每层取优先级最高的一项，顶面层一项排在最后）。
    /// </summary>
    public class AreaCalculator
    {
        public List<MJdat> Formulas = new List<MJdat>();
        public List<FloorInfo> Floors = new List<FloorInfo>();
        int above, below;
        double shapeArea;

        public AreaCalculator(string text)
        {
            foreach (string item in (text ?? "").Split(';', '；'))
                if (item.Trim() != "") Formulas.Add(new MJdat(item.Trim()));
        }

        /// <summary>各项的文本，以 ";" 连起来。</summary>
        public string ToText()
        {
            return string.Join(";", Formulas.Select(t => t.code));
        }

        public string Text { get { return ToText(); } }

        public int GetItemCount()
        {
            return Formulas.Count;
        }

        /// <summary>楼层：CASS 码楼层，"3" 为地上 3 层，"1.3" 为地下 1 层、地上 3 层。</summary>
        public void Load(string floors, double area)
        {
            shapeArea = area;
            above = 1; below = 0;
            string[] parts = (floors ?? "").Split('.');
            int a, b;
            if (parts.Length >= 2 && int.TryParse(parts[0], out b) && int.TryParse(parts[1], out a)) { below = b; above = a; }
            else if (int.TryParse(floors, out a) && a > 0) above = a;
            Floors = new List<FloorInfo>();
            for (int floor = -below; floor <= above; floor++)
            {
                MJdat mj = Find(floor);
                if (floor != 0 && mj != null) Floors.Add(NewFloor(floor, mj));
            }
            MJdat top = Formulas.LastOrDefault(t => t.IsOk && t.是否顶面层);
            if (top != null) Floors.Add(NewFloor(top.EndFloor != 0 ? top.EndFloor : above, top));
        }

        FloorInfo NewFloor(int floor, MJdat mj)
        {
            double raw = mj.是否固定值 ? mj.Ratio : shapeArea * mj.Ratio;
            return new FloorInfo { 楼层 = floor, 公式 = mj, 系数 = mj.Ratio, 建筑面积_原始精度 = raw, 建筑面积 = Math.Round(raw, 2, MidpointRounding.AwayFromZero) };
        }

        MJdat Find(int floor)
        {
            return Formulas.Where(t => t.IsOk && !t.是否顶面层 && Covers(t, floor)).OrderBy(t => t.优先级).FirstOrDefault();
        }

        static bool Covers(MJdat t, int floor)
        {
            if (t.StartFloor != 0 && floor < t.StartFloor) return false;
            if (t.EndFloor != 0 && floor > t.EndFloor) return false;
            return true;
        }

        /// <summary>某层所用的一项；没有则为一个空项（IsOk 为 false）。</summary>
        public MJdat GetFormula(int floor)
        {
            return Find(floor) ?? new MJdat("");
        }

        /// <summary>各层建筑面积（已取位）之和。</summary>
        public double 建筑面积 { get { return Floors.Sum(t => t.建筑面积); } }

        /// <summary>各层建筑面积按原始精度之和。</summary>
        public double GetFootprintArea()
        {
            return Floors.Sum(t => t.建筑面积_原始精度);
        }

        /// <summary>占地面积：第 1 层镂空则为 0，否则为图形面积。</summary>
        public double 占地面积 { get { return GetFormula(1).是否镂空 ? 0 : shapeArea; } }

        public int GetFloorCount(bool aboveGround)
        {
            return aboveGround ? above : below;
        }

        /// <summary>楼层范围上限：层数与各项所写楼层中的最大者。</summary>
        public int GetFloorLimit(bool aboveGround)
        {
            int limit = GetFloorCount(aboveGround);
            foreach (MJdat t in Formulas.Where(t => t.IsOk))
                foreach (int f in new[] { t.StartFloor, t.EndFloor })
                    limit = Math.Max(limit, aboveGround ? f : -f);
            return limit;
        }
    }
}
