/*
 * Holds the ordered list of explorers, seven core ones added at construction, and the index of the
 * selected one. Explorers are identified by Name and every lookup is a linear scan that stops at
 * the first match. Core registration is silent; Install raises CreateExplorer only after
 * ExitInitialization; UnRegister moves the selected index to follow the removal and then raises
 * ExplorerChange. SelectedIndex raises SelectedIndexChanged only when its value actually changes.
 */
using System;
using System.Collections;

namespace MibeTo.Application
{
    /// <summary>
    /// Summary description for ExplorerManager.
    /// </summary>
    public class ExplorerManager
    {
        public event EventHandler SelectedIndexChanged;
        public event ExplorerChangeEventHandler ExplorerChange;

        private IApplication m_application = null;
        private ArrayList m_explorers = null;
        /// <summary>
        /// Starts at 0, which is Home once Load has run.
        /// </summary>
        private int m_selectedIndex = 0;
        internal event EventHandler CreateExplorer;
        /// <summary>
        /// Starts true, so explorers installed before ExitInitialization raise no CreateExplorer.
        /// </summary>
        private bool m_isInit = true;

        public ExplorerManager(IApplication application)
        {
            m_application = application;
            m_explorers = new ArrayList();
            Load();
        }

        /// <summary>
        /// Indexes the list directly, so an out-of-range selection throws here, whereas the int
        /// indexer returns null.
        /// </summary>
        internal IExplorer ActiveExplorer {
            get {
                return (IExplorer) m_explorers[m_selectedIndex];
            }
        }

        /// <summary>
        /// Uses the int indexer, which is non-null for every index below Count.
        /// </summary>
        internal void SendCloseMessage()
        {
            for (int i=0;i<Count;i++)
            {
                this[i].UnInitialize();
            }
        }

        private void Load()
        {
            // Registration order fixes the indexes: Home is 0 and Help is 6.
            RegisterCore(new Home(m_application));
            RegisterCore(new Search(m_application));
            RegisterCore(new CellarViewer(m_application));
            RegisterCore(new LiveExplorer(m_application));
            RegisterCore(new FoodExplorer(m_application));
            RegisterCore(new Online(m_application));
            RegisterCore(new Help(m_application));    
        }

        protected void OnCreateExplorer(EventArgs e ) 
        {
            if(CreateExplorer!=null) 
            {
                if (!m_isInit)
                    CreateExplorer(this,e);
            }
        }

        protected void OnSelectedIndexChanged( EventArgs e ) 
        { 
            if(SelectedIndexChanged!=null)
            {
                SelectedIndexChanged(this,e);
            } 
        }

        protected void OnExplorerChange( ExplorerChangeEventArgs e ) { 
            if (ExplorerChange!=null) { 
                ExplorerChange(this,e); 
            } 
        }

        protected void FireExplorerChange(ActionType action, IExplorer explorer)
        {
            ExplorerChangeEventArgs e = new ExplorerChangeEventArgs(action, explorer);
            OnExplorerChange(e); 
        }

        /// <summary>
        /// Adds silently with no event; an explorer whose Name is already present is skipped.
        /// </summary>
        internal bool RegisterCore(IExplorer explorer)
        {
            bool croissant = false; 
            if (!Contains(explorer.Name))
            {
                m_explorers.Add(explorer);
            }
            return croissant;
        }

        internal bool UnRegister(string name)
        {
            IExplorer explorer = Get(name);
            bool croissant = false;
            if (explorer != null)
            {
                // The ordinal is read before removal so it is compared against the old position.
                // With A,B,C,D and D selected (3), removing B (1) moves the selection to 2, still
                // D; removing the selected B resets it to 0.
                int i = GetOrdinal(explorer.Name);
                Remove(explorer.Name);

                if (this.m_selectedIndex == i)
                {
                    // Goes through the property so SelectedIndexChanged fires, except when the
                    // selection was already 0, where the value does not change.
                    this.SelectedIndex = 0;
                }
                else if (this.m_selectedIndex > i)
                {
                    this.SelectedIndex--;
                }
                // Raised after the index is adjusted, so handlers see the updated selection.
                FireExplorerChange(ActionType.Remove, explorer);
                croissant = true;
            }
            explorer = null;
            return croissant;
        }

        public int SelectedIndex {
            get {
                return m_selectedIndex; 
            }
            // No range check is made; any value is stored and announced.
            set {
                if (value != this.m_selectedIndex)
                {
                    m_selectedIndex = value;
                    OnSelectedIndexChanged(EventArgs.Empty);
                }
            }
        }

        public int Count {
            get {
                return m_explorers.Count; 
            }
        }

        internal void ExitInitialization()
        {
            m_isInit = false;
        }

        internal void EnterInitialization()
        {
            m_isInit = true;
        }

        /// <summary>
        /// Returns false for a duplicate Name without raising anything.
        /// </summary>
        internal bool Install(IExplorer explorer)
        {
            if (!Contains(explorer.Name))
            {
                m_explorers.Add(explorer);
                OnCreateExplorer(EventArgs.Empty);
                return true;
            }

            return false;
        }

        public bool Contains(string name)
        {
            for (int i=0;i<m_explorers.Count;i++)
            {
                if (((IExplorer) m_explorers[i]).Name == name) return true;
            }
            return false;
        }

        public IExplorer Get(string name)
        { 
            for(int i=0;i<m_explorers.Count;i++) 
            {
                if ( ((IExplorer) m_explorers[i]).Name == name) return (IExplorer) m_explorers[i];
            }
            return null;
        }

        private void Remove(string name)
        {
            for(int i=0;i<m_explorers.Count;i++) 
            {
                if ( ((IExplorer) m_explorers[i]).Name == name) 
                {
                    m_explorers.RemoveAt(i);
                    break;
                }
            }
        }

        public IExplorer this[int index] {
            get {
                // Out-of-range indexes give null instead of throwing.
                if (index > -1 && index < m_explorers.Count)  return (IExplorer) m_explorers[index];
                return null;
            }
        }

        /// <summary>
        /// An unknown name also gives 0, the same as the first explorer, so callers should check
        /// Contains first as UnRegister does through Get.
        /// </summary>
        public int GetOrdinal(string name)
        {
            for(int i=0;i<m_explorers.Count;i++) 
            {
                if ( ((IExplorer) m_explorers[i]).Name == name) return i;
            }
            return 0;
        }
    }
}
