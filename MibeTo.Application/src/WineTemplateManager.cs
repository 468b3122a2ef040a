using System;
using System.Collections;
using System.IO;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Bibliothèque des modèles de vin. Each template is one file of the program's Template folder
	/// (Path + "Template\"), read at start; the list is kept sorted with WineTemplateComparer
	/// (Filter1, then Name), the order the template page groups them in.
	/// </summary>
	public class WineTemplateManager
	{
		#region Members

		private const string EXTENSION = ".xml";

		private IApplication m_application = null;
		private ArrayList m_list = new ArrayList();

		#endregion

		#region Events

		/// <summary>
		/// Raised after a template is created or removed.
		/// </summary>
		public event EventHandler Change;

		#endregion

		#region Constructor

		/// <summary>
		/// Reads every template of the folder. The folder may not exist yet at this point
		/// (RKCreateDirectory runs later); there is then nothing to read.
		/// </summary>
		internal WineTemplateManager(IApplication application)
		{
			m_application = application;

			if (Directory.Exists(Folder) == false)
			{
				return;
			}

			string[] files = Directory.GetFiles(Folder, "*" + EXTENSION);
			for (int i = 0; i < files.Length; i++)
			{
				try
				{
					WineTemplate template = WineTemplate.Read(files[i]);
					if (template != null)
					{
						m_list.Add(template);
					}
				}
				catch (Exception ex)
				{
					// An unreadable file is left out of the library and left on disk.
					m_application.WriteDebug("WineTemplateManager : " + files[i] + " : " + ex.Message);
				}
			}
			m_list.Sort(new WineTemplateComparer());
		}

		#endregion

		#region Properties

		private string Folder
		{
			get { return m_application.Path + "Template\\"; }
		}

		/// <summary>
		/// Nombre de modèles
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// Modèle à la position donnée, dans l'ordre de tri
		/// </summary>
		public WineTemplate this[int index]
		{
			get { return (WineTemplate)m_list[index]; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Crée un modèle à partir du vin et l'enregistre. The file is named after the template,
		/// made unique in the folder.
		/// </summary>
		public void Create(Wine wine)
		{
			if (wine == null)
			{
				throw new ArgumentNullException("wine");
			}

			if (Directory.Exists(Folder) == false)
			{
				Directory.CreateDirectory(Folder);
			}

			string name = wine.Name.Trim();
			if (name.Length == 0)
			{
				name = "Template";
			}
			WineTemplate template = new WineTemplate(wine, Utility.GetUniqueFileName(Folder, name, EXTENSION));
			template.Write();

			m_list.Add(template);
			m_list.Sort(new WineTemplateComparer());
			FireChange();
		}

		/// <summary>
		/// Supprime le modèle et son fichier
		/// </summary>
		public void Remove(WineTemplate template)
		{
			if (template == null || m_list.Contains(template) == false)
			{
				return;
			}

			if (File.Exists(template.FileName))
			{
				File.Delete(template.FileName);
			}
			m_list.Remove(template);
			FireChange();
		}

		private void FireChange()
		{
			if (Change != null)
			{
				Change(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
