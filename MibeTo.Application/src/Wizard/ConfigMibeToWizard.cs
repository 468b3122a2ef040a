/*
 * Holds the three configuration steps and a string parameter table that they share. The
 * constructor passes this object to each step as its parent, so every step reaches the application
 * and Params through it. Step 2 writes Proxy, AllowRemote and Navigator with AddOrUpdate when it
 * closes, and step 3 reads them back with Get to save the settings.
 */
using System.Windows.Forms;
using System.Collections;


namespace MibeTo.Application.Wizard
{
	class ConfigMibeToWizard : IWizardeable
	{
		private AbstractWizard[] m_wizards;

        private IApplication m_application;

		private Hashtable m_params = new System.Collections.Hashtable();

		public ConfigMibeToWizard( IApplication application )
		{
			m_application = application;

			m_wizards = new AbstractWizard[3];

			m_wizards[0] = new ConfigMibeToWizard1( this );
			m_wizards[1] = new ConfigMibeToWizard2( this );
			m_wizards[2] = new ConfigMibeToWizard3( this );
		}

		public AbstractWizard[] GetWizards()
		{
			return m_wizards;
		}

        public IApplication Application
        {
            get
            {
                return m_application;
            }
        }

		public Hashtable Params
		{
			get
			{
				return m_params;
			}
		}

		/// <summary>
		/// Overwrites an existing key instead of calling Hashtable.Add, which throws when the key
		/// is already present.
		/// </summary>
		public void AddOrUpdate( string key, string value )
		{
			if ( m_params.ContainsKey( key ) ) 
			{
				m_params[ key ] = value;
				return;
			}

			m_params.Add( key, value );
		}

		/// <summary>
		/// Returns defaultValue only when the key is absent.
		/// </summary>
		public string Get( string key, string defaultValue )
		{
			if ( ! m_params.ContainsKey(key) ) 
			{
				return defaultValue;
			}

			return m_params[key].ToString();
		}

        public string GetTitle()
        {
            return m_application.GetResourceString("WZD_CFG_TITLE");
        }
    }
}
