using System;
using System.IO;

namespace MibeTo.Application
{
	/// <summary>
	/// Un script OCS (fichier .ocs du dossier des scripts) : son nom de menu et son rôle.
	/// </summary>
	public class Script
	{
		/// <summary>
		/// Nom du script par défaut, exécuté au démarrage par RKRunDefaultScript et absent du menu.
		/// </summary>
		internal const string DEFAULT_SCRIPT = "Default.ocs";

		private string m_fileName = null;
		private string m_scriptName = null;
		private bool m_isSystemFile = false;

		/// <summary>
		/// Constructeur d'une instance de la classe.
		/// </summary>
		/// <param name="fileName">Chemin du fichier .ocs</param>
		/// <param name="application">Référence vers le singleton d'accès directe à l'application</param>
		public Script(string fileName, IApplication application)
		{
			// A file that vanished between the folder listing and here throws, and the
			// collection leaves it out.
			if (!File.Exists(fileName))
				throw new FileNotFoundException(fileName);

			m_fileName = Path.GetFullPath(fileName);
			// The menu shows the file name: "Imprimer les plans en mode paysage.ocs" reads
			// "Imprimer les plans en mode paysage".
			m_scriptName = Path.GetFileNameWithoutExtension(m_fileName);
			// System files are the default script and any file the system marks as such; they
			// run at start-up and are kept out of the menu.
			m_isSystemFile = (string.Compare(Path.GetFileName(m_fileName), DEFAULT_SCRIPT, true) == 0)
				|| ((File.GetAttributes(m_fileName) & FileAttributes.System) == FileAttributes.System);
		}

		#region Properties
		/// <summary>
		/// Chemin complet du fichier.
		/// </summary>
		public string FileName
		{
			get { return m_fileName; }
		}

		/// <summary>
		/// Texte du menu des scripts.
		/// </summary>
		public string ScriptName
		{
			get { return m_scriptName; }
		}

		/// <summary>
		/// Vrai pour un script système, exécuté au démarrage et absent du menu.
		/// </summary>
		public bool IsSystemFile
		{
			get { return m_isSystemFile; }
		}
		#endregion
	}
}
