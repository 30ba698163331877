/*
 * Parses one comma-separated record into six string fields and writes them back with ToString in
 * the same order, so a parsed record can be turned back into one line.
 */
using System;
using System.Windows.Forms;
using CSScriptLibrary;

namespace RalvoDor {
  public class Code {
    public string code = "";
    public string lineType = "";
    public string drawPar = "";
    public string name = "";
    public string id = "";
    public string Block = "";
    public Code(string str) {
      var strs = str.Split( ',' ) ;
      // With fewer than five parts every field stays empty; "a,b,c,d,e" fills code through id and
      // leaves Block empty, and parts after the sixth are ignored.
      if(strs.Length < 5)
          return;


      int i = 0 ;
      if(strs.Length > i){   code = strs[i];};

      i++; if(strs.Length > i) { lineType = strs[i];};    i++; if(strs.Length > i) { drawPar = strs[i]; };
      i++; if(strs.Length > i) { name = strs[i]; };      
      i++; if(strs.Length > i){id=strs[i];};
      i++; 
      if(strs.Length > i){  Block=strs[i];};
    }

    public override string ToString() { return string.Format("{0},{1},{2},{3},{4},{5}", code, lineType, drawPar, name,id,Block); } 
  }
}
