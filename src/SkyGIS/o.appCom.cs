using Autodesk.AutoCAD.Interop;

namespace SkyGIS
{
	public static partial class o
	{
		/// <summary>CAD 程序的 COM 对象：主窗口句柄、位置和大小</summary>
		public static IAcadApplication appCom
		{
			get { return (IAcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication; }
		}
	}
}
