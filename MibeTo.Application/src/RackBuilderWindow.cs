/*
 * Shows an AdministrationRackPage modally to edit racks, restoring its size from settings when the
 * page loads and storing it back after each showing, so the size persists between uses.
 */
using System;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Application.Layer;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public class RackBuilderWindow : DefaultWindow, IRackBuilderWindow
	{
		internal RackBuilderWindow(IApplication application) : base(application, false)
		{
            m_rack = new AdministrationRackPage(application);
            // Sized at Load, once the page has scaled itself to its font: the size kept is already scaled.
            m_rack.Load += new EventHandler(OnRackLoad);
            m_rack.ForceToRefresh();
        }

        private void OnRackLoad(object sender, EventArgs e)
        {
            m_rack.Size = ((OCApplication)Application).Settings.AdminRackPageSize;
        }

        AdministrationRackPage	m_rack = null;

		#region IRackBuilderWindow implementation
		public Rack ActiveRack
		{
			get
			{
                return m_rack.GetSelected();
			}
			set
			{
				m_rack.SelectWorkingRack(value);
			}
		}
		#endregion

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			// The modal flag stays raised from before BugFix until the dialog has closed and the
			// size has been saved.
			Application.DisplayingModalDialog = true;

			m_rack.BugFix();

			// The size saved here is the one OnRackLoad applies the next time the page loads, and
			// it is the same setting MapBuilderWindow writes after its dialog.
			DialogResult ret = m_rack.ShowDialog(((OCApplication)Application).Parent);
			((OCApplication)Application).Settings.AdminRackPageSize = m_rack.Size;


			
			Application.DisplayingModalDialog = false;
			return ret;
		}
		#endregion


		public override WindowType Type
		{
			get	{ return WindowType.RackBuilder; }
		}
	}
}
