/*
 * Takes a snapshot of every control under a form into one flat list when the object is built. The
 * list is filled depth-first, with each parent before its children. Both lookups scan that list,
 * so controls added to the form later are never found. After Clear, both return null.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using MibeTo.Controls;

namespace MibeTo.Application
{
	/// <summary>
	/// Memory of the controls of a form
	/// </summary>
	public sealed class CoreControls
	{
		private System.Collections.ArrayList theList  = new ArrayList();

		public CoreControls(Form parent)
		{
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			
			this.Memorize(parent);
		}

		private void Memorize(Control parent)
		{
			for(int i = 0; i < parent.Controls.Count; i++)
			{
				theList.Add(parent.Controls[i]);

				// The recursion is pre-order. For example, if a panel named "x" holds a child also
				// named "x", GetControl("x") returns the panel.
				Memorize(parent.Controls[i]);
			}
		}

		public Control GetControl(string name)
		{
			for (int i = 0; i < theList.Count; i++)
			{
				Control ctrl = (Control) theList[i];

				// The first control in list order whose Name matches wins; a name with no match
				// gives null.
				if (ctrl != null && ctrl.Name == name)
				{
					return ctrl;
				}
			}

			return null;
		}

		public void Clear()
		{
			theList.Clear();
		}
        

        /// <summary>
        /// Returns the first DataGrid in depth-first order, or null if there is none.
        /// </summary>
        public System.Windows.Forms.DataGrid GetGrid()
        {
            for (int i = 0; i < theList.Count; i++)
            {
                Control ctrl = (Control) theList[i];

                if (ctrl != null && ctrl is System.Windows.Forms.DataGrid)
                {
                    return ctrl as System.Windows.Forms.DataGrid;
                }
            }

            return null;
        }
	}
}
