/*
 * Supplies the seventh command group, a numbered list of how-to topics for special cases. Each
 * method opens one topic through OSEnvironment.OpenUrl, either a web page or a PDF bundled in the
 * 帮助 folder under the plugin directory. The number at the start of each 功能名称 equals that entry's
 * 排序 value, so the captions read in order. New entries should follow this pattern, taking the next
 * number for both.
 */
using System.IO;
using System.Windows.Forms;
using CoreSYS;
namespace RalvoDor
{
    [功能组(图标="资源\\模块.png",排序=7,功能名称="特殊情况处理方法")]
  public class 特殊情况处理方法
    {


	[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "1、多楼层平面结构不同处理方法(分图层法)", 默认命令 = "t1",排序 = 1)]
        public void t1()
        {
            // Web topics take a fixed address, so they need no files beside the plugin, but they
            // do need network access.
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/155.html");
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "2、多楼层平面结构不同处理方法(最小单元法)", 默认命令 = "t2",排序 = 2)]
        public void t2()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/201.html");
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "3、字段属性配置详解", 默认命令 = "t3",排序 = 3)]
        public void t3()
        {
            // A local PDF path is handed to OpenUrl here, while the help group opens its bundled
            // files with OpenCmd. The path is built from the plugin directory and the 帮助
            // subfolder, so that file must ship there with this exact name.
            OSEnvironment.OpenUrl(Path.Combine(AppHost.PluginPaths.插件目录, "帮助", "字段配置详解.pdf"));
        }





		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "4、拓扑重构与自动修复详解", 默认命令 = "t4",排序 = 4)]
        public void t4()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/202.html");
        }





		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "5、房屋超出宗地或自然幢的处理方法", 默认命令 = "t5",排序 = 5)]
        public void t5()
        {
           OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/77.html");
        }




        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "6、如何处理顶面层（炮楼）和地下室", 默认命令 = "t6",排序 = 6)]
        public void t6()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cads-guide/186.html");
        }




		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "7、如何批量导入Excel到CASS宗地属性中", 默认命令 = "t7",排序 = 7)]
        public void t7()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/275.html");
        }



		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "8、普通多段线批量转为CASS可识别的权属线和房屋线", 默认命令 = "t8",排序 = 8)]
        public void t8()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/188.html");
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "9、如何根据房屋线快速生成宗地线", 默认命令 = "t9",排序 = 9)]
        public void t9()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/275.html");
        }


        /// <summary>
        /// 默认命令 here is y1, not the method name t10 as in entries 1 to 9, so this entry is bound to
        /// y1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "10、属性维护动态值和实际值的区别", 默认命令 = "y1",排序 = 10)]
        public void t10()
        {
            // This opens the same bundled PDF as t3. The field configuration guide is expected to
            // cover this topic as well.
            OSEnvironment.OpenUrl(Path.Combine(AppHost.PluginPaths.插件目录, "帮助", "字段配置详解.pdf"));
        }

		/// <summary>
		/// 默认命令 is y2 rather than the method name, which keeps the same pattern as the entry above.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[功能(图标 = "资源\\功能.png", 功能名称 = "11、如何批量插入图件到Excel表格", 默认命令 = "y2",排序 = 11)]
        public void t11()
        {
            OSEnvironment.OpenUrl("http://www.vendor.example/cad-products/322.html");
        }


    }
}
