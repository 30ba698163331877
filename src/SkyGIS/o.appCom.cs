namespace SkyGIS
{
	public static partial class o
	{
		/// <summary>CAD 程序的 COM 对象（主窗口句柄、位置）</summary>
		public static Autodesk.AutoCAD.Interop.IAcadApplication appCom
		{
			get { return Autodesk.AutoCAD.Interop.AcadApplication.Current; }
		}
	}
}
