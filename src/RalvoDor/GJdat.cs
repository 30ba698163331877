/*
 * Holds settings for attaching spreadsheet rows to drawing data. ExcelAttachSource keeps the Excel
 * file, sheet, key fields and field mapping. GetGJdat turns it into a GJdat set to scheme 2.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using Core.SYS;

namespace RalvoDor {
//挂接配置数据结构  
	public class GJdat{
	   /// <summary>
	   /// Defaults to 0, so a new GJdat counts as unset until GetGJdat assigns 2.
	   /// </summary>
	   public int  gj挂接方案 =0; //0没有设置  1直接在图斑 2独立表格 
       public  string gj挂接图层;
       public  string gj挂接字段;//属性数据关联字段
  
       public  string gjExcel;  // EXCEL文件 
       public  string gjWork;  // 工作表
       public  string gjExcelZD;  

       public List<配置项> gj对应关系;



	};
   public class ExcelAttachSource{
        public string Excel文件;
	    public string Excel工作表;
	    public string CAD关联字段;
        public string Excel关联字段;
        public string Excel成员关系字段;

        
        
	    public bool is覆盖模式;
        public string CAD户主关联字段;
        public string Excel户主关联字段;
        public List<配置项> gj对应关系;

       /// <summary>
       /// Only file, sheet, both key fields and the mapping carry over; gj挂接图层 stays null, and the
       /// household, member and overwrite settings are dropped.
       /// </summary>
       public GJdat GetGJdat() {
            GJdat gJDat = new GJdat();

            gJDat.gj挂接方案 = 2;

            gJDat.gjExcel = Excel文件;
            gJDat.gjWork = Excel工作表;
            gJDat.gj挂接字段 = CAD关联字段;

            gJDat.gjExcelZD = Excel关联字段;
            gJDat.gj对应关系 = gj对应关系;
           
            return gJDat;

        }
        public ExcelAttachSource Copy() {
            ExcelAttachSource  hxxGJdat=new ExcelAttachSource();
            hxxGJdat.Excel文件=Excel文件;
            hxxGJdat.Excel工作表 =Excel工作表 ;
            hxxGJdat.CAD关联字段=CAD关联字段;

            hxxGJdat.Excel关联字段 =Excel关联字段 ;
            hxxGJdat.Excel成员关系字段 =Excel成员关系字段 ;
           

            // The mapping list is shared by reference, so editing it through the copy also changes
            // the original.
            hxxGJdat.gj对应关系= gj对应关系;
            hxxGJdat.is覆盖模式= is覆盖模式;

            hxxGJdat.CAD户主关联字段 =CAD户主关联字段;
            hxxGJdat.Excel户主关联字段 =Excel户主关联字段;
           

            return hxxGJdat;
        }


 
	    public ExcelAttachSource()//构造函数
	    { 
		    Excel文件 = "";
		    Excel工作表 = ""; 
		    CAD关联字段 = "";
		    Excel关联字段 = "";
		    Excel成员关系字段 = "";

		   
		 
		    CAD户主关联字段 = "";

		    Excel户主关联字段 = "";
		    gj对应关系 = new List<配置项>();
	 
		    // Runs last, after every string is empty rather than null and the list exists.
		    Ctool.Init成果数据(this);

	    }
   };
}
