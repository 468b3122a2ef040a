using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

// The tests build the application's internal classes (managers, viewers) as the program does.
[assembly: InternalsVisibleTo("MibeTo.Tests")]

namespace MibeTo.Application
{
	/// <summary>
	/// The wine previews shown over a rack slot: the built-in ones, then those of the add-in
	/// assemblies of the Previews folder, and the one selected. Built like CellarRendererManager.
	/// </summary>
	public sealed class WinePreviewManager
	{
		public event EventHandler Change;

		private IApplication m_application = null;
		private ArrayList m_list = new ArrayList();
		/// <summary>
		/// -1 until a preview is selected; Selected is then null.
		/// </summary>
		private int m_selectedIndex = -1;

		internal WinePreviewManager(IApplication application)
		{
			m_application = application;
		}

		public IApplication Application
		{
			get { return m_application; }
		}

		private void FireChange()
		{
			if (Change != null) Change(this, EventArgs.Empty);
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public IWinePreview this[int index]
		{
			get { return (IWinePreview) m_list[index]; }
		}

		/// <summary>
		/// Only an instance of the list can be selected; any other value, null included, is
		/// ignored without raising Change.
		/// </summary>
		public IWinePreview Selected
		{
			get
			{
				if (m_selectedIndex < 0) return null;
				return (IWinePreview) m_list[m_selectedIndex];
			}
			set
			{
				int index = m_list.IndexOf(value);
				if (value != null && index > -1 && index != m_selectedIndex)
				{
					m_selectedIndex = index;
					FireChange();
				}
			}
		}

		private void AddCorePreviews()
		{
			m_list.Add(new WPDefault());
			m_list.Add(new WPText1());
			m_list.Add(new WPGeographical());
			m_list.Add(new WPGeographicalText());
			m_list.Add(new WPNone());
		}

		/// <summary>
		/// The built-in previews come first, even when the folder is missing; then every
		/// class of the folder's assemblies that implements IWinePreview. A class that cannot be
		/// built, or an assembly that cannot be read, is written to the event log and skipped.
		/// </summary>
		internal void Load(string directory)
		{
			if (!directory.EndsWith("\\")) directory += "\\";

			AddCorePreviews();

			if (!Directory.Exists(directory)) return;

			string[] assemblies = Directory.GetFiles(Path.GetDirectoryName(directory), "*.dll");

			for (int i = 0; i < assemblies.Length; i++)
			{
				try
				{
					Assembly assembly = Assembly.LoadFile(assemblies[i]);

					foreach (Type type in assembly.GetTypes())
					{
						if (type.IsClass && !type.IsAbstract && type.GetInterface("IWinePreview") != null)
						{
							try
							{
								m_list.Add((IWinePreview) Activator.CreateInstance(type));
							}
							catch (Exception ex)
							{
								MibeTo.Application.EventLog.Write(ex);
							}
						}
					}
				}
				catch (Exception ex)
				{
					MibeTo.Application.EventLog.Write(ex);
				}
			}
		}
	}
}
