/*
 * Lets the user move and resize a Windows Forms control at run time by dragging it. It hooks the
 * control's own mouse events and keeps one mouse-down flag and one current direction. While the
 * button is up, mouse moves pick a direction from where the pointer sits: the top-left 20×20
 * square moves the control, and a band about five pixels wide along each edge resizes that edge.
 * While the button is down, each move applies the stored direction, so the mode chosen before
 * pressing stays fixed for the whole drag.
 */
using System;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// RuntimeControlEditor.
	/// </summary>
	public sealed class RuntimeControlEditor
	{
		// Size effective
		private const int SIZE = 5;

		// Flag to know if the mouse is down
		private bool mouseDown = false;
		
		// Direction
		private RuntimeMouseDirection direction = RuntimeMouseDirection.None;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="control"></param>
		public RuntimeControlEditor(Control control)
		{
			if (control==null)
			{
				throw new System.ArgumentNullException("control");
			}

			// The handlers read the control from sender, and their state lives in this instance,
			// which the subscriptions keep alive as long as the control lives.
			control.MouseDown += new MouseEventHandler(OnMouseDown);
			control.MouseUp += new MouseEventHandler(OnMouseUp);
			control.MouseLeave += new EventHandler(OnMouseLeave);
			control.MouseMove += new MouseEventHandler(OnMouseMove);
		}

		/// <summary>
		/// OnMouseDown
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Mouse Event Arg</param>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Bringing the control to the front makes it draw above its siblings while it is
				// dragged.
				mouseDown = true;
				((Control)sender).BringToFront();
			}
		}

		/// <summary>
		/// OnMouse Up
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Mouse Event Arg</param>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			mouseDown = false;
		}

		/// <summary>
		/// OnMouseLeave
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Event Arg</param>
		private void OnMouseLeave(object sender, EventArgs e)
		{
			// Resetting here keeps a later press from reusing the mode of the last edge hovered.
			direction = RuntimeMouseDirection.None;
			((Control)sender).Refresh();
		}

		/// <summary>
		/// OnMouseMove
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">Mouse Event Arg</param>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			Control c = (Control) sender;
			// e.X and e.Y are relative to the control, so c.Left + e.X is the pointer's position
			// in the parent.
			if (mouseDown && direction != RuntimeMouseDirection.None)
			{
				c.SuspendLayout();
				switch (direction)
				{
					case RuntimeMouseDirection.DragDrop:
						// The control's top-left corner jumps to the pointer. Moving left by 10
						// gives e.X = -10, so Left drops by 10.
						if (CanMove(c.Left + e.X,c.Top + e.Y))
						{
							c.SetBounds(c.Left + e.X, c.Top + e.Y, c.Width,c.Height);
						}
						break;
					case RuntimeMouseDirection.Left:
						if (CanMove(c.Left + e.X,c.Top))
						{
							// With e.X = -10 the left edge moves 10 to the left and the width
							// grows by 10, so the right edge stays where it was.
							c.SetBounds(c.Left + e.X, c.Top, c.Width-e.X, c.Height);
						}
						break;
					case RuntimeMouseDirection.Right:
						if (CanMove(c.Left,c.Top))
						{
							// c.Width - (c.Width - e.X) reduces to e.X, so the new width is the
							// pointer's x. With the pointer 120 pixels in, a 100-wide control
							// becomes 120 wide.
							c.SetBounds(c.Left, c.Top, c.Width - (c.Width - e.X), c.Height);
						}
						break;
					case RuntimeMouseDirection.Top:
						if (CanMove(c.Left,c.Top + e.Y))
						{
							c.SetBounds(c.Left, c.Top + e.Y, c.Width, c.Height - e.Y);
						}
						break;
					case RuntimeMouseDirection.Bottom:
						if (CanMove(c.Left,c.Top))
						{
							// Likewise the new height equals e.Y.
							c.SetBounds(c.Left, c.Top, c.Width, c.Height - (c.Height - e.Y));
						}
						break;
					default:
						break;
				}
				c.ResumeLayout();
			}
			else 
			{
				// Tested first, so the top-left corner, which also lies on the left and top bands,
				// means move.
				if ((e.X <= 20) && (e.Y<=20))
				{
					c.Cursor = Cursors.SizeAll;
					direction = RuntimeMouseDirection.DragDrop;
				} 
				else if (e.X <= SIZE)
				{
					c.Cursor = Cursors.VSplit;
					direction = RuntimeMouseDirection.Left;
				} 
				else if (e.X > (c.Width - 1) - SIZE)
				{
					c.Cursor = Cursors.VSplit;
					direction = RuntimeMouseDirection.Right;
				} 
				else if (e.Y < (SIZE + 1)) 
				{
					c.Cursor = Cursors.HSplit;
					direction = RuntimeMouseDirection.Top;
				} 
				else if (e.Y > (c.Height - 1) - SIZE) 
				{
					c.Cursor = Cursors.HSplit;
					direction = RuntimeMouseDirection.Bottom;
				} 
				else 
				{
					c.Cursor = Cursors.Default;
					direction = RuntimeMouseDirection.None;
				}
			}
		}

		/// <summary>
		/// Can move the control
		/// </summary>
		/// <param name="x">X point</param>
		/// <param name="y">Y point</param>
		/// <returns></returns>
		private bool CanMove(int x, int y)
		{
			// Refuses only positions left of or above the parent's origin. Nothing limits the
			// right or bottom.
			return (x > -1 && y > -1);
		}
	}
}
