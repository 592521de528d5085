// Stand-in for the XCoolForm WinForms library: a borderless Form that draws its own title bar
// (caption, menu icon, close/maximize/minimize buttons) and status bar items in the theme colours
// XmlThemeLoader reads from a theme file. The title bar moves the window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace XCoolForm
{
    public class XCoolForm : Form
    {
        internal const int TITLE_BAR_HEIGHT = 34;
        internal const int STATUS_BAR_HEIGHT = 24;
        private Point dragStart;
        private bool dragging;

        public XCoolForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            ResizeRedraw = true;
            TitleBar = new XTitleBar();
            StatusBar = new XStatusBar();
            BorderColor = Color.FromArgb(58, 87, 147);
        }

        public Image MenuIcon { get; set; }
        public XTitleBar TitleBar { get; private set; }
        public XStatusBar StatusBar { get; private set; }
        public Color BorderColor { get; set; }

        private Rectangle TitleBarBounds { get { return new Rectangle(0, 0, ClientSize.Width, TITLE_BAR_HEIGHT); } }
        private Rectangle StatusBarBounds { get { return new Rectangle(0, ClientSize.Height - STATUS_BAR_HEIGHT, ClientSize.Width, STATUS_BAR_HEIGHT); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            TitleBar.Draw(e.Graphics, TitleBarBounds, MenuIcon, MaximizeBox, MinimizeBox);
            StatusBar.Draw(e.Graphics, StatusBarBounds);
            using (Pen pen = new Pen(BorderColor, 2))
                e.Graphics.DrawRectangle(pen, 1, 1, ClientSize.Width - 2, ClientSize.Height - 2);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !TitleBarBounds.Contains(e.Location))
                return;
            XTitleBarButton button = TitleBar.ButtonAt(e.Location);
            if (button == null)
            {
                dragging = true;
                dragStart = e.Location;
            }
            else if (button.ButtonType == XTitleBarButton.XTitleBarButtonType.Close)
                Close();
            else if (button.ButtonType == XTitleBarButton.XTitleBarButtonType.Maximize && MaximizeBox)
                WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            else if (button.ButtonType == XTitleBarButton.XTitleBarButtonType.Minimize && MinimizeBox)
                WindowState = FormWindowState.Minimized;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }
    }

    public class XTitleBar
    {
        public enum XTitleBarFill { UltraHorizontal, LinearRendering }
        public enum XTitleBarType { Normal, Rounded }

        public XTitleBar()
        {
            TitleBarCaption = string.Empty;
            TitleBarCaptionFont = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular);
            TitleBarCaptionColor = Color.White;
            TitleBarStartColor = Color.FromArgb(91, 122, 184);
            TitleBarEndColor = Color.FromArgb(58, 87, 147);
            TitleBarButtons = new List<XTitleBarButton>
            {
                new XTitleBarButton(XTitleBarButton.XTitleBarButtonType.Close),
                new XTitleBarButton(XTitleBarButton.XTitleBarButtonType.Maximize),
                new XTitleBarButton(XTitleBarButton.XTitleBarButtonType.Minimize),
            };
        }

        public string TitleBarCaption { get; set; }
        public Font TitleBarCaptionFont { get; set; }
        public Color TitleBarCaptionColor { get; set; }
        public Color TitleBarStartColor { get; set; }
        public Color TitleBarEndColor { get; set; }
        public XTitleBarFill TitleBarFill { get; set; }
        public XTitleBarType TitleBarType { get; set; }
        public List<XTitleBarButton> TitleBarButtons { get; private set; }

        internal void Draw(Graphics g, Rectangle pBounds, Image pMenuIcon, bool pMaximizeBox, bool pMinimizeBox)
        {
            // UltraHorizontal runs the gradient across the bar, LinearRendering down it.
            LinearGradientMode mode = TitleBarFill == XTitleBarFill.UltraHorizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
            using (LinearGradientBrush brush = new LinearGradientBrush(pBounds, TitleBarStartColor, TitleBarEndColor, mode))
            using (GraphicsPath path = XStatusBar.BuildPath(pBounds, TitleBarType == XTitleBarType.Rounded ? 10 : 0))
                g.FillPath(brush, path);
            int x = pBounds.Left + 8;
            if (pMenuIcon != null)
            {
                g.DrawImage(pMenuIcon, x, pBounds.Top + (pBounds.Height - pMenuIcon.Height) / 2, pMenuIcon.Width, pMenuIcon.Height);
                x += pMenuIcon.Width + 6;
            }
            Rectangle caption = new Rectangle(x, pBounds.Top, pBounds.Width - x, pBounds.Height);
            TextRenderer.DrawText(g, TitleBarCaption, TitleBarCaptionFont, caption, TitleBarCaptionColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            int right = pBounds.Right - 6;
            foreach (XTitleBarButton button in TitleBarButtons)
            {
                bool enabled = button.ButtonType == XTitleBarButton.XTitleBarButtonType.Close
                    || (button.ButtonType == XTitleBarButton.XTitleBarButtonType.Maximize ? pMaximizeBox : pMinimizeBox);
                right -= XTitleBarButton.SIZE + 4;
                button.Bounds = new Rectangle(right, pBounds.Top + (pBounds.Height - XTitleBarButton.SIZE) / 2, XTitleBarButton.SIZE, XTitleBarButton.SIZE);
                button.Draw(g, enabled ? TitleBarCaptionColor : Color.FromArgb(120, TitleBarCaptionColor));
            }
        }

        internal XTitleBarButton ButtonAt(Point pPoint)
        {
            return TitleBarButtons.Find(b => b.Bounds.Contains(pPoint));
        }
    }

    public class XTitleBarButton
    {
        internal const int SIZE = 18;

        public enum XButtonFillMode { WhiteToBlack, None }
        public enum XTitleBarButtonType { Close, Maximize, Minimize }

        public XTitleBarButton(XTitleBarButtonType pType)
        {
            ButtonType = pType;
            ButtonFillMode = XButtonFillMode.WhiteToBlack;
        }

        public XTitleBarButtonType ButtonType { get; private set; }
        public XButtonFillMode ButtonFillMode { get; set; }
        internal Rectangle Bounds { get; set; }

        internal void Draw(Graphics g, Color pColor)
        {
            Rectangle r = Bounds;
            if (ButtonFillMode == XButtonFillMode.WhiteToBlack)
                using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.White, Color.Black, LinearGradientMode.Vertical))
                    g.FillEllipse(brush, r);
            using (Pen pen = new Pen(pColor, 2))
            {
                r.Inflate(-5, -5);
                if (ButtonType == XTitleBarButtonType.Close)
                {
                    g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                    g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                }
                else if (ButtonType == XTitleBarButtonType.Maximize)
                    g.DrawRectangle(pen, r);
                else
                    g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
            }
        }
    }

    public class XStatusBar
    {
        public XStatusBar()
        {
            BarItems = new List<XBarItem>();
            EllipticalGlow = true;
            BarStartColor = Color.FromArgb(214, 221, 234);
            BarEndColor = Color.FromArgb(169, 183, 210);
            BarForeColor = Color.FromArgb(64, 64, 64);
            BarFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
        }

        public List<XBarItem> BarItems { get; private set; }
        public bool EllipticalGlow { get; set; }
        public Color BarStartColor { get; set; }
        public Color BarEndColor { get; set; }
        public Color BarForeColor { get; set; }
        public Font BarFont { get; set; }

        internal void Draw(Graphics g, Rectangle pBounds)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(pBounds, BarStartColor, BarEndColor, LinearGradientMode.Vertical))
                g.FillRectangle(brush, pBounds);
            if (EllipticalGlow)
                using (SolidBrush glow = new SolidBrush(Color.FromArgb(60, Color.White)))
                    g.FillEllipse(glow, pBounds.Left, pBounds.Top - pBounds.Height / 2, pBounds.Width, pBounds.Height);
            int x = pBounds.Left + 4;
            // Items are laid out left to right at their own widths, divided by a line.
            foreach (XBarItem item in BarItems)
            {
                Rectangle r = new Rectangle(x, pBounds.Top, item.ItemWidth, pBounds.Height);
                using (StringFormat format = new StringFormat { Alignment = item.ItemTextAlign, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                using (SolidBrush text = new SolidBrush(BarForeColor))
                    g.DrawString(item.ItemText, BarFont, text, r, format);
                x += item.ItemWidth;
                using (Pen pen = new Pen(BarEndColor))
                    g.DrawLine(pen, x, pBounds.Top + 4, x, pBounds.Bottom - 4);
            }
        }

        internal static GraphicsPath BuildPath(Rectangle pBounds, int pRadius)
        {
            GraphicsPath path = new GraphicsPath();
            if (pRadius == 0)
            {
                path.AddRectangle(pBounds);
                return path;
            }
            // Rounded top corners, square bottom.
            path.AddArc(pBounds.Left, pBounds.Top, pRadius * 2, pRadius * 2, 180, 90);
            path.AddArc(pBounds.Right - pRadius * 2, pBounds.Top, pRadius * 2, pRadius * 2, 270, 90);
            path.AddLine(pBounds.Right, pBounds.Bottom, pBounds.Left, pBounds.Bottom);
            path.CloseFigure();
            return path;
        }

        public class XBarItem
        {
            public XBarItem(int pWidth, string pText)
            {
                ItemWidth = pWidth;
                ItemText = pText;
                ItemTextAlign = StringAlignment.Near;
            }

            public int ItemWidth { get; set; }
            public string ItemText { get; set; }
            public StringAlignment ItemTextAlign { get; set; }
        }
    }
}
