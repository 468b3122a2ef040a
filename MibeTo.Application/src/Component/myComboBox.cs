/*
 * A combo box that swallows every key-up window message so the base control never processes it.
 */
namespace MibeTo.Application.Component
{
	using System.ComponentModel;
	using System.Windows.Forms;


	public class myComboBox : System.Windows.Forms.ComboBox
	{
		const int WM_KEYUP = 0x101;
		protected override void WndProc(ref System.Windows.Forms.Message theMessage)
		{
			// Returning early drops key-up; all other messages reach the base handler.
			if (theMessage.Msg == WM_KEYUP) 
				return;
			else 
				base.WndProc(ref theMessage);
		}
	}
}
