/*
 * Keeps the cellar renderers, three built-in ones plus any ICellarRenderer types found in DLLs in
 * a folder, and tracks which one is selected. Setting Selected raises Change, and Create hands out
 * a clone of the selected renderer. Nothing is selected after Load, so Selected must be assigned
 * before it is read or Create is called.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for RendererManager.
	/// </summary>
	public sealed class CellarRendererManager
    {
        public event EventHandler Change;
		
		private IApplication m_application = null;
		private ArrayList m_list = new ArrayList();
		/// <summary>
		/// -1 means no selection; reading Selected while it is -1 throws from the ArrayList
		/// indexer.
		/// </summary>
		private int m_selectedIndex = -1;
		
		internal CellarRendererManager(IApplication application)
		{
			m_application = application;
		}

        internal ICellarRenderer this[int index]
        {
            get { return (ICellarRenderer) m_list[index]; }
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

		public ICellarRenderer Selected
		{
			get {
                    return (ICellarRenderer) m_list[m_selectedIndex];
			}
			// Matches by reference; a renderer not in the list is ignored, and choosing the
			// current one raises no Change.
			set
			{
                for (int i=0;i<m_list.Count;i++)
                {
                    if (m_list[i] == value)
                    {
                        if (m_selectedIndex != i)
                        {
                            m_selectedIndex = i;
                            FireChange();
                        }
                        break;
                    }
                }
			}
		}

		private void AddCoreRenderer()
		{
			m_list.Add(new RoundRenderer());
			m_list.Add(new PerspectiveRenderer());
            m_list.Add(new SquareRenderer());
		}

        /// <summary>
        /// Returns whatever the selected renderer's Clone gives, so the result is not the listed
        /// instance itself.
        /// </summary>
        public ICellarRenderer Create()
        {
            ICellarRenderer renderer = Selected;
            return (ICellarRenderer) renderer.Clone();
        }

		internal void Load(string directory)
		{
			if (!directory.EndsWith("\\")) directory += "\\";

            // Built-ins are added before the folder check, so indexes 0 to 2 hold Round,
            // Perspective and Square even with no folder; calling Load twice adds them twice.
            AddCoreRenderer();

			if (!Directory.Exists(directory)) return;

			// As in the add-in loader, the trailing backslash makes GetDirectoryName return the
			// folder itself.
			string[] assemblies = Directory.GetFiles(Path.GetDirectoryName(directory), "*.dll");

			for (int i=0;i<assemblies.Length;i++)
			{
				try
				{
					Assembly assembly = Assembly.LoadFile(assemblies[i]);
					
					foreach (Type type in assembly.GetTypes()) 
					{
						if (type.GetInterface("ICellarRenderer") != null) 
						{
							ICellarRenderer iRenderer = null;
							try
							{
								iRenderer = (ICellarRenderer) Activator.CreateInstance(type);
							}
							catch (Exception ex)
							{
								// Creation and load failures are only written to EventLog; nothing
								// is raised and loading continues.
								MibeTo.Application.EventLog.Write(ex);
                            }
							finally
							{
								if (iRenderer != null)
								{
									m_list.Add(iRenderer);
								}
							}
						}
					}
					assembly = null;
				}
                catch (Exception ex)
                {
                    MibeTo.Application.EventLog.Write(ex);
                }
			}
		}
	}
}
