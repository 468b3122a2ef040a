using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// A drop on an empty rack slot: either a slot moved or copied onto it (Source), or a wine
	/// dropped from outside (Wine, IsWineDrop). The viewer only reports it; subscribers do the
	/// move or copy.
	/// </summary>
	public class RackViewerEventArgs : EventArgs
	{
		private RackItem m_source = null;
		private RackItem m_target = null;
		private Wine m_wine = null;
		private DragDropType m_action = DragDropType.Move;

		public RackViewerEventArgs(RackItem source, RackItem target, DragDropType action)
		{
			m_source = source;
			m_target = target;
			m_action = action;
		}

		public RackViewerEventArgs(Wine wine, RackItem target, DragDropType action)
		{
			m_wine = wine;
			m_target = target;
			m_action = action;
		}

		public RackItem Source
		{
			get {	return m_source; }
		}

		public RackItem Target
		{
			get {	return m_target; }
		}

		public Wine Wine
		{
			get {	return m_wine; }
		}

		public DragDropType Action
		{
			get {	return m_action; }
		}

		/// <summary>
		/// True when a wine, not a slot, was dropped.
		/// </summary>
		public bool IsWineDrop
		{
			get {	return m_wine != null; }
		}
	}
}
