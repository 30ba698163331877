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
        public PaletteSet() { }
        public PaletteSet(string name) { Name = name; Text = name; }

        public PaletteSetStyles Style { get; set; }

        // Where the palette set docks (None: floating).
        public new DockSides Dock { get; set; }

        // A palette: the control fills the window (one palette at a time shown here).
        public void Add(string name, System.Windows.Forms.Control control)
        {
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(control);
        }
    }

    [System.Flags]
    public enum DockSides
    {
        None = 0,
        Left = 0x1000,
        Right = 0x2000,
        Top = 0x4000,
        Bottom = 0x8000,
    }

    [System.Flags]
    public enum PaletteSetStyles
    {
        NameEditable = 0x1,
        ShowPropertiesMenu = 0x2,
        ShowAutoHideButton = 0x4,
        ShowCloseButton = 0x8,
        Snappable = 0x20,
        ShowTabForSingle = 0x40,
        UsePaletteNameAsTitleForSingle = 0x80,
    }
}
