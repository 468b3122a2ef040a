using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MibeTo.Controls.Interface;

namespace MibeTo.Controls
{
	/// <summary>
	/// Themed push button: a two-colour gradient with a border, both following the pointer state
	/// (normal, hover, pressed, disabled), an optional image at the left and the text centred; the
	/// text is underlined while the button has the focus.
	/// </summary>
	public class OCButton : Control, IButtonControl
	{
		private Image m_image = null;
		private DialogResult m_dialogResult = DialogResult.None;
		private OCButtonState m_state = OCButtonState.Normal;
		private bool m_isDefault = false;

		public OCButton()
		{
			this.SetStyle(	ControlStyles.UserPaint
							| ControlStyles.DoubleBuffer
							| ControlStyles.AllPaintingInWmPaint
							| ControlStyles.ResizeRedraw
							| ControlStyles.SupportsTransparentBackColor, true);
			// Focus (underlined text), state and text all change the drawing.
			EventHandler redraw = new EventHandler(Redraw);
			this.GotFocus += redraw;
			this.LostFocus += redraw;
			this.EnabledChanged += redraw;
			this.TextChanged += redraw;
		}

		public Image Image
		{
			get{return m_image;}
			set
			{
				m_image = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Given to the form holding the button when it is clicked, as a Button does.
		/// </summary>
		public DialogResult DialogResult
		{
			get{return m_dialogResult;}
			set{m_dialogResult = value;}
		}

		/// <summary>
		/// The form's default button gets a second border inside the first.
		/// </summary>
		public void NotifyDefault(bool value)
		{
			m_isDefault = value;
			this.Invalidate();
		}

		public void PerformClick()
		{
			if (this.CanSelect)
				OnClick(EventArgs.Empty);
		}

		protected override void OnClick(EventArgs e)
		{
			Form form = this.FindForm();
			if (form != null && m_dialogResult != DialogResult.None)
				form.DialogResult = m_dialogResult;
			base.OnClick(e);
		}

		private void SetState(OCButtonState state)
		{
			if (m_state != state)
			{
				m_state = state;
				this.Invalidate();
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			SetState(OCButtonState.MouseOver);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SetState(OCButtonState.Normal);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
				SetState(OCButtonState.Pressed);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			SetState(this.ClientRectangle.Contains(e.X, e.Y) ? OCButtonState.MouseOver : OCButtonState.Normal);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.KeyCode == Keys.Space)
				PerformClick();
		}

		private void Redraw(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ITheme theme = MibeTo.Controls.Theme.Default.GetInstance();
			Color back1, back2, border, fore;
			Font font;
			if (!this.Enabled)
			{
				back1 = theme.OCButtonDisabledBackColor1;
				back2 = theme.OCButtonDisabledBackColor2;
				border = theme.OCButtonDisabledBorderColor;
				fore = theme.OCButtonDisabledForeColor;
				font = theme.OCButtonDisabledFont;
			}
			else if (m_state == OCButtonState.Pressed)
			{
				back1 = theme.OCButtonSelectedBackColor1;
				back2 = theme.OCButtonSelectedBackColor2;
				border = theme.OCButtonSelectedBorderColor;
				fore = theme.OCButtonSelectedForeColor;
				font = this.Focused ? theme.OCButtonSelectedFontF : theme.OCButtonSelectedFont;
			}
			else if (m_state == OCButtonState.MouseOver)
			{
				back1 = theme.OCButtonHoverBackColor1;
				back2 = theme.OCButtonHoverBackColor2;
				border = theme.OCButtonHoverBorderColor;
				fore = theme.OCButtonHoverForeColor;
				font = this.Focused ? theme.OCButtonHoverFontF : theme.OCButtonHoverFont;
			}
			else
			{
				back1 = theme.OCButtonBackColor1;
				back2 = theme.OCButtonBackColor2;
				border = theme.OCButtonBorderColor;
				fore = theme.OCButtonForeColor;
				font = this.Focused ? theme.OCButtonFontF : theme.OCButtonFont;
			}

			Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
			if (r.Width <= 0 || r.Height <= 0)
				return;
			using (LinearGradientBrush brush = new LinearGradientBrush(r, back1, back2, 90, false))
			{
				e.Graphics.FillRectangle(brush, r);
			}
			using (Pen pen = new Pen(border))
			{
				e.Graphics.DrawRectangle(pen, r);
				if (m_isDefault)
					e.Graphics.DrawRectangle(pen, 1, 1, r.Width - 2, r.Height - 2);
			}

			// The image sits 4 pixels from the left, centred vertically; the text is centred in
			// the space to its right, or in the whole button when there is no image.
			Rectangle textRect = r;
			if (m_image != null)
			{
				int x = this.Text.Length > 0 ? 4 : (this.Width - m_image.Width) / 2;
				e.Graphics.DrawImage(m_image, x, (this.Height - m_image.Height) / 2, m_image.Width, m_image.Height);
				textRect.X = x + m_image.Width;
				textRect.Width = r.Right - textRect.X;
			}
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(fore))
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				e.Graphics.DrawString(this.Text, font, brush, textRect, format);
			}
		}
	}
}
