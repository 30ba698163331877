/*
 * Four public commands, each tagged with a 功能 attribute, whose bodies only pass their own method
 * name to UiHelper.qpk气泡框 and return; they share no state, so they can run in any order.
 */
using System.Collections.Generic;
using System.Data.Odbc;
using Entity = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>;
using Microsoft.Win32;
using System.Windows.Forms;



namespace RalvoDor
{
    public class 图表输出
    {
        /// <summary>
        /// The 排序 values 1 to 4 match the number prefixes in each 功能名称, and the 默认命令 values f1 to
        /// f4 follow the same order.
        /// </summary>
        [功能(排序 = 1, 功能名称 = "1、宗地草图", 图标 = @"资源\功能.png", 默认命令 = "f1")]
        public void 宗地草图()
        {
            UiHelper.qpk气泡框("宗地草图");
            return;

        }

        [功能(排序 = 2, 功能名称 = "2、宗地图", 图标 = @"资源\功能.png", 默认命令 = "f2")]
        public void 宗地图()
        {
            UiHelper.qpk气泡框("宗地图");
            return;

        }

        [功能(排序 = 3, 功能名称 = "3、房屋权属界线示意图", 图标 = @"资源\功能.png", 默认命令 = "f3")]
        public void 房屋权属界线示意图()
        {
            UiHelper.qpk气泡框("房屋权属界线示意图");
            return;
        }

        [功能(排序 = 4, 功能名称 = "4、房产分户分层图", 图标 = @"资源\功能.png", 默认命令 = "f4")]
        public void 房产分户分层图()
        {
            UiHelper.qpk气泡框("房产分户分层图");
            return;
        }





    }
}
