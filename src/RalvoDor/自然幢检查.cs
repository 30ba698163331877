/*
 * Four public commands in the 工作步骤一 region, each tagged with a 功能 attribute giving order, label,
 * icon and default command; each body only hands its method name to UiHelper.qpk气泡框 and then
 * returns, with no state shared between them.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using Entity = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;
using Microsoft.Win32;
using System.Windows.Forms;

namespace RalvoDor
{
    public class 自然幢检查
    {
        #region 工作步骤一

        [功能(排序 = 1, 功能名称 = "1、自然幢拓扑检查", 图标 = @"资源\功能.png", 默认命令 = "f1")]
        public void 自然幢拓扑检查()
        {
            UiHelper.qpk气泡框("自然幢拓扑检查");

            return;


        }

        [功能(排序 = 2, 功能名称 = "2、自然幢重构修复", 图标 = @"资源\功能.png", 默认命令 = "f2")]
        public void 自然幢重构修复()
        {
            UiHelper.qpk气泡框("自然幢重构修复");

            return;


        }

        [功能(排序 = 3, 功能名称 = "3、权属线/自然幢/房屋/(包含检查)", 图标 = @"资源\功能.png", 默认命令 = "f3")]
        public void 自然幢房屋权属线综合拓扑检查()
        {
            UiHelper.qpk气泡框("自然幢房屋权属线综合拓扑检查");

            return;
        }

        /// <summary>
        /// The label reads 自然幢夹点叠合, while the string passed is the method name 自然幢夹点修复.
        /// </summary>
        [功能(排序 = 4, 功能名称 = "4、自然幢夹点叠合", 图标 = @"资源\功能.png", 默认命令 = "f4")]
        public void 自然幢夹点修复()
        {
            UiHelper.qpk气泡框("自然幢夹点修复");

            return;
        }


        #endregion
    }
}
