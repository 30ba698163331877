// Stand-in for AutoCAD's COM interface Autodesk.AutoCAD.Interop (the host can't be had here): the host
// application's main window, as Application.AcadApplication gives it. The stand-in host has no main window,
// so HWND is 0 and the size is the screen's working area.
namespace Autodesk.AutoCAD.Interop
{
    public interface IAcadApplication
    {
        long HWND { get; }
        int WindowLeft { get; }
        int WindowTop { get; }
        int Width { get; }
        int Height { get; }
    }

    public class AcadApplication : IAcadApplication
    {
        static System.Drawing.Rectangle Area => System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
        public long HWND => 0;
        public int WindowLeft => Area.Left;
        public int WindowTop => Area.Top;
        public int Width => Area.Width;
        public int Height => Area.Height;
    }
}
