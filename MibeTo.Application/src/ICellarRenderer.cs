/*
 * Cellar renderer contract: draws a rack with its legends and active wine in a given mode, maps a
 * point to a rack item, names itself, and can be cloned.
 */
using System;
using System.Drawing;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public interface ICellarRenderer : ICloneable
	{
		#region methods..

		RackItem GetItemAt(Point p);


		void Draw(Graphics g, Rectangle bounds, Rack rack, Wine activeWine, LegendCollection legends, RendererMode mode);

		#endregion

		string GetName();

	}
}
