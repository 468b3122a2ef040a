using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Rich comment entry of the wine windows, with the theme's border.
	/// </summary>
	public class OCCommentEx : RichTextBox
	{
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			ThemePainter.PaintTextBorder(this, m.Msg);
		}
	}
}
