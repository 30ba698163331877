// Stand-in for AutoCAD's COM interop (Autodesk.AutoCAD.Interop; the host can't be had here):
// only the application's main-window handle and place. The stand-in host has no main window:
// the handle is 0 and the place is the primary screen's working area.
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Interop
{
    public interface IAcadApplication
    {
        int HWND { get; }
        int WindowLeft { get; }
        int WindowTop { get; }
        int Width { get; }
        int Height { get; }
    }

    public class AcadApplication : IAcadApplication
    {
        public static AcadApplication Current { get; } = new AcadApplication();
        public int HWND => 0;
        public int WindowLeft => Screen.PrimaryScreen.WorkingArea.Left;
        public int WindowTop => Screen.PrimaryScreen.WorkingArea.Top;
        public int Width => Screen.PrimaryScreen.WorkingArea.Width;
        public int Height => Screen.PrimaryScreen.WorkingArea.Height;
    }
}
