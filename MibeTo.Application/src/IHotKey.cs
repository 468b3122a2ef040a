/*
 * Hot key handler whose HandleKey returns a bool for each HotKeyMessage.
 */
using System.Windows.Forms;
using MibeTo.Controls;

namespace MibeTo.Application
{
	#region IHotKey

	public interface IHotKey

	{
		bool HandleKey(HotKeyMessage msg);
	}
	#endregion

}
