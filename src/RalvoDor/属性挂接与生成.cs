/*
 * Five public commands under the 属性数据检查 region, each tagged with a 功能 attribute and each only
 * passing its own method name to UiHelper.qpk气泡框 before returning; none reads or writes shared
 * state, so the order of calls does not matter to this code.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using Entity = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;
using Microsoft.Win32;
using System.Windows.Forms;



namespace RalvoDor
{
    public class 属性挂接与生成
    {
        #region 属性数据检查

        /// <summary>
        /// The string passed is the method name, not the 功能名称 label, so 'Excel原始表检查' here differs
        /// from the label '1、Excel属性表检查'.
        /// </summary>
        [功能(排序 = 1, 功能名称 = "1、Excel属性表检查", 图标 = @"资源\功能.png", 默认命令 = "f1")]
        public void Excel原始表检查()
        {
            UiHelper.qpk气泡框("Excel原始表检查");
            return;

        }

        [功能(排序 = 2, 功能名称 = "2、Excel属性表挂接到CAD", 图标 = @"资源\功能.png", 默认命令 = "f2")]
        public void Excel挂接到CAD()
        {
            UiHelper.qpk气泡框("Excel挂接到CAD");
            return;
        }

        /// <summary>
        /// The method name and its string use 计算宗地四至, while the label shows 处理宗地四至.
        /// </summary>
        [功能(排序 = 3, 功能名称 = "3、处理宗地四至", 图标 = @"资源\功能.png", 默认命令 = "f3")]
        public void 计算宗地四至()
        {
            UiHelper.qpk气泡框("计算宗地四至");
            return;
        }

        [功能(排序 = 4, 功能名称 = "4、处理界址点/界址线", 图标 = @"资源\功能.png", 默认命令 = "f4")]
        public void 计算界址点界址线()
        {
            UiHelper.qpk气泡框("计算界址点界址线");
            return;
        }

        [功能(排序 = 4, 功能名称 = "5、导出天空数据库", 图标 = @"资源\功能.png", 默认命令 = "f5")]
        public void 导出天空数据库()
        {
            UiHelper.qpk气泡框("导出天空数据库");
            return;
        }

        #endregion


    }
}
