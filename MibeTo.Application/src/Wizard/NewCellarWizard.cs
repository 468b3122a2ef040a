/*
 * Builds the three pages of the new-cellar wizard in a fixed order and returns them through
 * GetWizards. Each page is given this instance, through which it can reach Application and the
 * shared Params table.
 */
namespace MibeTo.Application.Wizard
{
	using System.Collections;
	using System.Windows.Forms;

	using MibeTo.Live;
	using MibeTo.Live.Framework;

	/// <summary>
	/// Ascistant de création de nouvelle cave.
	/// </summary>
	class NewCellarWizard : IWizardeable
	{
		AbstractWizard[] m_wizards = null;
		IApplication m_application = null;

		/// <summary>
		/// A single table that lives as long as the wizard, so values put in it by one page are
		/// seen by the others.
		/// </summary>
		Hashtable m_params = new Hashtable();

		public NewCellarWizard(IApplication application)
		{
			m_application = application;

			m_wizards = new AbstractWizard[3];
			
			m_wizards[0] = new NewCellarWizard1(this);
			m_wizards[1] = new NewCellarWizard2(this);
			m_wizards[2] = new NewCellarWizard3(this);
		}

		public IApplication Application
		{
			get { return m_application;}
		}

		public System.Collections.Hashtable Params
		{
			get {return m_params;}
		}

		#region IWizardeable Members
		public string GetTitle()
		{
			return this.Application.GetResourceString("WZD_NEW_TITLE");
		}

		public AbstractWizard[] GetWizards()
		{
			return m_wizards;
		}
		#endregion

	}
}
