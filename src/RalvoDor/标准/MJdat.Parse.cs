using System.Globalization;

namespace RalvoDor.标准
{
    /// <summary>
    /// 面积系数的一项：从文本 code 解析。写法（AreaFormulas.AreaCalculator 用 ";" 把多项连起来）：
    ///   系数[@楼层][顶][,部件名称[,最小面积[,层高]]][#标记]
    /// 系数：小数（"1"、"0.5"、"0"），"镂空"（系数 0，镂空），"固定12.5"（固定值 12.5 平方米）；省略为 1。
    /// 楼层：省略为任意楼层；"3" 第 3 层；"1-3" 1 至 3 层；"3-" 3 层以上；"-3" 至 3 层；地下层写 B："B1" 即 -1 层。
    /// "顶"：顶面层。解析不了的文本 IsOk 为 false。
    /// </summary>
    public partial class MJdat
    {
        public MJdat(string text)
        {
            code = text ?? "";
            name = "";
            标记 = "";
            Ratio = 1;
            IsOk = Parse(code.Trim());
        }

        bool Parse(string text)
        {
            if (text == "") return false;
            int hash = text.IndexOf('#');
            if (hash >= 0) { 标记 = text.Substring(hash + 1).Trim(); text = text.Substring(0, hash); }
            string[] parts = text.Replace('，', ',').Split(',');
            if (parts.Length > 1) name = parts[1].Trim();
            if (parts.Length > 2 && parts[2].Trim() != "" && !TryNumber(parts[2], out TotalArea)) return false;
            if (parts.Length > 3 && parts[3].Trim() != "" && !TryNumber(parts[3], out 层高)) return false;
            string head = parts[0].Trim(), floors = "";
            int at = head.IndexOf('@');
            if (at >= 0) { floors = head.Substring(at + 1).Trim(); head = head.Substring(0, at).Trim(); }
            else if (head.EndsWith("顶")) { 是否顶面层 = true; head = head.Substring(0, head.Length - 1).Trim(); }
            if (floors.EndsWith("顶")) { 是否顶面层 = true; floors = floors.Substring(0, floors.Length - 1).Trim(); }
            return ParseRatio(head) && ParseFloors(floors);
        }

        bool ParseRatio(string s)
        {
            if (s == "") { Ratio = 1; return true; }
            if (s == "镂空") { 是否镂空 = true; Ratio = 0; return true; }
            if (s.StartsWith("固定")) { 是否固定值 = true; return TryNumber(s.Substring(2), out Ratio); }
            return TryNumber(s, out Ratio);
        }

        bool ParseFloors(string s)
        {
            if (s == "") return true;
            int dash = s.IndexOf('-');
            if (dash < 0)
            {
                if (!TryFloor(s, out StartFloor)) return false;
                EndFloor = StartFloor;
                return true;
            }
            string a = s.Substring(0, dash).Trim(), b = s.Substring(dash + 1).Trim();
            return (a == "" || TryFloor(a, out StartFloor)) && (b == "" || TryFloor(b, out EndFloor));
        }

        static bool TryFloor(string s, out int floor)
        {
            s = s.Trim().ToUpperInvariant();
            bool below = s.StartsWith("B");
            bool ok = int.TryParse(below ? s.Substring(1) : s, NumberStyles.None, CultureInfo.InvariantCulture, out floor);
            if (below) floor = -floor;
            return ok && floor != 0;
        }

        static bool TryNumber(string s, out double value)
        {
            return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0;
        }
    }
}
