using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Controls.Interface;

namespace MibeTo.Controls
{
	/// <summary>
	/// Draws the theme's borders and drop-down button over the native text and combo boxes, once
	/// they have painted themselves.
	/// </summary>
	internal sealed class ThemePainter
	{
		private const int WM_PAINT = 0x000F;

		private ThemePainter()
		{
		}

		private static void DrawBorder(System.Drawing.Graphics g, Control control, Color color)
		{
			Rectangle r = control.ClientRectangle;
			using (Pen pen = new Pen(color))
			{
				g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
		}

		/// <summary>
		/// After a WM_PAINT, a box with a single border gets the theme's border: orange while it
		/// has the focus, gray otherwise.
		/// </summary>
		internal static void PaintTextBorder(TextBoxBase box, int msg)
		{
			if (msg != WM_PAINT || box.BorderStyle != BorderStyle.FixedSingle)
				return;
			ITheme theme = MibeTo.Controls.Theme.Default.GetInstance();
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(box.Handle))
			{
				DrawBorder(g, box, box.Focused ? theme.OCTextBoxSelectedBorderColor : theme.OCTextBoxBorderColor);
			}
		}

		/// <summary>
		/// After a WM_PAINT, draws the combo's border and its drop-down button, in the hover colour
		/// while the pointer is over the combo, with a small arrow.
		/// </summary>
		internal static void PaintCombo(ComboBox combo, int msg)
		{
			if (msg != WM_PAINT)
				return;
			ITheme theme = MibeTo.Controls.Theme.Default.GetInstance();
			bool hover = combo.ClientRectangle.Contains(combo.PointToClient(Control.MousePosition));
			int width = SystemInformation.VerticalScrollBarWidth;
			Rectangle button = new Rectangle(combo.ClientSize.Width - width - 1, 1, width, combo.ClientSize.Height - 3);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(combo.Handle))
			{
				using (SolidBrush brush = new SolidBrush(hover ? theme.OCComboBoxButtonHoverBackColor : theme.OCComboBoxButtonBackColor))
				{
					g.FillRectangle(brush, button);
				}
				using (Pen pen = new Pen(theme.OCComboBoxButtonBorderColor))
				{
					g.DrawRectangle(pen, button);
				}
				int x = button.X + button.Width / 2;
				int y = button.Y + button.Height / 2;
				g.FillPolygon(Brushes.Black, new Point[] {new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3)});
				DrawBorder(g, combo, theme.OCComboBoxBorderColor);
			}
		}
	}
}
