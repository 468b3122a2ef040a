using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Controls.Helper;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de ApplicationHelper.
	/// </summary>
	internal class ApplicationHelper
	{
		/// <summary>
		/// Loaded once and shared by every form that calls SetIcon.
		/// </summary>
		private static Icon icon	= null;

		/// <summary>
		/// Constructeur
		/// </summary>
		public ApplicationHelper()
		{

		}

		/// <summary>
		/// Fixe l'icone de l'application
		/// </summary>
		/// <param name="form">Instance de la fiche de l'application</param>
		internal static void SetIcon(Form form)
		{
			// The resource is read only on the first call; later forms reuse the same Icon
			// instance.
			if(icon==null)
				icon = RessourceHelper.GetIcon("MibeTo.Application.Resources.oc.ico");

			form.Icon = icon;
		}

		/// <summary>
		/// Récupère l'index d'une fiche qui a été sauvegardée dans les settings
		/// </summary>
		/// <param name="explorer">Type explorer</param>
		/// <returns>Index de l'explorateur</returns>
		internal static int GetExplorerIndex(ExplorerType explorer)
		{
    
			// These indices are stored in the settings, so changing a value breaks the mapping of
			// saved data; index 3 is never returned, and any unlisted type falls back to 0.
			switch( explorer )
			{
				case ExplorerType.Search:
					return 1;
				case ExplorerType.RackViewer:
					return 2;
				case ExplorerType.Food:
					return 4;
				case ExplorerType.Online:
					return 5;
				case ExplorerType.Help:
					return 6;
			}

			return 0;
		}
	}
}
