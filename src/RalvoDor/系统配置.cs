/*
 * Backs up and restores the plugin's data folder as a zip archive through two menu commands. Each
 * first saves the context, field and dictionary stores; export zips the folder's files, and import
 * unzips over it and reloads those stores.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;

namespace RalvoDor
{
	[功能组(图标="资源\\模块.png",功能名称="系统配置",排序=4,是否隐藏=false)]
	public class 系统配置
   	{
    	#region 配置管理
    	[功能(功能名称="1、导出配置文件",图标="资源\\功能.png",排序=1,默认命令="x1")]
    	public void 导出配置文件()
    	{
    		AppHost.AppContext.保存();
    		AppHost.zd字段.保存();
    		AppHost.zd字典.保存();
    		string fname=FileHelper.bcwj保存文件对话框("所有文件(*.zip)|*.zip|","","所有文件(*.zip)","配置文件"+DatServices.get年月日时分秒文件名(DateTime.Now),"");
    		if(fname==""){return;}
    		string[] ss=Directory.GetFiles(Path.Combine(AppHost.PluginPaths.插件目录, "数据"));
    		// Keeps only files whose GetKZM value, upper-cased, is "LOG".
    		ss=ss.Where(t=> OSEnvironment.GetKZM(t).ToUpper()=="LOG").ToArray();
    		string str=ZipOp.ZipFiles(fname,ss);
    		// An empty string means success; any other text is shown as the error.
    		if(str!=""){MessageBox.Show(str);return;}
    		
			OSEnvironment.OpenFileBrow(fname);
    	}
    	
    	[功能(功能名称="2、导入配置文件",图标="资源\\功能.png",排序=2,默认命令="x2")]
    	public void 导入配置文件()
    	{
    		AppHost.AppContext.保存();
    		AppHost.zd字段.保存();
    		AppHost.zd字典.保存();
    		string fname=FileHelper.dkwj打开文件对话框("zip|*.zip;","配置文件","所有文件(*.zip)");
    		if(fname==""){return;}
    		string dir=Path.Combine(AppHost.PluginPaths.插件目录, "数据");
			
			string str=ZipOp.UnZipFile(fname,dir,"");
			if(str!=""){MessageBox.Show(str);return;}
			// Reloading after extraction makes the running program use the imported files.
			AppHost.读取记忆();
			AppHost.读取字典();
			AppHost.读取字段();
			MessageBox.Show(fname+"\n导入完成");
		}
		#endregion
   	}
   	
}
