/*
 * Menu entry that carries one Wine and shows its name with surrounding whitespace trimmed.
 */
namespace MibeTo.Application.Component
{
	using System;
	using System.Windows.Forms;

  using MibeTo.Framework.Core;

	public class WineMenuItem : MenuItem
	{
		private Wine wine = null;

		internal WineMenuItem(Wine wine) : base(wine.Name.Trim())
		{
			this.wine = wine;
		}

		#region Properties
		public Wine Wine{
			get{return wine;}
		}
		#endregion
	}
}
