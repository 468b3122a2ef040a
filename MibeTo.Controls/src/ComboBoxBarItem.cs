/*
 * Exposes a 24-pixel-tall OCComboBox as a command bar item. Its preferred size is just the combo's
 * current size. PerformClick does nothing, so Click is raised only if a subclass calls OnClick.
 */
using System;

namespace MibeTo.Controls
{
	using System;
	using System.Drawing;


	public class ComboBoxBarItem : CommandBarItem
	{
		public event EventHandler Click;
		private OCComboBox m_combo;

		public ComboBoxBarItem(string name): base(name)
		{
			m_combo = new OCComboBox();
			m_combo.Height = 24;
		}

		public override System.Windows.Forms.Control GetControl()
		{
			return m_combo;
		}

		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		public override void PerformClick()
		{
		}

		public override Size GetPreferedSize()
		{
			return m_combo.Size;
		}

	}

}
