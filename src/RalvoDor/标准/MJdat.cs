/*
 * Describes area-calculation rules and renders them as Chinese display text for a WinForms tree.
 * MJdat holds a ratio or fixed area, an optional floor range and display flags. 优先级 ranks how
 * narrow the floor range is. GetText and GetText面积算法 turn the rule into a formula label and an
 * algorithm description, and GetNode wraps GetText in a TreeNode. FloorInfo pairs a floor number
 * and its areas with an MJdat.
 */
using System;
using System.Windows.Forms;
namespace RalvoDor.标准
{
    /// <summary>
    /// 楼层数据
    /// </summary>
    public class FloorInfo
    {
        public int 楼层;
        public double 建筑面积;
        public double 建筑面积_原始精度;
        public double 系数;
        public MJdat 公式;

        public FloorInfo()
        {
            
        }

    }
    /// <summary>
    /// 面积计算数据
    /// </summary>
    public partial class MJdat
    {
        public string code;
        public string name;
        public double TotalArea;
        public bool 是否镂空;
        /// <summary>
        /// 0 means excluded or hollow, 0.5 half, 1 full, and any other value is a multiplier,
        /// unless 是否固定值 is set.
        /// </summary>
        public double Ratio;
        /// <summary>
        /// A value of 0 leaves that end of the floor range open. EndFloor works the same way.
        /// </summary>
        public int StartFloor;
        public int EndFloor;
        public bool 是否顶面层;//计算带有顶面标识的面积时,以防有些使用顶面面积时把吊顶也算进去,所以设置此标识
        /// <summary>
        /// When true, Ratio is shown as a fixed area in square metres rather than as a multiplier.
        /// </summary>
        public bool 是否固定值;
        public double 层高;
        public bool IsOk;
        public string 标记;    

        /// <summary>
        /// 取部件名称
        /// </summary>
        /// <param name="原始部件"></param>
        /// <returns></returns>
        public string 取部件名称(string 原始部件)
        {
            // A blank name falls back to the caller's part name. name must be non-null because
            // Trim is called on it.
            if (name.Trim() == "")
                return 原始部件;
            return name;
        }

        /// <summary>
        /// 优先级
        /// </summary>
        public int 优先级
        {
            get
            {
                // Lower values mean a narrower range. For example, 3..3 gives 1, 2..5 gives 2,
                // 0..5 or 4..0 gives 3, and 0..0 gives 4.
                if (StartFloor == EndFloor && EndFloor != 0)
                    return 1;
                if (StartFloor != 0 && EndFloor != 0)
                    return 2;
                if (StartFloor != 0 || EndFloor != 0)
                    return 3;
                return 4;
            }
        }

        /// <summary>
        /// 是否为任意楼层
        /// </summary>
        public bool 是否为任意楼层
        {
            get
            {
                return StartFloor == 0 && EndFloor == 0;
            }
        }

