/*
 * Holds topology tolerance settings, sets fixed defaults, then hands the new instance to
 * Ctool.Init拓扑数据结构.
 */
using System.Windows.Forms;

using Core.SYS;

namespace RalvoDor {
//拓扑数据结构
	public class tpConfig{
       public double zxmj最小面积;//最小面积
       public double zdjl最短距离;//最短距离
      
       public double tprc拓扑容差;
       public double zddj最大钝角;

       public double zxrj最小锐角;
       public double jjrc夹角容差;
       public tpConfig() {
		    zxmj最小面积 =1;//最小面积
		    zdjl最短距离 =0.06;//最短距离
		  
		    tprc拓扑容差 =0.03;
		    zddj最大钝角=120;

		    zxrj最小锐角=65;
		    jjrc夹角容差=0.1;
		   

		    // Called last so it sees every default; called earlier, these fields would still be
		    // zero.
		    Ctool.Init拓扑数据结构(this);
         

	    }
    };
 
}
