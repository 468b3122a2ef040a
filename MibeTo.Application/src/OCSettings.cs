using System;
using System.ComponentModel;
using System.Drawing;

namespace MibeTo.Application
{
	/// <summary>
	/// Paramètres du programme (adresse du service en ligne, proxy, navigateur...), rangés dans la
	/// section "Application" du fichier de paramètres et enregistrés avec lui
	/// </summary>
	public class OCSettings
	{
		private const string SECTION = "Application";
		private ApplicationSettings m_settings;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="settings">Fichier de paramètres qui porte la section</param>
		internal OCSettings(ApplicationSettings settings)
		{
			m_settings = settings;
		}

		private Section Values
		{
			get { return m_settings[SECTION]; }
		}

		/// <summary>
		/// Adresse du service en ligne, terminée par "/"; vide tant qu'aucune n'est donnée
		/// </summary>
		public string Url
		{
			get { return Values["Url"]; }
			set { Values["Url"] = value; }
		}

		/// <summary>
		/// Adresse du proxy, vide pour une connexion directe
		/// </summary>
		public string Proxy
		{
			get { return Values["Proxy"]; }
			set { Values["Proxy"] = value; }
		}

		/// <summary>
		/// Programme du navigateur externe
		/// </summary>
		public string Navigator
		{
			get { return Values.Get("Navigator", "iexplore.exe"); }
			set { Values["Navigator"] = value; }
		}

		/// <summary>
		/// Autorise les connexions au service en ligne; seul "0" les interdit
		/// </summary>
		public bool AllowConnection
		{
			get { return Values["AllowConnection"] != "0"; }
			set { Values["AllowConnection"] = value ? "1" : "0"; }
		}

		/// <summary>
		/// Taille des fenêtres de construction des casiers et des plans
		/// </summary>
		public Size AdminRackPageSize
		{
			get
			{
				string value = Values["AdminRackPageSize"];
				// Par défaut, la taille de dessin de la page des casiers.
				if(value == string.Empty)
					return new Size(648, 541);
				return (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromInvariantString(value);
			}
			set { Values["AdminRackPageSize"] = TypeDescriptor.GetConverter(typeof(Size)).ConvertToInvariantString(value); }
		}
	}
}