        /// <summary>
        /// 得到计算文本
        /// </summary>
        /// <returns></returns>
        public string GetText()
        {
            // Rules that are not IsOk produce no text.
            if (!IsOk)
                return "";
            string str = "";
            string str1 = "";
            string 计算文本=""; 
            // The ratio suffix is chosen first. It is saved in str1 because str is then reused for
            // the floor text.
            if (Ratio == 0 && !是否固定值)
            {
                if (是否镂空)
                    str = "  (镂空)";
                else
                    str = "  (忽略)";
            }
            else if (Ratio == 0.5 && !是否固定值)
            {
                str = "*0.5";
            }
            else if (Ratio == 1 && !是否固定值)
            {
                str = "";
            }
            else
            {
                if (是否固定值)
                    str = string.Format("(固定值{0}平方米)", Ratio);
                else
                    str = string.Format("*{0}", Ratio);
            }
            str1 = str;
            // For example, 3..7 gives "3-7层", 0..5 gives "至5层", and 4..0 gives "4层以上".
            if (StartFloor != 0 && EndFloor != 0)
            {
                if (StartFloor != EndFloor)
                {
                    str = string.Format("{0}-{1}层", StartFloor, EndFloor);
                }
                else
                {
                    str = string.Format("{0}层", StartFloor, EndFloor);
                }
            }
            else
            {
                if (StartFloor == 0 && EndFloor == 0)
                {
                    str = "";
                }
                else
                {
                    if (StartFloor == 0)
                        str = "至" + EndFloor.ToString() + "层";
                    else
                        str = StartFloor.ToString() + "层以上";
                }
            }
            计算文本 = str.Replace("*", "×");
            if (name.Trim() == "")
            {
                if (是否顶面层&&!是否镂空)
                    计算文本 += "(顶面处理)" + str1;
                else
                    计算文本 += str1;
            }
            else
            {
                if (是否顶面层&&!是否镂空)
                    计算文本 += "  " + name+"(部分镂空)" + str1;
                else
                    计算文本 += "  " + name + " " + str1;
            }
            // For example, Ratio 1, floors 2..2, a blank name, 层高 3 and a blank 标记 give
            // "2层[层高:3]平方米".
            if (TotalArea > 0) 
                计算文本 += string.Format("[最小面积:{0:F2}]", TotalArea);
            if (层高 > 0)
                计算文本 += string.Format("[层高:{0}]", 层高);
            // 标记 must be non-null because Trim is called on it.
            if (标记.Trim() != "")
                计算文本 += string.Format("[标记:{0}]", 标记);
            计算文本 +="平方米";
            return 计算文本;
        }
        /// <summary>
        /// 得到计算算法文本
        /// </summary>
        /// <returns></returns>
        public string GetText面积算法()
        {
            string str, 计算文本;
            if (IsOk)
            {
                str = "";
                // Unlike GetText, this text ignores the floor range and name. It only describes
                // the ratio and the minimum area.
                if (Ratio == 0 && !是否固定值)
                {
                    if (是否镂空)
                        str = "=应扣建筑面积";
                    else
                        str = "=不计算";
                }
                else
                {
                    if (Ratio == 0.5 && !是否固定值)
                    {
                        str = "=层高>2.2m且<2.4m";
                    }
                    else if (Ratio == 1 && !是否固定值)
                    {
                        str = "=建筑面积";
                    }
                    else
                    {
                        if (是否固定值)
                            str = string.Format("=固定值（{0}平方米）", Ratio);
                        else
                            str = string.Format("=建筑面积x{0}%", (Ratio * 100).ToString("F0"));
                    }
                }
                计算文本 = str;
                if (TotalArea > 0) 
                    计算文本 += string.Format("[最小面积:{0:F2}]", TotalArea);
                return 计算文本;
            }
            return "";
        }
        /// <summary>
        /// 得到一个树节点
        /// </summary>
        /// <returns></returns>
        public TreeNode GetNode(int index,int cout,ContextMenuStrip menu)
        {
            // The node text always starts with code. Valid rules append their GetText label, and
            // other rules are marked in red.
            TreeNode node = new TreeNode(string.Format("{0}", code));
            node.ContextMenuStrip = menu;
            if (IsOk)
            {
                node.Text = string.Format("{0} - {1}{2}", node.Text, GetText(),"");
            }
            else
            {
                node.Text += string.Format("[OK]");
                node.ForeColor = System.Drawing.Color.Red;
            }
            return node;
        }
        /// <summary>
        /// 从文本到回来
        /// </summary>
        private void Parse计算文本(string a, out string t1, out string t2)
        {
            t1 = "";t2 = "";
            // Only the first '*' splits the text. For example, "A*B*C" gives t2 "A" and t1 "B*C",
            // and text without '*' leaves t1 empty.
            string[]tsStr = a.Split('*');
            t2 = tsStr[0];
            if (tsStr.Length < 2)
            {
            }
            else
            {
                t1 = a.Substring(t2.Length + 1, a.Length - t2.Length - 1);                
            }
        }

    }
}
