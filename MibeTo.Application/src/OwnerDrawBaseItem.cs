/*
 * Makes combo boxes owner-drawn so each entry shows a name taken from the item itself. Each Add
 * method switches a combo to fixed-height owner drawing and hooks one of three handlers: one for
 * base items that may include an empty placeholder, one that expects every entry to be a base
 * item, and one for contacts that may include an empty placeholder. All three handlers follow the
 * same steps: paint only the background when there is no item index, use the highlight text brush
 * for a selected row, draw the name inside the item bounds, then draw the focus rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MibeTo.Framework.Core;
using MibeTo.Framework;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de OwnerDrawBaseItem.
	/// </summary>
	internal class OwnerDrawBaseItem
	{
		public OwnerDrawBaseItem()
		{
		}

		public void AddCombo(ComboBox cb)
		{
			cb.DrawMode = DrawMode.OwnerDrawFixed;
			cb.DrawItem += new DrawItemEventHandler(this.cb_DrawItem);
		}

		private void cb_DrawItem(object sender, DrawItemEventArgs e)
		{
			// A negative index means the combo is drawing with no item, for instance an empty edit
			// area, so only the background and focus are painted.
			if(e.Index < 0) 
			{
				e.DrawBackground();
				e.DrawFocusRectangle();

				return;
			}

			Brush brush = new SolidBrush(e.ForeColor);
			
			if((e.State & DrawItemState.Selected) == DrawItemState.Selected) 
			{             
				brush = (Brush) SystemBrushes.HighlightText.Clone();
			}

			System.Object o = ((ComboBox) sender).Items[e.Index];
			string name;
			
			// An empty placeholder entry shows the fixed "(Vide)" text; any other entry must be a
			// BaseItem, or the cast below throws.
			if(o is EmptyBaseItem)
			{
				name = "(Vide)";
			}
			else
			{
				name = ((BaseItem)o).Name;
			}

			e.DrawBackground();
			e.Graphics.DrawString(name, e.Font, brush, e.Bounds, StringFormat.GenericDefault);
			e.DrawFocusRectangle();
			brush.Dispose();
		}

		public void AddCombo2(ComboBox cb)
		{
			cb.DrawMode = DrawMode.OwnerDrawFixed;
			cb.DrawItem += new DrawItemEventHandler(this.cb_DrawItem2);
		}

		private void cb_DrawItem2(object sender, DrawItemEventArgs e)
		{
			if(e.Index < 0) 
			{
				e.DrawBackground();
				e.DrawFocusRectangle();

				return;
			}

			Brush brush = new SolidBrush(e.ForeColor);
			
			if((e.State & DrawItemState.Selected) == DrawItemState.Selected) 
			{             
				brush = (Brush) SystemBrushes.HighlightText.Clone();
			}

			// There is no placeholder check here, so an entry that is not a BaseItem makes this
			// cast throw.
			BaseItem o = (BaseItem) ((ComboBox) sender).Items[e.Index];
			
			e.DrawBackground();
			e.Graphics.DrawString(o.Name, e.Font, brush, e.Bounds, StringFormat.GenericDefault);
			e.DrawFocusRectangle();
			brush.Dispose();
		}


		public void AddComboOwner(ComboBox cb)
		{
			cb.DrawMode = DrawMode.OwnerDrawFixed;
			cb.DrawItem += new DrawItemEventHandler(this.cb_DrawItemOwner);
		}

		private void cb_DrawItemOwner(object sender, DrawItemEventArgs e)
		{
			if(e.Index < 0) 
			{
				e.DrawBackground();
				e.DrawFocusRectangle();

				return;
			}

			Brush brush = new SolidBrush(e.ForeColor);
			
			if((e.State & DrawItemState.Selected) == DrawItemState.Selected) 
			{             
				brush = (Brush) SystemBrushes.HighlightText.Clone();
			}

			System.Object o = ((ComboBox) sender).Items[e.Index];
			string name;
			
			// This is the same logic as cb_DrawItem, but for contact lists: anything other than
			// the placeholder must be a Contact.
			if(o is EmptyContact)
			{
				name = "(Vide)";
			}
			else
			{
				name = ((Contact)o).Name;
			}

			e.DrawBackground();
			e.Graphics.DrawString(name, e.Font, brush, e.Bounds, StringFormat.GenericDefault);
			e.DrawFocusRectangle();
			brush.Dispose();
		}
	}
}
