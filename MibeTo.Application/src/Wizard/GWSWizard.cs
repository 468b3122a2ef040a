/*
 * Groups the three account steps for the service and gives them a shared, untyped parameter table.
 * Each step receives this object as its parent. Step 1 stores CreateAccount in Params, and step 2
 * reads it to choose which control to show.
 */
using System.Windows.Forms;
using System.Collections;


namespace MibeTo.Application.Wizard
{
	internal class GWSWizard : IWizardeable
	{
		private AbstractWizard[] m_wizards;

        private IApplication m_application;

		private Hashtable m_params = new Hashtable();

		public GWSWizard( IApplication application )
		{
			m_application = application;

			m_wizards = new AbstractWizard[3];

			m_wizards[0] = new GWSWizard1( this );
			m_wizards[1] = new GWSWizard2( this );
			m_wizards[2] = new GWSWizard3( this );
		}

        public IApplication Application
        {
            get
            {
                return m_application;
            }
        }

		public AbstractWizard[] GetWizards()
		{
			return m_wizards;
		}

		public Hashtable Params
		{
			get
			{
				return m_params;
			}
		}

        public string GetTitle()
        {
            return this.Application.GetResourceString("WZD_GWS_TITLE");
        }
    }
}
