using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Drop-down list with the theme's border and drop-down button.
	/// </summary>
	public class OCComboBox : ComboBox
	{
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			ThemePainter.PaintCombo(this, m.Msg);
		}
	}
}
