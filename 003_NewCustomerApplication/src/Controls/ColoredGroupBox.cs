/*
 * Draws a group box with a settable border color and caption color, and repaints whenever either
 * color changes. When enabled, each paint measures the caption and draws the border starting at
 * half the caption's height. It then fills a strip behind the caption with the back color to hide
 * the border line, and draws the text in that strip.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NewCustomerApplication.Controls
{
    public class ColoredGroupBox : GroupBox
    {
        private Color _borderColor = SystemColors.InactiveBorder;
        private Color _headerColor = SystemColors.ControlText;

        private bool _first = true;

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public Color HeaderColor
        {
            get { return _headerColor; }
            set
            {
                _headerColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A disabled box keeps only the base painting.
            if (!Enabled)
            {
                return;
            }
            Size strSize = e.Graphics.MeasureString(Text, Font).ToSize();
            var rect = new Rectangle(1, strSize.Height / 2, Width - 2, Height - strSize.Height / 2 - 1);
            ControlPaint.DrawBorder(e.Graphics, rect, _borderColor, ButtonBorderStyle.Solid);
            // The text's layout width is the smaller of the caption width plus 5 and the control
            // width minus 12. For example, with Width 100 and a 120-pixel caption, 125 < 88 fails,
            // so the text wraps within 88.
            Size size = e.Graphics.MeasureString(Text, Font, strSize.Width + 5 < Width - 12 ? strSize.Width + 5 : Width - 12).ToSize();
            var rectBackground = new Rectangle(6, 0, size.Width + 5, size.Height);
            using (var background = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(background, rectBackground);
            using (var header = new SolidBrush(_headerColor))
                e.Graphics.DrawString(Text, Font, header, rectBackground);
            // The flag flips on every paint, so each paint started from outside triggers exactly
            // one extra repaint.
            if (_first)
            {
                _first = false;
                Invalidate();
            }
            else
            {
                _first = true;
            }
        }
    }
}
