// Stand-in for AutoCAD's Autodesk.AutoCAD.Windows (the host can't be had here): a window of the host is a
// plain Windows Forms form.
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    public class Window : System.Windows.Forms.Form
    {
    }

    /// <summary>Where a palette is docked in the host window (AutoCAD's values).</summary>
    public enum DockSides
    {
        None = 0,
        Left = 0x1000,
    }

    /// <summary>How a palette looks and behaves (AutoCAD's values).</summary>
    [System.Flags]
    public enum PaletteSetStyles
    {
        NameEditable = 0x1,
        Snappable = 0x20,
    }

    // A palette of the host: here a plain tool window that holds the palette's controls.
    public class PaletteSet : System.Windows.Forms.Form
    {
        DockSides dock;

        public PaletteSet(string name)
        {
            Name = name;
            Text = name;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        public PaletteSetStyles Style { get; set; }

        /// <summary>Adds a palette (a page) holding the control; the window takes the control's size.</summary>
        public void Add(string name, Control control)
        {
            control.Dock = DockStyle.Fill;
            ClientSize = control.Size;
            Controls.Add(control);
        }

        /// <summary>Docked to a side of the screen's working area (Left: its left edge, full height); None: floating.</summary>
        public new DockSides Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                if (value == DockSides.Left)
                {
                    Rectangle area = Screen.PrimaryScreen.WorkingArea;
                    Bounds = new Rectangle(area.Left, area.Top, Width, area.Height);
                }
            }
        }
    }
}
