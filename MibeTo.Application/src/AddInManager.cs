/*
 * Loads add-in assemblies from a folder, creates each type that implements IAddIn, initializes it
 * with the application, keeps it in a list and adds a menu entry for it under the menu passed to
 * Load. A failure while loading a file, creating a type or registering an add-in is not thrown; it
 * is stored as LastError and announced through the Error event, and loading goes on with the next
 * type or file. SendCloseMessage later calls OnUnInitialize on each registered add-in and empties
 * the list.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MibeTo.Application
{
    /// <summary>
    /// Summary description for AddInManager.
    /// </summary>
    public class AddInManager
    {
        /// <summary>
        /// Carries no exception in its arguments, so handlers read LastError, which is set just
        /// before each raise.
        /// </summary>
        internal event EventHandler Error;
		
        private IApplication m_application = null;
        private ArrayList m_list = new ArrayList();
        /// <summary>
        /// Holds only the most recent failure; each new error overwrites it.
        /// </summary>
        private Exception m_lastError = null;

        internal AddInManager(IApplication application)
        {
            m_application = application;
        }

        private void FireError()
        {
            if (Error != null) Error(this, EventArgs.Empty);
        }

        internal Exception LastError {
            get { return m_lastError; }
        }

        internal IAddIn this[int index] {
            get { return (IAddIn) m_list[index]; }
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        private void AddCoreAddIn()
        {

        }

        internal void Load(string directory, MenuItem menu)
        {
            // The trailing backslash makes Path.GetDirectoryName below return the folder itself,
            // e.g. "C:\AddIns" becomes "C:\AddIns\" and yields "C:\AddIns" rather than "C:\".
            if (!directory.EndsWith("\\")) directory += "\\";

            // If the folder cannot be created, Load returns at once without touching the menu, so
            // no placeholder item is added.
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch{ return; }
            }

            // Only .dll files directly in the folder are scanned; subfolders are not searched.
            string[] assemblies = Directory.GetFiles(Path.GetDirectoryName(directory), "*.dll");

            for (int i=0;i<assemblies.Length;i++)
            {
                try
                {
                    // A file that cannot be loaded, or whose types cannot be listed, is reported
                    // by the outer catch and the rest of that file is skipped.
                    Assembly assembly = Assembly.LoadFile(assemblies[i]);
                    
                    foreach (Type type in assembly.GetTypes()) 
                    {
                        // The match is by interface name only, so abstract types or types without
                        // a public parameterless constructor get here and fail in CreateInstance,
                        // which is reported through Error.
                        if (type.GetInterface("IAddIn") != null) 
                        {
                            IAddIn iAddIn = null;
                            try
                            {
                                iAddIn = (IAddIn) Activator.CreateInstance(type);
                            }
                            catch (Exception ex)
                            {
                                m_lastError = ex;
                                FireError();
                            }
                            finally
                            {
                                // Registration runs only when construction succeeded, and its own
                                // failure is reported separately so the remaining types still
                                // load.
                                if (iAddIn != null)
                                {
                                    try
                                    {
                                        RegisterAddIn(iAddIn, menu);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_lastError = ex;
                                        FireError();
                                    }
                                }
                            }
                        }
                    }
                    assembly = null;
                }
                catch(Exception ex)
                {
                    m_lastError = ex;
                    FireError();
                }
            }
            // The placeholder depends on the menu's item count, not on the add-in list, so a menu
            // that already held items gets no placeholder.
            if (menu.MenuItems.Count == 0)
            {
                MenuItem item = new MenuItem();
                item.Enabled = false;
                item.Text = m_application.GetResourceString("NO_DETECTED_ADDIN");
                menu.MenuItems.Add(item);
            }
        }


        /// <summary>
        /// OnInitialize runs first: if it throws, the add-in is neither listed nor given a menu,
        /// while a failure in CreateAddInMenu leaves it listed.
        /// </summary>
        internal void RegisterAddIn(IAddIn addIn,MenuItem menu)
        {
            addIn.OnInitialize(m_application);
            m_list.Add(addIn);
            CreateAddInMenu(addIn, menu);
        }

        private void CreateAddInMenu(IAddIn addIn, MenuItem parent)
        {
            MenuItem item = null;
            // An IAddIn2 receives an empty-captioned item to fill itself; the item is attached to
            // the parent only after its callback returns.
            if (addIn is IAddIn2)
            {
                item  = new MenuItem("");
                ((IAddIn2)addIn).OnRegisterMenus(item);
                parent.MenuItems.Add(item);
            }
            else
            {
                AddInMenus addInMenu = new AddInMenus();
                addIn.OnRegisterMenus(addInMenu);
                item = null;
                // A caption gives a top item with one AddInMenuItem per entry, disabled when there
                // are no entries; without a caption a disabled item built from ToString is shown
                // instead.
                if (addInMenu != null && addInMenu.MainMenuCaption != null && addInMenu.MainMenuCaption != string.Empty)
                {
                    item = new MenuItem(addInMenu.MainMenuCaption);
                    parent.MenuItems.Add(item);

                    if (addInMenu.Count > 0)
                    {
                        for(int i=0;i<addInMenu.Count;i++)
                        {
                            MenuItem menu = new Component.AddInMenuItem(addIn, addInMenu[i]);
                            item.MenuItems.Add(menu);
                        }
                    }
                    else item.Enabled = false;
                }
                else
                {
                    item = new MenuItem("Complément \"" + addIn.ToString() + "\" chargé");
                    parent.MenuItems.Add(item);
                    item.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Add-ins are told to uninitialize in registration order; an exception from one leaves out
        /// the later ones and skips the Clear.
        /// </summary>
        internal void SendCloseMessage()
        {
            for (int i=0;i<m_list.Count;i++)
            {
                IAddIn addIn = (IAddIn) m_list[i];
                if (addIn != null) addIn.OnUnInitialize();
                addIn = null;
            }
            m_list.Clear();
        }
    }
}
