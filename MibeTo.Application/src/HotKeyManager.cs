using System;

namespace MibeTo.Application
{
    /// <summary>
    /// Summary description for AcceleratorManager.
    /// </summary>
    public class HotKeyManager
    {
        private IApplication m_application = null;
        private HotKeyCollection m_hotkeys = new HotKeyCollection();
        private bool m_active = true;
        public event EventHandler ActiveChanged;

        internal HotKeyManager(IApplication application)
        {
            if (application == null)
            {
                throw new ArgumentNullException("application");
            }
            m_application = application;
        }

        /// <summary>
        /// Application
        /// </summary>
        public IApplication Application
        {
            get { return m_application; }
        }

        internal HotKeyCollection HotKeys
        {
            get { return m_hotkeys; }
        }

        /// <summary>
        /// Hotkeys are tried in registration order and the first one that handles the message stops
        /// the search; when inactive, nothing is handled.
        /// </summary>
        internal bool ProcessMessage(HotKeyMessage msg)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }
            if (!Active)
            {
                return false;
            }
            bool flag = false;
            for (int i = 0; i < this.m_hotkeys.Count; i++)
            {
                if (this.m_hotkeys[i].HandleKey(msg))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// true to enable the handler
        /// </summary>
        public bool Active
        {
            get { return this.m_active; }
            // ActiveChanged fires only on an actual change, not on setting the same value again.
            set
            {
                if (this.m_active != value)
                {
                    this.m_active = value;
                    this.OnActiveChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// on Active property changed
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected void OnActiveChanged(EventArgs e)
        {
            if (this.ActiveChanged != null)
            {
                this.ActiveChanged(this, e);
            }
        }

        /// <summary>
        /// Number of hotkeys
        /// </summary>
        public int Count
        {
            get { return this.m_hotkeys.Count;}
        }

        /// <summary>
        /// Register an IHotKey
        /// </summary>
        /// <param name="hotkey">IHotKey to register</param>
        /// <returns>return true if IHotKey is sucessfull added</returns>
        public bool Register(IHotKey hotkey)
        {
            if (hotkey == null)
            {
                throw new ArgumentNullException("hotkey");
            }
            return this.m_hotkeys.Add(hotkey);
        }

        /// <summary>
        /// Remove an IHotKey
        /// </summary>
        /// <param name="hotkey">IHotKey to remove</param>
        /// <returns>return true if IHotKey is sucessfull removed</returns>
        public bool UnRegister(IHotKey hotkey)
        {
            if (hotkey == null)
            {
                throw new ArgumentNullException("hotkey");
            }
            return this.m_hotkeys.Remove(hotkey);
        }
    }
}
