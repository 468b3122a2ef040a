using MibeTo.Framework.Core;
using System.Windows.Forms;

namespace MibeTo.Application
{
	/// <summary>
	/// Contrôle d'édition de base
	/// </summary>
	internal class BaseEditControl : IEditControl
	{	
		#region Variables internes
		private Control				m_control		= null;
		private IApplication	m_application	= null;
		private ObjectType		m_objectType	= ObjectType.Domain;
		#endregion
		
		#region Evènements
		/// <summary>
		/// Subclasses raise this through OnSendMessage so that handlers can see the message text
		/// and its type.
		/// </summary>
		public event MessageEventHandler SendMessage;
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		protected BaseEditControl()
		{
			
		}
		
		#region Fonctions internes
		protected virtual void OnSendMessage(MessageEventArgs mea)
		{
			if(SendMessage!=null)	SendMessage(this, mea);
		}
		#endregion

		#region Implémentation de l'interface IEditControl
		public Control GetEditControl()
		{
			// The control is built lazily on first request; subclasses provide it in LoadControl
			// through SetControl.
			if(m_control==null)
				LoadControl();

			return m_control;
		}
		#endregion

		/// <summary>
		/// Instance de l'application
		/// </summary>
		protected IApplication Application
		{
			get
			{
				return m_application;
			}
		}

		/// <summary>
		/// Défini l'instance de l'application
		/// </summary>
		/// <param name="application">Instance de gestion de l'application</param>
		public void SetApplication(IApplication application)
		{
			m_application = application;
		}

		/// <summary>
		/// Charge le contrôle d'édition
		/// </summary>
		protected virtual void LoadControl()
		{

		}

		/// <summary>
		/// Défini le contrôle d'édition
		/// </summary>
		/// <param name="control">Contrôle d'instance</param>
		protected void SetControl(Control control)
		{
			m_control = control;
		}

		/// <summary>
		/// Défini le type de d'objet en cours d'édition
		/// </summary>
		/// <param name="objectType">Instance de l'objet</param>
		public virtual void SetObjectType(ObjectType objectType)
		{
			m_objectType = objectType;
		}

		/// <summary>
		/// Défini le type de l'objet
		/// </summary>
		protected ObjectType ObjectType
		{
			get
			{
				return m_objectType;
			}
		}

		/// <summary>
		/// Sélectionne un item
		/// </summary>
		/// <param name="item">Item d'objet</param>
		public virtual void SetSelectedItem(BaseObject item)
		{

		}
	}
}
