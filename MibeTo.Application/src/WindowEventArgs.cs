/*
 * Event data wrapping one IWindow, set by the public constructor and exposed read-only.
 */
using System;
using MibeTo.Framework;

namespace MibeTo.Application
{
	public class WindowEventArgs : EventArgs
	{
		private IWindow m_window = null;

		public WindowEventArgs(IWindow window)
		{
			m_window = window;
		}

		public IWindow Window
		{
			get {	return m_window; }
		}
	}
}
