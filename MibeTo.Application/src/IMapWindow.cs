/*
 * Map window holding a Map, taking a wine preview and active wine, repainting on Invalidate,
 * exposing the selected rack item, and raising context, enter and leave events.
 */
using System;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface IMapWindow : IWindow
	{
		#region methods..

		void Invalidate();
		#endregion

		Map Map{get;set;}

		void SetWinePreview(IWinePreview preview);

		void ActiveWine(Wine wine);

		event ContextMenuEventHandler WineContext;

		event EventHandler RackItemEnter;
		event EventHandler RackItemLeave;

		RackItem SelectedItem
		{
			get;
		}


	}
}
