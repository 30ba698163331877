/*
 * Keeps a named list of 字段项 definitions and turns it into C# source text, which it compiles at run
 * time with CSScriptLibrary before creating instances of the resulting type. Compile fills a
 * per-item template from the string table with each item's values, joins the results into an outer
 * template and keeps an AsmHelper for the loaded assembly in Help. CreateObject reuses that helper
 * unless none exists yet or Set是否重新编译(true) was called. GetFDS reflects over the created object's
 * properties and pairs each one with its 字段项 through GetObj. The other members list field names,
 * copy the table, build tree nodes grouped by 组名 and return preset tables from static factories.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using System.Windows.Forms ;
using FieldData ;


namespace RalvoDor
{
	/// <summary>
	/// Holds a table definition: its name, a description and the ordered 字段项 list that drives both
	/// code generation and the tree view. The compiled helper and generated source are per instance
	/// and are not shared by Copy.
	/// </summary>
	public class 字段表
	{
		/// <summary>
		/// Inserted unquoted into the outer template by Compile, and appended to a token prefix by
		/// CreateObject to name the type to instantiate. It therefore has to be text that forms a
		/// valid name in the generated code.
		/// </summary>
		public string 名称 ;
		/// <summary>
		/// Copied by Copy. The code generation in this class never reads it.
		/// </summary>
		public string 说明 ;
		/// <summary>
		/// 字段列表
		/// </summary>
		public List<字段项> dats = new List<字段项>() ;
		
		//========================
		private CSScriptLibrary.AsmHelper Help ;
		/// <summary>
		/// Holds the last generated source, set by Compile. Compile also sets the Help field
		/// declared above, which stays null until the first Compile succeeds, and CreateObject
		/// relies on it being non-null after compiling.
		/// </summary>
		private string CodeStr = "" ;
		
		/// <summary>
		/// 字段名组
		/// </summary>
		public List<string> 字段名s
		{
			// Builds a new list on each read, so changing the returned list does not change dats.
			// Order follows dats and duplicates are kept.
			get {
				// A fresh list each time. An empty dats gives an empty list, never null.
				List<string> rlt = new List<string>() ;
				// One entry per item, in dats order.
				foreach ( 字段项 f in this.dats )
				{
					rlt.Add ( f.字段名 ) ;
				}
				return rlt ;
			}
		}
		/// <summary>
		/// 字段名组_中括号
		/// </summary>
		public List<string> 字段名s_中括号
		{
			// Same as 字段名s, but each name is wrapped in square brackets, for example a name X
			// becomes "[X]". Names that already contain brackets are left as they are.
			get {
				List<string> rlt = new List<string>() ;
				// One bracketed entry per item, in dats order.
				foreach ( 字段项 f in this.dats )
				{
					rlt.Add ( "[" + f.字段名 + "]" ) ;
				}
				return rlt ;
			}
		}
		/// <summary>
		/// 字段名组_可写
		/// </summary>
		public List<string> 字段名s_可写
		{
			// Keeps only the items whose 类型 is neither 只读字段 nor 隐藏字段. Any other autoType value,
			// for example 自动生成字段 or 挂接修改字段, counts as writable here.
			get {
				List<string> rlt = new List<string>() ;
				foreach ( 字段项 f in this.dats )
				{
					// Both tests must pass. An item of either excluded type is skipped.
					if ( f.类型 != autoType.只读字段 && f.类型 != autoType.隐藏字段 )
						rlt.Add ( f.字段名 ) ;
				}
				return rlt ;
			}
		}
		
		/// <summary>
		/// Turns any text into a C# verbatim string literal, so values can be dropped into
		/// generated source as they are.
		/// </summary>
		private static string Quote ( string str ) {
			// In a verbatim literal a double quote is written as two double quotes, so each one is
			// doubled. For example, He said "hi" becomes @"He said ""hi""". A null input becomes
			// @"", so the generated code still compiles where a literal is expected.
			return "@\"" + ( str ?? "" ).Replace ( "\"" , "\"\"" ) + "\"" ;
		}
		
		/// <summary>
		/// Builds the full source from the templates and compiles and loads it. It returns true on
		/// success. Any failure comes out of CSScriptLibrary as an exception, not as a false
		/// result.
		/// </summary>
		public bool Compile ()
		{
			// Outer template. It holds placeholders for the joined item code and for the table 名称.
			string t = StringTable.StringTable.GetStringByToken ( 31936 ) ;
			// Per-item template used when the item's 字典 is not found by AppHost.zd字典.
			string plain = StringTable.StringTable.GetStringByToken ( 32906 ) ;
			// Per-item template used when AppHost.zd字典 does return an object for the item's 字典.
			string withDict = StringTable.StringTable.GetStringByToken ( 33396 ) ;
			System.Text.StringBuilder sb ;
			
			// Collects the filled per-item templates in dats order.
			sb = new System.Text.StringBuilder() ;
		
			// seq is the 1-based position of the item in dats. gseq counts group changes and
			// starts at 1.
			int seq = 1,gseq=1 ;
			// The previous item's 组名. The empty start value stops gseq from rising on the first
			// item.
			string zu = "" ;
			// Each pass starts again from a clean copy of a template, so placeholders from one
			// item never carry into the next.
			foreach ( 字段项 v in this.dats )
			{
				string Prepare = plain ;
				// Chooses the template by checking whether the dictionary named by 字典 can be
				// resolved at compile time.
				if ( AppHost.zd字典.GetObj ( v.字典 ) != null )
				{
					Prepare = withDict ;
				}
				
				// gseq rises whenever 组名 differs from the previous item's, so a group that comes
				// back later gets a new number. For example, groups A, A, B, A get gseq 1, 1, 2,
				// 3. While zu is empty (the first item, or after an item whose 组名 is empty) no
				// increment happens.
				if ( zu != "" && zu != v.组名 )
				{
					gseq ++ ;
				}
				// The group label is gseq, then a string-table separator, then 组名, all quoted as
				// one literal. For the third item in the A, A, B example the label is 2 followed
				// by the separator and B.
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34018 ) , Quote ( gseq.ToString() + StringTable.StringTable.GetStringByToken ( 1858 ) + v.组名 ) ) ;
				// Must run after the comparison above, which needs the previous item's 组名.
				zu = v.组名 ;
				
				// Display name, description and type name go in as quoted literals. 说明 is trimmed
				// first.
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34030 ) , Quote ( v.显示名称 ) ) ;
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34042 ) , Quote ( v.说明.Trim() ) ) ;
				// seq goes in as a bare number, not a literal, so the generated code can use it as
				// a numeric value. GetFDS later orders properties by 序号.
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34054 ) , seq.ToString() ) ;
				// 类型 is written as the enum member's name in a string literal.
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34066 ) , Quote ( v.类型.ToString() ) ) ;
				
				// Only 只读字段 gets the first replacement text for this placeholder. Every other 类型
				// gets the second.
				if ( v.类型 == autoType.只读字段 )
				{
					Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34078 ) , StringTable.StringTable.GetStringByToken ( 34090 ) ) ;
				}
				else
				{
					Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34078 ) , StringTable.StringTable.GetStringByToken ( 34102 ) ) ;
				}
				
				// The placeholder is replaced only when 是否创建 is true, with a string-table prefix
				// followed by seq. When it is false the placeholder text stays in the generated
				// source as it was in the template.
				if ( v.是否创建 )
				{
					// Appending seq makes the inserted text differ for each item, for example
					// prefix followed by 1, then by 2.
					Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34116 ) , StringTable.StringTable.GetStringByToken ( 34130 ) + seq.ToString() ) ;
				}
				// 字典 and 字段名 are quoted the same way. A null 字典 becomes an empty literal through
				// Quote.
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34136 ) , Quote ( v.字典 ) ) ;
				Prepare = Prepare.Replace ( StringTable.StringTable.GetStringByToken ( 34148 ) , Quote ( v.字段名 ) ) ;
				// Items are appended with nothing between them, so any separation has to come from
				// the per-item template.
				sb.Append ( Prepare ) ;
				
				// Increments for every item, whatever its type or group.
				seq ++ ;
			}
			
			// Starts from the outer template on each call, so a second Compile never sees the
			// output of the first.
			CodeStr = t ;
			// Inserts all item code at one placeholder. An empty dats inserts an empty string.
			CodeStr = CodeStr.Replace ( StringTable.StringTable.GetStringByToken ( 34162 ) , sb.ToString() ) ;
			// 名称 is inserted raw, not through Quote.
			CodeStr = CodeStr.Replace ( StringTable.StringTable.GetStringByToken ( 34176 ) , this.名称 ) ;
			try {
				// Compiling first means a source error is thrown before the existing Help is
				// touched.
				CSScriptLibrary.CSScript.CompileCode ( CodeStr , null , false , new string[0] ) ;
				// The old helper is disposed before it is replaced, so the previously loaded
				// assembly helper is released.
				if ( Help != null ) 
				{
					Help.Dispose() ;
				}
				
				// Loads the same source as an assembly that Help can create instances from.
				var asm = CSScriptLibrary.CSScript.LoadCode ( CodeStr , new string[0] ) ;
				
				Help = new CSScriptLibrary.AsmHelper (asm) ;
			}
			catch(Exception)
			{
				 
				// Rethrows with the original stack, so callers see the CSScriptLibrary error
				// unchanged.
				throw ;
			}
			
			// Reached only when compile and load both succeeded.
			return true ;
		}
		
		// 强制以后重新编译~
		private bool Force ;
		/// <summary>
		/// Passing true makes the next CreateObject rebuild the code from the current dats, for
		/// example after items were edited. The flag is cleared after that call.
		/// </summary>
		public void Set是否重新编译 ( bool isCom ) {
			Force = isCom ;
		}
		/// <summary>
		/// 生成程序集
		/// </summary>
		/// <returns></returns>
		public object CreateObject () {
			// Compiles on the first use, or when a rebuild was requested. Otherwise it reuses the
			// assembly from the last compile even if dats has changed since.
			if ( this.Help == null || this.Force == true )
			{
				// Messages from the string table are shown before and after compiling. Only the
				// first one appears if Compile throws.
				SkyGIS.o.e.sel.OutMsg ( StringTable.StringTable.GetStringByToken ( 34190 ) ) ;
				// Its return value is not checked, because Compile signals failure by throwing.
				this.Compile() ;
				SkyGIS.o.e.sel.OutMsg ( StringTable.StringTable.GetStringByToken ( 34216 ) ) ;
			}
			// Cleared on every call that gets this far, whether or not a compile happened.
			Force = false ;
			// The type name is a string-table prefix plus 名称, so it must match the type that the
			// outer template declares once 名称 is substituted.
			return Help.CreateObject ( StringTable.StringTable.GetStringByToken ( 34242 ) + this.名称 ) ;
		}
		
		/// <summary>
		/// Returns one DataFieldItem per public property of a freshly created instance, each linked
		/// to its definition, as a list of object.
		/// </summary>
		public List<object> GetFDS () {
			// Goes through CreateObject, so this may compile, and any compile error reaches the
			// caller.
			object g = this.CreateObject() ;
			
			List<DataFieldItem> dg = new List<DataFieldItem>() ;
			// Reflection returns the compiled type's public properties. Their count and names
			// depend on the generated source, not directly on dats.
			foreach ( var v in g.GetType().GetProperties().ToList() )
			{
				// DataFieldItem is built from the PropertyInfo. Its ExtendedAttribute supplies the
				// 字段名 and 序号 read below.
				DataFieldItem obj = new DataFieldItem (v) ;
				// Links back to the definition by name. A property with no matching 字段名 in dats
				// gets null, and with duplicate names the first match wins.
				obj.FieldDefinition = this.GetObj(obj.ExtendedAttribute.字段名) ;
				dg.Add ( obj ) ;
			}
			// Reflection order is not guaranteed, so the list is ordered with SortSky using a
			// comparison of 序号, the number Compile wrote from seq.
			CoreSYS.LinqExp.SortSky<DataFieldItem> ( dg , ( x , y ) => x.ExtendedAttribute.序号 > y.ExtendedAttribute.序号 ) ;
			
			// Copies the sorted items into a List<object>, keeping their order.
			List<object> rlt = new List<object>() ;
			foreach ( var v in dg )
			{
				rlt.Add ( v ) ;
			}
			return rlt ;
		}
		
		
		/// <summary>
		/// 复制对象
		/// </summary>
		public 字段表 Copy()
		{
			// Copies 名称 and 说明 only. Help, CodeStr and Force are not carried over, so the copy
			// compiles on its own first CreateObject.
			字段表 rlt = new 字段表
			{
				名称 = this.名称,
				说明 = this.说明,
			};
			// Each item is copied through 字段项.Copy, so later edits to the copy's list do not add
			// to or remove from the original's list.
			foreach ( 字段项 f in this.dats )
			{
				rlt.dats.Add ( f.Copy() ) ;
			}
			// The result has the same item order as this table.
			return rlt ;
		}
		
		/// <summary>
		/// 获取表中指定名称字段对象
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public 字段项 GetObj ( string name )
		{
			// Linear search in dats order, using ordinal string equality.
			foreach ( 字段项 a in this.dats )
			{
				// Case-sensitive match. With duplicate names the earliest item is returned.
				if ( a.字段名 == name )
				{
					return a ;
				}
			}
			// Not found, including when dats is empty. Callers such as GetFDS store this null as
			// they get it.
			return null ;
		}
		
		
		/// <summary>
		/// 获取树节点
		/// </summary>
		/// <returns></returns>
		public List<TreeNode> GetNode ( ContextMenuStrip menu1 , ContextMenuStrip menu2 )
		{
			// The grouping, parent nodes and item nodes are all built from this table's dats.
			字段表 s = this ;
			List<TreeNode> rlt = new List<TreeNode>() ;
			// DatServices.fz分组 splits dats into lists using 组名 equality as the grouping test. Each
			// list gives one parent node.
			foreach ( List<字段项> o in DatServices.fz分组<字段项> ( s.dats , ( 字段项 y , 字段项 u ) => y.组名 == u.组名 ) )
			{
				// The label comes from the first item. That is safe because every item in the list
				// shares the same 组名, and each list returned here is expected to have at least one
				// item. Image and selected image index are both 0.
				TreeNode n1 = new TreeNode( o[0].组名 , 0 , 0 ) ;
				// Group nodes get menu1 and item nodes get menu2, so the two context menus can
				// offer different actions.
				n1.ContextMenuStrip = menu1 ;
				
				rlt.Add ( n1 ) ;
				
				foreach ( 字段项 tt in o )
				{
					// The node's text and contents come from 字段项.GetNode.
					TreeNode tn = tt.GetNode() ;
					tn.ContextMenuStrip = menu2 ;
					n1.Nodes.Add ( tn ) ;
				}
			}
			// Returns only the top-level group nodes. The item nodes hang under them, and an empty
			// dats gives an empty list.
			return rlt ;
		}
		
		/// <summary>
		/// Builds a fresh default table every call, named by a string-table entry, with a preset
		/// list of items. The items mix 自动生成字段 and 挂接修改字段 types and are grouped by their first
		/// constructor argument.
		/// </summary>
		public static 字段表 CreateDef宗地 () {
			// The collection initializer adds to the list already created by the dats field
			// initializer, in the order written. That order sets seq and gseq when it is compiled.
			return new 字段表
			{
				名称 = StringTable.StringTable.GetStringByToken(464),
				说明 = "",
				dats = { new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(34268) , StringTable.StringTable.GetStringByToken(34282) , "" , StringTable.StringTable.GetStringByToken(34746) , autoType.自动生成字段 , StringTable.StringTable.GetStringByToken(34758) ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(34766) , StringTable.StringTable.GetStringByToken(34776) , "" , StringTable.StringTable.GetStringByToken(34920) , autoType.自动生成字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(34934) , StringTable.StringTable.GetStringByToken(34950) , "" , StringTable.StringTable.GetStringByToken(35096) , autoType.自动生成字段 , StringTable.StringTable.GetStringByToken(35110) ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(35126) , StringTable.StringTable.GetStringByToken(35136) , "" , "" , autoType.自动生成字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(35190) , StringTable.StringTable.GetStringByToken(35200) , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(35252) , StringTable.StringTable.GetStringByToken(35262) , "" , "" , autoType.挂接修改字段 , StringTable.StringTable.GetStringByToken(35284) ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(35298) , StringTable.StringTable.GetStringByToken(35308) , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35364) , StringTable.StringTable.GetStringByToken(35376) , StringTable.StringTable.GetStringByToken(35364) , "" , autoType.挂接修改字段 , StringTable.StringTable.GetStringByToken(35420) ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35444) , "" , StringTable.StringTable.GetStringByToken(35444) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35456) , "" , StringTable.StringTable.GetStringByToken(35468) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35488) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35500) , "" , StringTable.StringTable.GetStringByToken(35468) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35512) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35356) , StringTable.StringTable.GetStringByToken(35528) , StringTable.StringTable.GetStringByToken(35540) , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35598) , "" , "" , "" , autoType.自动生成字段 , StringTable.StringTable.GetStringByToken(4636) ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35610) , "" , "" , "" , autoType.自动生成字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35624) , StringTable.StringTable.GetStringByToken(35636) , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35674) , "" , StringTable.StringTable.GetStringByToken(35674) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35686) , "" , "" , StringTable.StringTable.GetStringByToken(35700) , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35718) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35730) , "" , StringTable.StringTable.GetStringByToken(35730) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35746) , "" , StringTable.StringTable.GetStringByToken(35746) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35760) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35778) , "" , StringTable.StringTable.GetStringByToken(35786) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35806) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35818) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35830) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35842) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35858) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35874) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35798) , StringTable.StringTable.GetStringByToken(35886) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35910) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35922) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(20062) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35936) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35952) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35962) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35974) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35986) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35998) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36010) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(35986) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36022) , "" , StringTable.StringTable.GetStringByToken(36022) , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36034) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36046) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36058) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36070) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36082) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36096) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36110) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36124) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(17754) , StringTable.StringTable.GetStringByToken(36138) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36148) , StringTable.StringTable.GetStringByToken(36156) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36148) , StringTable.StringTable.GetStringByToken(36166) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36148) , StringTable.StringTable.GetStringByToken(36174) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36148) , StringTable.StringTable.GetStringByToken(36180) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36148) , StringTable.StringTable.GetStringByToken(36186) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36148) , StringTable.StringTable.GetStringByToken(36196) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36210) , StringTable.StringTable.GetStringByToken(36218) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36210) , StringTable.StringTable.GetStringByToken(36232) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36210) , StringTable.StringTable.GetStringByToken(36250) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36210) , StringTable.StringTable.GetStringByToken(36268) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36282) , StringTable.StringTable.GetStringByToken(36290) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36282) , StringTable.StringTable.GetStringByToken(36300) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36282) , StringTable.StringTable.GetStringByToken(36312) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36282) , StringTable.StringTable.GetStringByToken(31894) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36332) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36344) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36356) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36372) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36386) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36402) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36418) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36432) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36448) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36472) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36494) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36518) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36528) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36324) , StringTable.StringTable.GetStringByToken(36540) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36556) , StringTable.StringTable.GetStringByToken(36564) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36556) , StringTable.StringTable.GetStringByToken(36580) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36556) , StringTable.StringTable.GetStringByToken(36598) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36556) , StringTable.StringTable.GetStringByToken(36616) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36556) , StringTable.StringTable.GetStringByToken(36540) , "" , "" , "" , autoType.挂接修改字段 , "" ) 
							  }
			};
		}
		
		/// <summary>
		/// Builds a fresh default table under its own string-table name. Every preset item here has
		/// type 挂接修改字段 and empty strings for the third to fifth and last constructor arguments.
		/// </summary>
		public static 字段表 CreateDef自然幢 () {
			// Items are added to the existing dats list in the order shown, and that order drives
			// the seq numbering in Compile.
			return new 字段表
			{
				名称 = StringTable.StringTable.GetStringByToken(574),
				说明 = "",
				dats = { new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(34766) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(34934) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(24700) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(34260) , StringTable.StringTable.GetStringByToken(36632) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36644) , StringTable.StringTable.GetStringByToken(36652) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36644) , StringTable.StringTable.GetStringByToken(36666) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36644) , StringTable.StringTable.GetStringByToken(36678) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36644) , StringTable.StringTable.GetStringByToken(36692) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36644) , StringTable.StringTable.GetStringByToken(36704) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(36644) , StringTable.StringTable.GetStringByToken(36186) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36716) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36728) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(35488) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36740) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36752) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36764) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36776) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36788) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36800) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36810) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(24404) , StringTable.StringTable.GetStringByToken(36820) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36830) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36842) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36854) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36870) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36886) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36902) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36918) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36930) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35902) , StringTable.StringTable.GetStringByToken(36942) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(36954) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(36966) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(36978) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(36990) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37002) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37014) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37026) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(36930) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(36954) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(35730) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37038) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37052) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37066) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(35590) , StringTable.StringTable.GetStringByToken(37080) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37094) , StringTable.StringTable.GetStringByToken(37102) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37094) , StringTable.StringTable.GetStringByToken(37122) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37154) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(36518) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37166) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37176) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37188) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37200) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37212) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(37224) , "" , "" , "" , autoType.挂接修改字段 , "" ) ,
							    new 字段项 ( StringTable.StringTable.GetStringByToken(37146) , StringTable.StringTable.GetStringByToken(31894) , "" , "" , "" , autoType.挂接修改字段 , "" ) 
							  }
			};
		}
		
		/// <summary>
		/// Returns a table with a name and an empty 说明 but no items. Its dats stays the empty list
		/// from the field initializer, so Compile inserts an empty string where the item code would
		/// go.
		/// </summary>
		public static 字段表 CreateDef逻辑幢 () {
			// A new instance on each call, so callers can add items without affecting other
			// callers.
			return new 字段表
			{
				名称 = StringTable.StringTable.GetStringByToken(630),
				说明 = ""
			};
		}
	}
	
}
