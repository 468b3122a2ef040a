/*
 * Discards left mouse button messages from button-down through double-click, which includes
 * button-up, by returning true before dispatch.
 */
using System.Windows.Forms;

namespace MibeTo.Application
{
	public class MouseMessageFilter : IMessageFilter
	{
		private const int WM_LBUTTONDOWN   = 0x0201;
		private const int WM_LBUTTONDBLCLK = 0x0203;

		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg >= WM_LBUTTONDOWN &&
				  m.Msg <= WM_LBUTTONDBLCLK)
			{
				return true;          
			}

			return false;
		}
	}
}
