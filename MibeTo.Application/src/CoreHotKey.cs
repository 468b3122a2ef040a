/*
 * Maps keyboard shortcuts to application actions. HotKey stores the application and declines every
 * key by returning false; CoreHotKey overrides it with a single if/else-if chain, so only the
 * first matching branch runs. The return value says whether the key was consumed: F1, Ctrl+F,
 * Ctrl+T, Ctrl+N, Ctrl+E and Ctrl+O always return true. Ctrl+G, Ctrl+M and Ctrl+D return true only
 * when a cellar is open. Alt+F4 and F2 perform their action but still fall through to return
 * false, as does any unmatched key. The Ctrl and Alt branches test only that one modifier and do
 * not look at any other.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for CoreHotKey.
	/// </summary>
    public class HotKey : IHotKey
    {
        private IApplication m_application;

        /// <summary>
        /// The constructor is protected, so only subclasses such as CoreHotKey can create an
        /// instance.
        /// </summary>
        protected HotKey(IApplication application)
        {
            m_application = application;
        }

        #region IHotKey Members
        protected IApplication Application
        {
            get
            {
                return m_application;
            }
        }

        /// <summary>
        /// The default consumes nothing, so a subclass must override this to claim any key.
        /// </summary>
        public virtual bool HandleKey(HotKeyMessage msg)
        {
            return false;
        }

        #endregion
    }

	public sealed class CoreHotKey : HotKey
	{
        public CoreHotKey(IApplication application) : base(application)
        {
        }

        #region IHotKey Members

        public override bool HandleKey(HotKeyMessage msg)
        {
            // F1 is matched with no modifier test, so F1 with Ctrl or Alt held also opens the help
            // center.
            if (msg.KeyCode == System.Windows.Forms.Keys.F1)
            {
                this.Application.Macros.AnimateHelpCenter.Execute();
                return true;
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.F)
            {
                this.Application.Macros.AnimateSearch.Execute();
                return true;
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.T)
            {
                // With no cellar open, Ctrl+T does nothing but is still reported as handled.
                if (this.Application.ActiveCellar != null)
                {
                    IWindow window = this.Application.GetWindow(WindowType.WineList);
                    if (window != null)
                    {
                        window.Show();
                    }
                }
                return true;
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.G)
            {
                // With no cellar open, this branch skips its return, and Ctrl+G reaches the final
                // return false.
                if (this.Application.ActiveCellar != null)
                {
                    this.Application.Macros.NewRackWindow.Execute();
                    return true;
                }
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.N)
            {
                // Ctrl+N depends on context: it creates a cellar when none is open and a wine
                // otherwise.
                if (this.Application.ActiveCellar == null)
                {
                    this.Application.Macros.NewCellar.Execute();
                }
                else
                {
                    this.Application.Macros.NewWine.Execute();
                }
                return true;
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.E)
            {
                // Ctrl+E needs no mibeto.
                IWindow window = this.Application.GetWindow(WindowType.Script);
                if (window != null)
                {
                    window.Show();
                }
                return true;
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.O)
            {
                this.Application.Macros.MibeTo.Execute();
                return true;
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.M)
            {
                if (this.Application.ActiveCellar != null)
                {
                    IWindow window = this.Application.GetWindow(WindowType.WineTemplate);
                    if (window != null)
                    {
                        window.Show();
                    }
                    return true;
                }
            }
            else if (msg.Ctrl && msg.KeyCode == System.Windows.Forms.Keys.D)
            {
                if (this.Application.ActiveCellar != null)
                {
                    IWindow window = this.Application.GetWindow(WindowType.LiveStats);
                    if (window != null)
                    {
                        window.Show();
                    }
                    return true;
                }
            }
            else if (msg.Alt && msg.KeyCode == System.Windows.Forms.Keys.F4)
            {
                // Quit runs, but control then falls through to return false.
                this.Application.Macros.Quit.Execute();
            }
            else if (msg.KeyCode == System.Windows.Forms.Keys.F2)
            {
                // F2 opens the trackers window only when a cellar is open, and it returns false in
                // every case.
                if (this.Application.ActiveCellar != null)
                {
                    IWindow window = this.Application.GetWindow(WindowType.Trackers);
                    if (window != null)
                    {
                        window.Show();
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
