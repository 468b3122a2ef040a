/*
 * Base class for fixed-height owner-drawn list boxes. It paints selected rows as a rounded
 * rectangle with a vertical gradient and a gray border, and unselected rows with the plain
 * background. A title font and two trimming string formats are static, so all subclasses share
 * them and can use them to draw text after calling the base OnDrawItem. The selection shape is
 * built as a path of lines and corner arcs, filled first and then outlined.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MibeTo.Application.Component
{
	public abstract class TodoListBox : ListBox
	{
		protected static Font TitleFont;
		protected static StringFormat stringFormat;
		protected static StringFormat leftStringFormat;

		static TodoListBox()
		{
			TodoListBox.TitleFont = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			TodoListBox.stringFormat = null;
			TodoListBox.leftStringFormat = null;
			// Cloning gives the class its own instances to change. stringFormat puts text at the
			// bottom right and leftStringFormat at the top left, and both end cut-off text with an
			// ellipsis.
			TodoListBox.stringFormat = ((StringFormat)(StringFormat.GenericDefault.Clone()));
			TodoListBox.stringFormat.Trimming = StringTrimming.EllipsisCharacter;
			TodoListBox.stringFormat.LineAlignment = StringAlignment.Far;
			TodoListBox.stringFormat.Alignment = StringAlignment.Far;
			TodoListBox.leftStringFormat = ((StringFormat)(StringFormat.GenericDefault.Clone()));
			TodoListBox.leftStringFormat.Trimming = StringTrimming.EllipsisCharacter;
			TodoListBox.leftStringFormat.LineAlignment = StringAlignment.Near;
			TodoListBox.leftStringFormat.Alignment = StringAlignment.Near;
		}

		protected TodoListBox(int itemHeight)
		{
			// With OwnerDrawFixed, every row has the height passed in, and the control raises
			// OnDrawItem for each row it paints.
			base.DrawMode = DrawMode.OwnerDrawFixed;
			base.ItemHeight = itemHeight;
			base.BorderStyle = BorderStyle.None;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			// A negative index, as in an empty list, means there is no item to paint.
			if (e.Index < 0)
			{
				return;
			}
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// The highlight is inset by one pixel on the left and top and made 3 pixels
				// narrower and 2 shorter. For a 300 by 48 row this gives a 297 by 46 rectangle
				// starting one pixel in, so the border stays inside the row.
				Rectangle outerRect = e.Bounds;
				outerRect.X++;
				outerRect.Width -= 3;
				outerRect.Height -= 2;
				outerRect.Y++;
				this.DrawSelectedItem(e.Graphics, outerRect);
				return;
			}
			using (SolidBrush brush = new SolidBrush(base.BackColor))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}

		}

		private void DrawSelectedItem(Graphics g, Rectangle outerRect)
		{
			// The caller's smoothing mode is saved and restored, so any text a subclass draws
			// afterwards is not affected by the antialiasing used for the curves.
			SmoothingMode smoothingMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Color startColor = AppConstants.START_COLOR;
			Color endColor = AppConstants.END_COLOR;
			FillRoundRectangle(g, outerRect, startColor, endColor);
			DrawRoundRectangle(g, outerRect, Color.Gray);
			g.SmoothingMode = smoothingMode;
		}

		private void FillRoundRectangle(Graphics g, Rectangle bounds, Color startColor, Color endColor)
		{
			// A 90 degree angle runs the gradient from startColor at the top to endColor at the
			// bottom.
			using (LinearGradientBrush brush = new LinearGradientBrush(bounds, startColor, endColor, 90f, false))
			{
				FillRoundRect(g, brush, (float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height, 5f);
			}
		}
		private void DrawRoundRectangle(Graphics g, Rectangle bounds, Color borderColor)
		{
			using (Pen pen = new Pen(borderColor))
			{
				DrawRoundRect(g, pen, (float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height, 5f);
			}
		}

		/// <summary>
		/// The path runs clockwise: top edge, top-right arc, right edge, bottom-right arc, bottom
		/// edge, bottom-left arc, left edge, top-left arc. Each arc is a quarter of a circle 2 ×
		/// radius wide, and GraphicsPath joins consecutive segments so the outline is one closed
		/// figure. With radius 5, each corner arc fits in a 10 by 10 box.
		/// </summary>
		private void FillRoundRect(Graphics g, Brush b, float x, float y, float width, float height, float radius)
		{
			GraphicsPath roundRect = new GraphicsPath();
			roundRect.AddLine(x + radius, y, x + width - (radius * 2), y);
			roundRect.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
			roundRect.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			roundRect.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
			roundRect.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			roundRect.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
			roundRect.AddLine(x, y + height - (radius * 2), x, y + radius);
			roundRect.AddArc(x, y, radius * 2, radius * 2, 180, 90);
			roundRect.CloseFigure();
			g.FillPath(b, roundRect);
			roundRect.Dispose();
		}
		/// <summary>
		/// Builds the same path as FillRoundRect. DrawSelectedItem calls this after the fill, so
		/// the gray border is drawn on top of the gradient.
		/// </summary>
		private void DrawRoundRect(Graphics g, Pen p, float x, float y, float width, float height, float radius)
		{
			GraphicsPath roundRect = new GraphicsPath();
			roundRect.AddLine(x + radius, y, x + width - (radius * 2), y);
			roundRect.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
			roundRect.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
			roundRect.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
			roundRect.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
			roundRect.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
			roundRect.AddLine(x, y + height - (radius * 2), x, y + radius);
			roundRect.AddArc(x, y, radius * 2, radius * 2, 180, 90);
			roundRect.CloseFigure();
			g.DrawPath(p, roundRect);
			roundRect.Dispose();
		}
		
	}
}
