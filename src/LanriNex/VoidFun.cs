namespace LanriNex
{
	/// <summary>无参数、返回一个对象的函数（如新建默认设置）</summary>
	public delegate object VoidFun();
}
