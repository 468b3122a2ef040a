using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Editable drop-down list that completes the typed text with the first entry starting with
	/// it. On leaving, the entry matching the text is selected; text that matches none is kept
	/// with SelectedIndex -1, so the form can offer to create that entry.
	/// </summary>
	public class OCAutoCompleteComboBox : ComboBox
	{
		private bool m_complete = false;

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Only a typed character completes; Backspace and the other control keys do not, so
			// the user can erase the completed part.
			m_complete = !char.IsControl(e.KeyChar);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (m_complete)
			{
				m_complete = false;
				string typed = this.Text;
				int index = this.FindString(typed);
				if (index > -1)
				{
					// e.g. "bor" with an entry "Bordeaux" shows "Bordeaux" with "deaux" selected.
					this.SelectedIndex = index;
					this.SelectionStart = typed.Length;
					this.SelectionLength = this.Text.Length - typed.Length;
				}
			}
		}

		protected override void OnLeave(System.EventArgs e)
		{
			int index = this.FindStringExact(this.Text);
			if (index != this.SelectedIndex)
			{
				if (index > -1)
				{
					this.SelectedIndex = index;
				}
				else
				{
					string text = this.Text;
					this.SelectedIndex = -1;
					this.Text = text;
				}
			}
			base.OnLeave(e);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			ThemePainter.PaintCombo(this, m.Msg);
		}
	}
}
