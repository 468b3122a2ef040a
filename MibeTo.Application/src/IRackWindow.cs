/*
 * Rack window with the same members as IMapWindow but holding a Rack instead of a Map: preview,
 * active wine, Invalidate, selected item, context and enter or leave events.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface IRackWindow : IWindow
	{
		#region methods..

		void Invalidate();
		#endregion

		#region properties..

		Rack Rack{get;set;}


		#endregion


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
