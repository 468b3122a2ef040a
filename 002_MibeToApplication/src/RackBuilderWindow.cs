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
            m_rack.Size = ((OCApplication)application).Settings.AdminRackPageSize;
            m_rack.ForceToRefresh();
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
			Application.DisplayingModalDialog = true;

			m_rack.BugFix();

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
