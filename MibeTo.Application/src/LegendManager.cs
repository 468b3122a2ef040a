using System;
using System.IO;

namespace MibeTo.Application
{
	/// <summary>
	/// Gère les légendes de la cave ouverte.
	/// Each cellar has its own file, Options\&lt;cellar UniqueIdentifier&gt;.legends, beside the
	/// .windows file of RKSaveRestoreWindows. The legends are read when a cellar opens (MibeTo) and
	/// cleared when it closes (CloseCellar). The collection object itself is never replaced:
	/// renderers and pages keep a reference to it (SetLegends), so they see every reload.
	/// </summary>
	public class LegendManager
	{
		#region Members

		private const string EXTENSION = ".legends";

		private IApplication m_application = null;
		private LegendCollection m_legends = null;

		/// <summary>
		/// File of the open cellar; null while no cellar is open.
		/// </summary>
		private string m_fileName = null;

		#endregion

		#region Events

		/// <summary>
		/// Raised by PerformSave after the write, so views redraw with the edited legends; it is
		/// raised even when the write failed (logged with WriteDebug), as the legends in memory
		/// have changed all the same.
		/// </summary>
		public event EventHandler Save;

		#endregion

		#region Constructor

		internal LegendManager(IApplication application)
		{
			m_application = application;
			m_legends = new LegendCollection(application);

			m_application.MibeTo += new EventHandler(Application_MibeTo);
			m_application.CloseCellar += new EventHandler(Application_CloseCellar);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Légendes de la cave ouverte; empty, never null, while no cellar is open.
		/// </summary>
		public LegendCollection Legends
		{
			get { return m_legends; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Enregistre les légendes de la cave ouverte et prévient les vues. Without an open cellar
		/// there is nothing to write and no event is raised.
		/// </summary>
		public void PerformSave()
		{
			if (m_fileName == null)
			{
				return;
			}

			try
			{
				string folder = System.IO.Path.GetDirectoryName(m_fileName);
				if (folder.Length > 0 && Directory.Exists(folder) == false)
				{
					Directory.CreateDirectory(folder);
				}
				new LegendWriter(m_fileName).Write(m_legends);
			}
			catch (Exception ex)
			{
				m_application.WriteDebug("LegendManager.PerformSave : " + ex.Message);
			}

			if (Save != null)
			{
				Save(this, EventArgs.Empty);
			}
		}

		private void Application_MibeTo(object sender, EventArgs e)
		{
			m_legends.Clear();
			m_fileName = null;

			if (m_application.ActiveCellar == null)
			{
				return;
			}

			m_fileName = m_application.Path + @"Options\" + m_application.ActiveCellar.UniqueIdentifier + EXTENSION;
			try
			{
				// A missing file leaves the list empty: the cellar has no legend yet.
				new LegendReader(m_fileName).Read(m_legends);
			}
			catch (Exception ex)
			{
				// A damaged file must not stop the cellar from opening; it is read as no legend and
				// is replaced at the next save.
				m_legends.Clear();
				m_application.WriteDebug("LegendManager : " + m_fileName + " : " + ex.Message);
			}
		}

		private void Application_CloseCellar(object sender, EventArgs e)
		{
			m_legends.Clear();
			m_fileName = null;
		}

		#endregion
	}
}
