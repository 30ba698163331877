/*
 * Describes one field: its group, name, alias, type, value, default, dictionary code, check rule
 * and two flags. It also derives display labels from the name and alias, makes a field-by-field
 * copy, and builds a WinForms tree node. The node points back to this item and is coloured by its
 * type.
 */
using System.Windows.Forms;
using System.Drawing;
namespace RalvoDor
{
    /// <summary>
    /// 字段描述，重新生成图形由于字段位置不同的问题，原则上不改变同一位置的字段内容
    /// </summary>
    public class 字段项
    {
        /// <summary>
        /// Leaves every string null and both flags false. Copy uses it and then assigns every field
        /// itself.
        /// </summary>
        public 字段项()
        {
        }

        // 其余文本为 ""（可直接 Trim、比较）
        public 字段项(string 组名, string 字段名, string 说明, string 字典, string 字段别名, autoType 类型, string 默认值)
        {
            this.组名 = 组名;
            this.字段名 = 字段名;
            this.说明 = 说明;
            this.字典 = 字典;
            this.字段别名 = 字段别名;
            this.类型 = 类型;
            this.默认值 = 默认值;
            引用字段 = 字段值 = 检查规则 = "";
        }

        /// <summary>
        /// 基础字段信息
        /// </summary>
        public string 组名;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string 字段名;
        /// <summary>
        /// 字段别名
        /// </summary>
        public string 字段别名;
        /// <summary>
        /// 字段说明
        /// </summary>
        public string 说明;
        /// <summary>
        /// 字段引用
        /// </summary>
        public string 引用字段;

        public autoType 类型;

        /// <summary>
        /// 当前字段填写值，为null则默认值
        /// </summary>
        public string 字段值;
        /// <summary>
        /// 字段默认值
        /// </summary>
        public string 默认值;

        /// <summary>
        /// 字典代码
        /// </summary>
        public string 字典;
        /// <summary>
        /// 检查规则
        /// </summary>
        public string 检查规则;
        public bool 不允许重复;
        /// <summary>
        /// 是否创建，该字段无子项数据不创建
        /// </summary>
        public bool 是否创建;

        /// <summary>
        /// 编辑节点名称
        /// </summary>
        public string 编辑节点名称
        {
            get
            {
                // For example, name "Age" with alias "年龄" gives "Age(年龄)". An alias alone gives
                // the alias. Otherwise the name is returned, even if it is empty.
                if (字段别名 != "" && 字段名 != "")
                {
                    return string.Format("{0}({1})", 字段名, 字段别名);
                }
                else if (字段别名 != "")
                {
                    return 字段别名;
                }
                else
                {
                    return 字段名;
                }
            }
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string 显示名称
        {
            get
            {
                // Unlike the edit label, this never combines the two values: the alias wins
                // whenever it is non-empty.
                if (字段别名 != "")
                {
                    return 字段别名;
                }
                else
                {
                    return 字段名;
                }
            }
        }

        /// <summary>
        /// 复制一个新字段
        /// </summary>
        /// <returns></returns>
        public 字段项 Copy()
        {
            // All twelve fields are assigned one by one, so a new field must be added here or
            // copies will lose it.
            return new 字段项() { 组名 = this.组名,字段名 = this.字段名,字段别名 = this.字段别名,说明 = this.说明,类型 = this.类型,字段值 = this.字段值,默认值 = this.默认值,字典 = this.字典,检查规则 = this.检查规则,是否创建 = this.是否创建,引用字段 = this.引用字段,不允许重复 = this.不允许重复 };
        }

        /// <summary>
        /// 生成节点
        /// </summary>
        /// <returns></returns>
        public TreeNode GetNode()
        {
            TreeNode node = null;
            // Image index 1 is used for both the normal and the selected image.
            node = new TreeNode(this.编辑节点名称,1,1);
            // Tag keeps this item, so tree handlers can get back to the field from the node.
            node.Tag = this;
            switch (this.类型)
            {
                case autoType.引用字段:
                    node.ForeColor = Color.ForestGreen;
                    break;
                case autoType.挂接修改字段:
                    node.ForeColor = Color.Blue;
                    break;
                default:
                    break;
            }
            // 只读字段 falls to the switch's default case and gets DarkRed here. Other unlisted types
            // keep the tree's default colour.
            if (类型 == autoType.只读字段)
            {
                node.ForeColor = Color.DarkRed;//只读
            }
            return node;
        }
    }
}
