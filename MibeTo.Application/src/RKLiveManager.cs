namespace MibeTo.Application
{
	/// <summary>
	/// Crée le gestionnaire Live avant la connexion automatique, et ferme la session à l'arrêt
	/// </summary>
	public sealed class RKLiveManager : DefaultRootKit
	{
		internal RKLiveManager()
		{
		}

		public override void OnInitialize(IApplication application)
		{
			base.OnInitialize(application);
			((OCApplication)application).SetLiveManager(new LiveManager(application));
		}

		public override void OnUnInitialize()
		{
			base.OnUnInitialize();
			// Pas de message à l'arrêt
			this.Application.AppSettings["Live"]["DisplayAlert"] = "0";
			this.Application.LiveManager.Disconnect();
			this.Application.AppSettings["Live"]["DisplayAlert"] = "1";
		}
	}
}
