/*
 * Draws a scaled overview in which an outer SortBox (zbox) fills the control, the nBox region is
 * drawn as a gridded frame, and the sBox frame is drawn unless disabled by an EngineContext flag.
 * Each ZJdat item from the current config is drawn as a labelled text frame, with a cross at its
 * anchor, placed at fractional coordinates xbl/ybl. Painting records each item's frame in rect,
 * and mouse-down later hit-tests against it to set SelectedZone. Dragging with the left button or
 * using arrow keys shifts the selected item's fractions, and a right-button release or a
 * double-click passes it to OnUpZJEvent. SetBoxes supplies the boxes that every paint reads and
 * hooks up the input handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Autodesk.AutoCAD.Geometry;
using LanriNex;
using CoreUI;
using SkyGIS.Engine.CadDatOp;

namespace App.Config
{
    /// <summary>
    /// 调查过程中 用来显示所选取资料区域以及附属资料图片的
    /// </summary>
    public partial class ZJDraw : ZoneBaseControl
    {

        /// <summary>
        /// zbox is the full extent mapped onto the control, nBox is the region drawn with the grid,
        /// and sBox is the thumbnail frame; all three are read on every paint.
        /// </summary>
        SortBox zbox, nBox, sBox;
        /// <summary>
        /// Raised with SelectedZone on a right-button release or a double-click, and only when a
        /// handler is attached and an item is selected.
        /// </summary>
        public event UpZJEvent OnUpZJEvent;
        public ZJdat SelectedZone;

        // 区域外框 以及 资料文字
        ARGB xxkColor = new ARGB(167, 154, 255);
        // 资料锚点十字
        ARGB zlt十字 = Aue.aqK;
        // 缩略图框
        ARGB zlt边框 = new ARGB(255, 170, 0);
        // 缩略图框 暗部 禁用时的文字颜色
        ARGB zlt边框2 = new ARGB(114, 154, 154);
        // 选中时的边框暗部
        ARGB zlt框选 = new ARGB(0, 170, 170);
        // 选中时的边框颜色
        ARGB zlt选中框 = Aue.aqK;
        // 资料文字字体
        CoreUI.XYZFont fx = new XYZFont(11.2f);

        /// <summary>
        ///  区域框架的各项属性参数
        /// </summary>
        double X1 = 0;
        /// <summary>
        /// Pixel bounds of the nBox region, recomputed on each paint by drawXYDKX and used to space
        /// the grid lines.
        /// </summary>
        double X2 = 0;
        double Y1 = 0;
        double Y2 = 0;

        /// <summary>
        /// The region is split into this many columns and rows, so ColumnCount - 1 vertical lines
        /// and RowCount - 1 horizontal lines are drawn.
        /// </summary>
        public int ColumnCount = 10;
        public int RowCount = 8;

        /// <summary>
        /// Dash pattern for the grid pen: one unit of dash, then one unit of gap.
        /// </summary>
        float[] nr = { 1.0f, 1.0f };
        /// <summary>
        /// 刻度线条
        /// </summary>
        Pen P刻度;

        /// <summary>
        /// 绘画方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            drawBk(e.Graphics);
        }

        /// <summary>
        /// Sets the boxes and attaches the mouse and key handlers.
        /// </summary>
        public void SetBoxes(SortBox wbox, SortBox nBox, SortBox sBox)
        {
            this.zbox = wbox;


            this.MouseMove += ZJdraw_MouseMove;
            this.MouseDoubleClick += ZJdraw_MouseDoubleClick;
            this.MouseDown += ZJdraw_MouseDown;
            this.MouseUp += ZJdraw_MouseUp;
            this.MouseLeave += ZJdraw_MouseLeave;
            this.KeyDown += ZJDraw_KeyDown;
            this.nBox = nBox;
            this.sBox = sBox;
        }

        /// <summary>
        /// Each arrow key nudges the selection by one pixel through MoveSelZJ.
        /// </summary>
        private void ZJDraw_KeyDown(object sender, KeyEventArgs e)
        {
            if (SelectedZone == null)
            {
                return;
            }
            // Up Down Left Right 
            if (e.KeyCode == Keys.Up)
            {
                MoveSelZJ(0, -1);
            }
            if (e.KeyCode == Keys.Down)
            {
                MoveSelZJ(0, 1);
            }
            if (e.KeyCode == Keys.Left)
            {
                MoveSelZJ(-1, 0);
            }
            if (e.KeyCode == Keys.Right)
            {
                MoveSelZJ(1, 0);
            }
            // Repaints after any key press once an item is selected, including keys that are not
            // arrows.
            this.Refresh();
        }

        private void ZJdraw_MouseLeave(object sender, EventArgs e)
        {
            return;
        }

        /// <summary>
        /// 右键抬起时 通知选中资料
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void ZJdraw_MouseUp(object a, MouseEventArgs b)
        {
            // Raised only for the right button and only when both a selection and a subscriber
            // exist.
            if (SelectedZone != null && OnUpZJEvent != null && b.Button == MouseButtons.Right)
            {
                OnUpZJEvent(this.SelectedZone);
            }
        }

        /// <summary>
        /// 选中资料
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void ZJdraw_MouseDown(object a, MouseEventArgs b)
        {
            // Runs for any button and sets SelectedZone to null when no frame is hit, so clicking
            // empty space clears the selection.
            SelectedZone = getZjByPoint(b.X, b.Y);
        }


        /// <summary>
        ///  设置 坐标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void zbBase(ref double a, ref double b)
        {
            // Replaces only a fraction at or below 0, or at or above 1, with one that lies 5
            // pixels inside that edge. With Width 200, a value of -0.1 becomes 5/200 = 0.025 and a
            // value of 1.2 becomes 195/200 = 0.975.
            double base15 = 5;

            if (a <= 0)
            {
                a = base15 / Width;
            }
            if (a >= 1)
            {
                a = (this.Width - base15) / this.Width;
            }

            if (b <= 0)
            {
                b = base15 / Height;
            }
            if (b >= 1)
            {
                b = (this.Height - base15) / Height;
            }
        }

        /// <summary>
        /// 移动缩略图 坐标窗口
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void ZJdraw_MouseMove(object a, MouseEventArgs b)
        {
            // Takes focus on hover so the arrow keys in ZJDraw_KeyDown reach this control.
            this.Focus();

            var zz = SelectedZone;
            double x = base.MouseMoveOffsetX;
            double y = base.MouseMoveOffsetY;
            if (zz == null)
            {
                return;
            }
            if (base.isMouseLeftDown == false)
               {
                return;
            }

            // The base class's mouse offset is divided by the control size to turn it into a
            // fraction, so with Width 400 an offset of 8 adds 0.02 to xbl.
            zz.xbl += x / this.Width;
            zz.ybl += y / this.Height;

            zbBase(ref zz.xbl, ref zz.ybl);
        }

        public void MoveSelZJ(int x, int y)
        {
            ZJdat z = SelectedZone;
            if (z == null)
            {
                return;
            }

            // Casting to double keeps the step fractional; with Width 200, one step changes xbl by
            // 0.005.
            z.xbl += x / (double)Width;
            z.ybl += y / (double)Height;
            zbBase(ref z.xbl, ref z.ybl);
        }

        /// <summary>
        /// 获得选中资料
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private ZJdat getZjByPoint(int a, int b)
        {
            // Uses the rect values stored by the last drawZjPic and returns the first hit in ZJS
            // order.
            foreach (ZJdat c in AppConfig.Instance.CurrentConfig.ZJS)
            {
                // 鼠标点击位置 在 缩略图窗口 的范围
                // 鼠标点在 这个 图上 则返回 该项
                if (DrawHelper.RectInP(c.rect, a, b))
                {
                    return c;
                }
            }
            return null;

        }

        /// <summary>
        /// 双击通知选中资料
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="e"></param>
        private void ZJdraw_MouseDoubleClick(object dd, MouseEventArgs e)
        {

            // Reports whatever the preceding mouse-down selected.
            if (SelectedZone != null && OnUpZJEvent != null)
            {
                OnUpZJEvent(this.SelectedZone);
            }
        }

        /// <summary>
        /// 绘制刻度线条边框
        /// </summary>
        /// <param name="a"></param>
        private void drawXYDKX(Graphics a)
        {
            double dkWidth; // 竖线间距
            double dkHeight;// 横线间距

            // 控件外框
            DrawHelper.DrawRectangle(new Rectangle(0, 0, Width - 1, Height - 1), a, xxkColor);
            DrawHelper.DrawRectangle(new Rectangle(0, 0, Width - 2, Height - 2), a, xxkColor);
            DrawHelper.DrawRectangle(new Rectangle(0, 0, Width - 3, Height - 3), a, zlt边框);

            // 区域框 左右位置
            X1 = Width * ((nBox.TopLeft.X - zbox.TopLeft.X) / zbox.Width);
            // X maps linearly from zbox to pixels. With zbox left 0 and width 200 on a 400-pixel
            // control, nBox spanning 50 to 150 gives X1 = 100 and X2 = 300.
            X2 = Width * ((nBox.TopRight.X - zbox.TopLeft.X) / zbox.Width);

            // 区域框 上下位置
            Y1 = Height * ((zbox.TopLeft.Y - nBox.TopLeft.Y) / zbox.Height);
            // Y is measured downward from zbox's top, so larger box Y values land higher on
            // screen. With top 100, height 100 and a 200-pixel control, nBox top 80 and bottom 30
            // give Y1 = 40 and Y2 = 140.
            Y2 = Height * ((zbox.TopLeft.Y - nBox.BotLeft.Y) / zbox.Height);

            // 绘制区域边框
            DrawHelper.DrawRectangle(X1, Y1, X2, Y2, a, xxkColor);

            // 缩略图框
            if (!EngineContext.d.zdt禁用缩略图)
            {
                // Maps the sBox frame onto the control the same way as the region.
                double sX1 = Width * ((sBox.TopLeft.X - zbox.TopLeft.X) / zbox.Width);
                double sX2 = Width * ((sBox.TopRight.X - zbox.TopLeft.X) / zbox.Width);
                double sY1 = Height * ((zbox.TopLeft.Y - sBox.TopLeft.Y) / zbox.Height);
                double sY2 = Height * ((zbox.TopLeft.Y - sBox.BotLeft.Y) / zbox.Height);

                DrawHelper.DrawRectangle(sX1, sY1, sX2, sY2, a, xxkColor);
                // A second frame spans from the thumbnail's bottom edge sY2 down to the region's
                // bottom Y2.
                DrawHelper.DrawRectangle(sX1, sY2, sX2, Y2, a, xxkColor);
            }

            // The dashed pen is built once and then reused on later paints.
            if (P刻度 == null)
            {
                P刻度 = new ARGB(50, 50, 50).GetPen();
                P刻度.DashStyle = DashStyle.Custom;
                P刻度.DashPattern = nr;
            }

            // With the example bounds, each column is 200 / 10 = 20 pixels and each row is 100 / 8
            // = 12.5 pixels.
            dkWidth = (X2 - X1) / ColumnCount;
            dkHeight = (Y2 - Y1) / RowCount;

            #region 画竖直刻度线条

            for (int i = 1; i < ColumnCount; i++)
            {
                a.DrawLine(P刻度, new Point((int)(X1 + dkWidth * i), (int)Y1), new Point((int)(X1 + dkWidth * i), (int)Y2));
            }
            #endregion
            #region 画水平刻度线条


            for (int i = 1; i < RowCount; i++)
            {
                // Horizontal lines stop 1 pixel inside X1 and 2 pixels inside X2, so they stay
                // within the region frame.
                a.DrawLine(P刻度, new Point((int)(X1 + 1), (int)(Y1 + dkHeight * i)), new Point((int)(X2 - 2), (int)(Y1 + dkHeight * i)));
            }

            #endregion

        }

        /// <summary>
        /// 绘制所有图件框架 用top left right bottom 表达
        /// </summary>
        /// <param name="a"></param>
        private void drawZjPic(Graphics a)
        {
            foreach (ZJdat c in AppConfig.Instance.CurrentConfig.ZJS)
            {
                int ZTwidth = 0; // 锚点横坐标
                int ZTheight = 0;// 锚点纵坐标
                System.Drawing.SizeF stringSize; // 由资料编码求出长宽
                int width = 0; // 图框宽度
                int height = 0; // 图框高度
                int widthSmall = 0; // 图框半宽
                int heightSmall = 0; // 图框半高

                Rectangle t = new Rectangle();

                // Painting writes clamped positions back into each item, so out-of-range values
                // are corrected on the next draw.
                zbBase(ref c.xbl, ref c.ybl);

                ZTwidth = (int)(this.Width * (c.xbl)); // 锚点横坐标
                ZTheight = (int)(this.Height * c.ybl); // 锚点纵坐标

                // The frame is sized to the measured label, so longer labels produce wider,
                // easier-to-hit frames.
                stringSize = a.MeasureString(c.ToString(), fx.Font); // 由资料编码求出长宽

                width = (int)stringSize.Width;
                height = (int)stringSize.Height;

                widthSmall = width / 2;
                heightSmall = height / 2;

                // The frame starts with its top-left corner at the anchor, which is the placement
                // kept for 上左 and for any anchor the switch does not list.
                t = new Rectangle(ZTwidth, ZTheight, width, height);

                // 与锚点的 对应关系 上左时 图框从锚点开始
                switch (c.anchor)
                {
                    // Each case shifts the frame so the anchor falls on the named edge or centre.
                    // For 中中 with an anchor at (100, 50) and a 60 by 16 label, the frame becomes
                    // (70, 42, 60, 16).
                    case AnchorDat.下左:
                        t.Offset(0, -height);
                        break;
                    case AnchorDat.上右:
                        t.Offset(-width, 0);
                        break;
                    case AnchorDat.下右:
                        t.Offset(-width, -height);
                        break;
                    case AnchorDat.中中:
                        t.Offset(-widthSmall, -heightSmall);
                        break;
                    case AnchorDat.上中:
                        t.Offset(-widthSmall, 0);
                        break;
                    case AnchorDat.下中:
                        t.Offset(-widthSmall, -height);
                        break;
                    case AnchorDat.中左:
                        t.Offset(0, -heightSmall);
                        break;
                    case AnchorDat.中右:
                        t.Offset(-width, -heightSmall);
                        break;

                }
                // Disabled items get no normal frame, and their label is drawn in the darker
                // colour below.
                if (c.tsd.is禁用 == false)
                {
                    DrawHelper.DrawRectangleBKorTC(t, a, zlt边框, zlt边框2);
                }
                // 选中时 绘制选中图框
                if (SelectedZone == c)
                {
                    // Drawn after the normal frame so the selected frame sits on top of it.
                    DrawHelper.DrawRectangleBKorTC(t, a, zlt选中框, zlt框选);
                }

                // 绘制文字 禁用时 用暗色
                if (c.tsd.is禁用 == false)
                {
                    a.DrawString(c.ToString(), fx.Font, xxkColor.Brush, t.X + 2, t.Y + 2);
                }
                else
                {
                    a.DrawString(c.ToString(), fx.Font, zlt边框2.Brush, t.X + 2, t.Y + 2);
                }
                // The cross marks the true anchor, and the final frame t is stored in rect for
                // hit-testing and dragging.
                DrawHelper.DrawCros(ZTwidth, ZTheight, 5, a, zlt十字);

                // 记录图框 用于点选和拖动
                c.rect = t;
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="a"></param>
        private void drawBk(Graphics a)
        {
            // In the designer only the control name is drawn, so the boxes and config are never
            // read there.
            if (CoreSYS.OSEnvironment.IsInDesignMode())
            {
                TextDrawer.DrawMode(a, base.Name, this);
                return;
            }
            else
            {
                // 所有绘制到此处进行
                a.Clear(Color.FromArgb(255, 255, 255));
            }

            // The grid is drawn first and the item frames after it, so labels appear over the grid
            // lines.
            drawXYDKX(a);

            // 绘制图片和文字
            drawZjPic(a);
        }
    }
}
