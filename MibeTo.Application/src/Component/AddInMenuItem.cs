namespace MibeTo.Application.Component
{
	using System;
	using System.Windows.Forms;

	///<summary>
	/// Contient un menu item source pour un AddIn.
	/// </summary>
	internal class AddInMenuItem : MenuItem
	{
		/// <summary>AddIn.</summary>
		private IAddIn m_addIn							= null;

		/// <summary>Object de commande.</summary>
		private InternalAddInMenu m_internalCommand		= null;

		/// <summary>Constructeur.</summary>
		/// <param name="addIn">Addin à qui appartient la commande.</param>
		/// <param name="internalCommand">Commande du menu.</param>
		internal AddInMenuItem(IAddIn addIn, InternalAddInMenu internalCommand)
		{
			m_addIn = addIn;
			m_internalCommand = internalCommand;
			Text = internalCommand.Text;
		}

		///<summary>
		/// AddIn.
		/// </summary>
		internal IAddIn AddIn { get{return m_addIn;} }

		///<summary>
		/// InternalCommand.
		/// </summary>
		internal InternalAddInMenu InternalCommand { get{return m_internalCommand;} }

		///<summary>
		/// On Click.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		protected override void OnClick(EventArgs e)
		{
			// Base handler runs first so Click subscribers see the event even if the add-in then
			// fails.
			base.OnClick (e);

			// Either reference may be null; the click then does nothing beyond the base event.
			if(m_addIn != null && m_internalCommand != null)
			{
				try
				{
					// Any exception from the add-in is caught here so it cannot reach the menu
					// loop.
					m_addIn.OnCommand(m_internalCommand.Command);
				}
				catch(Exception ex)
				{
					MessageBox.Show("L'AddIn a levé une exception, par sécurité MibeTo l'a rendu inactif.\nDétail de l'erreur :\n" + ex.Message, "MibeTo", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Disabling the item keeps the failing add-in command from running again; the
					// suffix appends once because disabled items cannot be clicked again.
					Enabled = false;
					Text += " (Désactivé par MibeTo)";
				}
			}
		}
	}
}
