using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Controls
{
	/// <summary>
	/// Horizontal separator: a control one pixel high filled with its BackColor, light gray
	/// unless set.
	/// </summary>
	public class OCLine : Control
	{
		public OCLine()
		{
			this.SetStyle(ControlStyles.Selectable, false);
			this.TabStop = false;
			this.BackColor = Color.LightGray;
			this.Size = new Size(100, 1);
		}
	}
}
