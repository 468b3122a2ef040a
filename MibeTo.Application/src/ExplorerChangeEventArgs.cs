/*
 * Event data pairing an ActionType with the IExplorer it concerns; both are set once and only read
 * afterwards.
 */
using System;

namespace MibeTo.Application
{
	public class ExplorerChangeEventArgs : EventArgs
	{
		private ActionType m_action;
		private IExplorer m_explorer;

		public ExplorerChangeEventArgs(ActionType action,IExplorer explorer)
		{
			m_action = action;
			m_explorer = explorer;
		}

		public ActionType Action
		{
			get {	return m_action; }
		}

		public IExplorer Explorer
		{
			get {	return m_explorer; }
		}}
}
