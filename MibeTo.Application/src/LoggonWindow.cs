using System;
using System.Windows.Forms;

using MibeTo.Application.Layer;
using MibeTo.Framework.Core;


namespace MibeTo.Application
{
    public class LoggonWindow : DefaultWindow, ILiveConnectionWindow
	{
		internal LoggonWindow(IApplication application) : base(application,false)
		{
            m_login = Application.AppSettings["Live"]["Login"];			
        }

        string m_login = string.Empty;
		string m_password = string.Empty;
		

		#region ILoggonWindow implementation
		/// <summary>
		/// Permet de récupérer le nom de l'utilisateur
		/// sous l'application Row0 Live
		/// </summary>
		public string Login
		{
			get
			{
				return m_login;
			}
			set
			{
				if(value != null)
					m_login = value;
			}
		}
		
		/// <summary>
		/// Permet de récupérer le mot de passe de l'utilisateur
		/// sous l'application Row0 Live
		/// </summary>
		public string Password
		{
			get
			{
				return m_password;
			}
			set
			{
				if(value != null)
					m_password = value;
			}
		}
		#endregion

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			DialogResult ret = DialogResult.None;

			using (LoginForm login = new LoginForm(Application))
			{
				Application.DisplayingModalDialog = true;
				
				//positionne les valeurs par défaut
				login.Password = m_password;
				login.UserName = m_login;

				//Affiche
				ret = login.ShowDialog(((OCApplication)Application).Parent);

				//Récupère les valeurs saisies
				m_password = login.Password;
				m_login = login.UserName;
				Application.AppSettings["Live"]["Login"] = m_login;
				Application.AppSettings["Live"]["Password"] = login.RememberPassword ? m_password : string.Empty;
				
				Application.DisplayingModalDialog = false;
			}

			// return
			return ret;
		}
		#endregion
		#region IWindow implementation
		public override WindowType Type
		{
			get
			{
				return WindowType.LiveConnectionDialog;
			}
		}
		#endregion

	}
}
