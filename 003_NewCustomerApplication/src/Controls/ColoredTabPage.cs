using System.Windows.Forms;
using System.Drawing;

namespace NewCustomerApplication.Controls
{
	public class ColoredTabPage : TabPage
	{
		public Color HeaderBackColor {
			get {
				return this._headerBackColor;
			}
			set {
				this._headerBackColor = value;

				// Skipped when running inside the "devenv" process, where the page may sit in a
				// designer, and while the page has no parent to repaint.
				if (System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv")
					base.Parent?.Invalidate();
			}
		}

		private Color _headerBackColor = SystemColors.Control;
	}
}
