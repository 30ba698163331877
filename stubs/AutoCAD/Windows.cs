// Stand-in for AutoCAD's Autodesk.AutoCAD.Windows (the host can't be had here): a window of the host is a
// plain Windows Forms form.
namespace Autodesk.AutoCAD.Windows
{
    public class Window : System.Windows.Forms.Form
    {
    }

    // A palette of the host: here a plain tool window that holds the palette's controls.
    public class PaletteSet : System.Windows.Forms.Form
    {
    }
}
