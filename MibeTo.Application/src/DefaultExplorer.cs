/*
 * Gives a base IExplorer that stores a name, metadata strings, a hosted Control and the
 * application. Subclasses supply the control and metadata through the protected SetControl and
 * SetValues. The host supplies the application through SetApplication after construction, so
 * Application is null until that call. The constructor is internal, so only code in this assembly
 * can create or derive from it. Initialize and UnInitialize do nothing unless overridden.
 */
using System.Windows.Forms;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
    /// <summary>
	/// Summary description for DefaultExplorer.
	/// </summary>
	public class DefaultExplorer: IExplorer
	{
		private IApplication m_application;
		/// <summary>
		/// The string fields start as empty strings, so the getters return "" rather than null
		/// until SetValues runs.
		/// </summary>
		private string m_name = string.Empty;
		private string m_description = string.Empty;
		private string m_author = string.Empty;
		private string m_title = string.Empty;
        /// <summary>
        /// GetControl returns null until a subclass calls SetControl.
        /// </summary>
        private Control m_control = null;
		
        internal DefaultExplorer(string name)
		{
            m_name = name;
		}

        protected void SetControl(Control control)
        {
            m_control = control;
        }

		protected void SetValues(string description, string author, string title)
		{
			m_description = description;
			m_author = author;
			m_title = title;
		}
   
		#region IExplorer Members

		public virtual string Name
		{
			get
			{
				return m_name;
			}
		}

		public virtual string Title
		{
			get
			{
				return m_title;
			}
		}

        public Control GetControl()
        {
            return m_control;
        }

		public virtual string Description
		{
			get
			{
				return m_description;
			}
		}

		public virtual string Author
		{
			get
			{
				return m_author;
			}
		}

		public void SetApplication(IApplication application)
		{
			m_application = application;
		}
   
		public IApplication Application
		{
			get
			{
				return m_application;
			}
		}

        public virtual void Initialize() {}

        public virtual void UnInitialize() {}
        #endregion
	}
}
