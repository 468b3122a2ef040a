using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using MibeTo.Live.Framework;
using ServiceDescription = MibeTo.Application.LiveService.ServiceDescription;
using Timer = System.Threading.Timer;

namespace MibeTo.Application
{
	/// <summary>
	/// Connexion au service Live : ouverture de session, maintien, services de l'utilisateur et
	/// du serveur, abonnement et désabonnement
	/// </summary>
	public class LiveManager : ILiveManager
	{
		private IApplication m_application = null;
		private ConnectionState m_state = ConnectionState.Disconnected;
		private LiveUser m_user = null;
		private ServiceCollection m_userServices = new ServiceCollection();
		private ServiceCollection m_serverServices = new ServiceCollection();
		private Timer m_keepAlive = null;

		public event EventHandler ConnectionStateChanged;

		internal LiveManager(IApplication application)
		{
			m_application = application;
		}

		#region Properties

		public ConnectionState State
		{
			get { return m_state; }
		}

		public ILiveUser User
		{
			get { return m_user; }
		}

		/// <summary>
		/// Services auxquels l'utilisateur est abonné
		/// </summary>
		public ServiceCollection UserServices
		{
			get { return m_userServices; }
		}

		/// <summary>
		/// Services proposés par le serveur
		/// </summary>
		public ServiceCollection ServerServices
		{
			get { return m_serverServices; }
		}

		#endregion

		#region Connection

		/// <summary>
		/// Le service, par le proxy des paramètres du programme quand il y en a un
		/// </summary>
		private LiveService.LiveMibeTo CreateService()
		{
			LiveService.LiveMibeTo service = new LiveService.LiveMibeTo();
			service.Url = AppConstants.BASE_LIVE_URL;
			service.Timeout = 30000;
			string proxy = ((OCApplication)m_application).Settings.Proxy;
			if (proxy != null && proxy != string.Empty)
			{
				service.Proxy = new WebProxy(proxy);
			}
			return service;
		}

		/// <summary>
		/// Ouvre une session; un compte refusé ou un serveur injoignable est signalé quand les
		/// alertes Live sont permises
		/// </summary>
		public void Connect(string login, string password)
		{
			if (m_state == ConnectionState.Connected)
			{
				Alert("MSG_LIVE_ALREADY_CONNECTED", MessageBoxIcon.Information);
				return;
			}

			string credential = null;
			try
			{
				credential = CreateService().Connect(login, password);
			}
			catch (System.Web.Services.Protocols.SoapException)
			{
				// Le service a répondu par une erreur : il refuse le compte
				Alert("MSG_LIVE_ACCOUNT_ERROR", MessageBoxIcon.Error);
				return;
			}
			catch (Exception e) when (IsServiceFailure(e))
			{
				Alert("MSG_LIVE_SERVER_ERROR", MessageBoxIcon.Error);
				return;
			}

			if (credential == null || credential == string.Empty)
			{
				Alert("MSG_LIVE_ACCOUNT_ERROR", MessageBoxIcon.Error);
				return;
			}

			m_user = new LiveUser();
			m_user.SetName(login);
			m_user.SetEmail(login);
			m_user.SetCredential(credential);
			try
			{
				RefreshServices();
			}
			catch (Exception e) when (IsServiceFailure(e))
			{
				m_user = null;
				Alert("MSG_LIVE_SERVER_ERROR", MessageBoxIcon.Error);
				return;
			}
			m_keepAlive = new Timer(new TimerCallback(OnKeepAlive), null, AppConstants.KEEP_ALIVE_TIMEOUT, AppConstants.KEEP_ALIVE_TIMEOUT);
			SetState(ConnectionState.Connected);
			Alert("MSG_LIVE_CONNECTED", MessageBoxIcon.Information);
		}

		public void Disconnect()
		{
			if (m_state != ConnectionState.Connected)
			{
				return;
			}
			m_keepAlive.Dispose();
			m_keepAlive = null;
			try
			{
				CreateService().Disconnect(m_user.Credential);
			}
			catch (Exception e) when (IsServiceFailure(e))
			{
			}
			m_user = null;
			m_userServices.Clear();
			m_serverServices.Clear();
			// Le message est celui de la commande qui déconnecte
			SetState(ConnectionState.Disconnected);
		}

		/// <summary>
		/// Tient la session ouverte; une session perdue repasse à l'état déconnecté
		/// </summary>
		private void OnKeepAlive(object state)
		{
			// Sur le fil du minuteur : une déconnexion a pu passer entre-temps
			LiveUser user = m_user;
			Timer timer = m_keepAlive;
			if (user == null || timer == null)
			{
				return;
			}
			bool alive = false;
			try
			{
				alive = CreateService().KeepSessionAliveEx(user.Credential);
			}
			catch (Exception e) when (IsServiceFailure(e))
			{
			}
			if (!alive && m_state == ConnectionState.Connected)
			{
				timer.Dispose();
				m_keepAlive = null;
				m_user = null;
				m_userServices.Clear();
				m_serverServices.Clear();
				SetState(ConnectionState.Disconnected);
			}
		}

		/// <summary>
		/// Le service injoignable, une réponse qui n'est pas la sienne, ou une erreur qu'il renvoie
		/// </summary>
		private static bool IsServiceFailure(Exception e)
		{
			return e is WebException || e is System.Web.Services.Protocols.SoapException || e is InvalidOperationException;
		}

		private void RefreshServices()
		{
			LiveService.LiveMibeTo service = CreateService();
			Fill(m_userServices, service.GetSubscription(m_user.Credential));
			Fill(m_serverServices, service.GetServices(m_user.Credential));
		}

		private static void Fill(ServiceCollection collection, ServiceDescription[] services)
		{
			collection.Clear();
			if (services != null)
			{
				for (int i = 0; i < services.Length; i++)
				{
					collection.Add(services[i]);
				}
			}
		}

		private void SetState(ConnectionState state)
		{
			m_state = state;
			if (ConnectionStateChanged != null) ConnectionStateChanged(this, EventArgs.Empty);
		}

		private void Alert(string key, MessageBoxIcon icon)
		{
			if (m_application.AppSettings["Live"]["DisplayAlert"] != "0")
			{
				m_application.ShowMessage(m_application.GetResourceString("DEFAULT_MSG_CAPTION"), m_application.GetResourceString(key), icon);
			}
		}

		#endregion

		#region Installer

		/// <summary>
		/// Abonne ou désabonne l'utilisateur connecté; null sans session
		/// </summary>
		public IServiceInstaller GetInstaller()
		{
			if (m_state != ConnectionState.Connected)
			{
				return null;
			}
			return new ServiceInstaller(this);
		}

		private sealed class ServiceInstaller : IServiceInstaller
		{
			private LiveManager m_manager = null;

			internal ServiceInstaller(LiveManager manager)
			{
				m_manager = manager;
			}

			public void Install(string systemId)
			{
				ServiceDescription service = m_manager.ServerServices[systemId];
				if (service != null && m_manager.CreateService().SubscribeEx(m_manager.m_user.Credential, service))
				{
					m_manager.RefreshServices();
				}
			}

			public void Uninstall(string systemId)
			{
				ServiceDescription service = m_manager.UserServices[systemId];
				if (service != null && m_manager.CreateService().UnsubscribeEx(m_manager.m_user.Credential, service))
				{
					m_manager.RefreshServices();
				}
			}
		}

		#endregion
	}
}
