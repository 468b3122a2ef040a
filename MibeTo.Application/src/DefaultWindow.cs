using System;
using System.Windows.Forms;
using System.Drawing;
using MibeTo.Controls;

namespace MibeTo.Application {
	/// <summary>
	/// Abstract base that gives every IWindow no-op defaults, so a subclass only overrides what it
	/// really backs; only Type must be supplied.
	/// </summary>
	public abstract class DefaultWindow : IWindow {
		private IApplication m_application = null;

        private bool m_supportCommandBars = false;
		
		/// <summary>
		/// The application reference is fixed here; nothing in this class ever changes it
		/// afterwards.
		/// </summary>
		protected DefaultWindow( IApplication application, bool supportBars ) {
			m_application = application;
            m_supportCommandBars = supportBars;
		}

		#region IWindow Members

		/// <summary>
		/// This event is fired when the window becomes the active window.
		/// </summary>
        public event EventHandler Activate;
		
		/// <summary>
		/// Raises the <see cref="Activate"/> event.
		/// </summary>
        protected void FireActivate() {
            // The null check avoids a NullReferenceException when no handler is attached; firing
            // with no subscribers does nothing.
            if ( Activate != null ) {
                Activate( this, EventArgs.Empty );
            }
		}

		/// <summary>
		/// This event is fired when the window is loaded.
		/// </summary>
		public event EventHandler Load;
		
		/// <summary>
		/// Raises the <see cref="Load"/> event.
		/// </summary>
		protected void FireLoad() {
			if ( Load != null ) {
				Load( this, EventArgs.Empty );
			}
		}
		
		/// <summary>
		/// This event is fired just before the window is closed.
		/// </summary>
		public event EventHandler _Close;
		
		/// <summary>
		/// Raises the <see cref="_Close"/> event.
		/// </summary>
		protected void Fire_Close() {
			if ( _Close != null ) {
				_Close( this, EventArgs.Empty );
			}
		}
		
		/// <summary>
		/// This event is fired when the caption is changed. Allows other objects
		/// to respond to a retitling of the window.
		/// </summary>
		public event EventHandler CaptionChange;
		
		/// <summary>
		/// Raises the <see cref="CaptionChange"/> event.
		/// </summary>
		protected void FireCaptionChange() {
			if ( CaptionChange != null ) {
                CaptionChange( this, EventArgs.Empty );
			}
		}
        
        public IApplication Application {
            get {
                return m_application;
            }
        }

        public virtual System.String Caption {
            get {
                return String.Empty;
            }
            // The setter discards the value and raises no CaptionChange; a subclass that stores a
            // caption must call FireCaptionChange itself.
            set {
            }
        }

        public virtual System.Drawing.Size Size {
            get {
                // Inside this getter, Size names the System.Drawing.Size type, not this property,
                // so Size.Empty is the 0x0 struct and no recursion occurs.
                return Size.Empty;
            }
            set {
            }
        }

        public virtual System.Drawing.Point Location {
            get {
                return Point.Empty;
            }
            set {
            }
        }

        public virtual System.Windows.Forms.FormWindowState WindowState {
            get {
                return FormWindowState.Normal;
            }
            set {
            }
        }
        
        /// <summary>
        /// Brings the window to the top and gives it focus. If the window is
        /// minimized, it will be restored to its previous size.
        /// </summary>
		public virtual void Show() {
		}
        
        /// <summary>
        /// Closes the window.
        /// </summary>
		public virtual void Close() {
		}

        public abstract WindowType Type {
            get;
        }

        public virtual bool SupportCommandBars {
            get {
                return m_supportCommandBars;
            }
        }

        /// <summary>
        /// Returns null even when SupportCommandBars is true; callers must check for null before
        /// using the manager.
        /// </summary>
        public virtual CommandBarManager CommandBars {
            get {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns the caption, so a window without an overridden Caption shows as an empty string
        /// in lists.
        /// </summary>
        public override string ToString() {
            return Caption;
        }
	}
}
