using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Handle a hotkey message that recieves parameters.
	/// </summary>
	public sealed class HotKeyMessage
	{
		private bool m_alt;
		private bool m_ctrl;
		private bool m_shift;
		private Keys m_keyCode;

		/// <summary>
		/// Immutable once built; only code in this assembly can create it.
		/// </summary>
		internal HotKeyMessage(bool alt, bool ctrl, bool shift, Keys keyCode)
		{
			m_alt = alt;
			m_shift = shift;
			m_ctrl = ctrl;
			// Holds only the main key; the modifiers are kept separately in the three flags.
			m_keyCode = keyCode;
		}

		/// <summary>
		/// Tells if ALT is pressed.
		/// </summary>
		public bool Alt
		{
			get { return m_alt; }
		}

		/// <summary>
		/// Tells if there's a CTRL
		/// </summary>
		public bool Ctrl
		{
			get { return m_ctrl; }
		}

		/// <summary>
		/// Tells if there's a SHIFT
		/// </summary>
		public bool Shift
		{
			get { return m_shift; }
		}

		/// <summary>
		/// Key code that completes the combination
		/// </summary>
		public Keys KeyCode
		{
			get { return m_keyCode; }
		}
	}
}
