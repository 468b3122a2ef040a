/*
 * Refills a ComboBox from an ObjectCollection, with each update wrapped in suspend-and-begin and
 * end-and-resume pairs. One helper adds the raw objects; the other binds an array, using SystemUID
 * as the value and Name as the display text. A null collection leaves the combo empty.
 */
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for ControlHelper.
	/// </summary>
	internal class ControlHelper
	{
		public static void PushItemsToCombo(ComboBox cb, ObjectCollection datasource)
		{
			cb.SuspendLayout();			
			cb.BeginUpdate();
   
			cb.Items.Clear();

			if (datasource != null)
			{
				cb.Items.AddRange(datasource.ToArray());
			}
			
			cb.EndUpdate();
			cb.ResumeLayout(true);
		}

        public static void PushContactsToCombo(ComboBox cb, ObjectCollection datasource)
        {
            cb.SuspendLayout();			
            cb.BeginUpdate();
   
            // DataSource is cleared before Items.Clear because WinForms throws when the Items of a
            // data-bound combo are changed.
            cb.DataSource = null;
            cb.Items.Clear();

            if (datasource != null)
            {
                // Bind values
                cb.DataSource = datasource.ToArray();
                cb.ValueMember = "SystemUID";
                cb.DisplayMember = "Name";
            }
			
            cb.EndUpdate();
            cb.ResumeLayout(true);
        }
	}
}
