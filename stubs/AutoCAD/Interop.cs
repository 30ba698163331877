// Stand-in for AutoCAD's COM interface Autodesk.AutoCAD.Interop (the host can't be had here): the host
// application object; the stand-in has no main window, so its handle is zero.
namespace Autodesk.AutoCAD.Interop
{
    public interface IAcadApplication
    {
        int HWND { get; }
    }

    public class AcadApplication : IAcadApplication
    {
        public int HWND => 0;
    }
}
