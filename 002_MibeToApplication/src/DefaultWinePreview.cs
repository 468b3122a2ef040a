using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using MibeTo.Framework.Core;
using MibeTo.Food;
using MibeTo.Framework;

namespace MibeTo.Application
{
    /// <summary>
    /// Implements IWinePreview, this is the default implementation used
    /// when no other implementation is provided.
    /// </summary>
    public class DefaultWinePreview : MibeTo.Application.IWinePreview
    {
        /// <summary>
        /// m_name and m_size are never assigned here, so GetName returns null and GetSize returns
        /// an empty Size unless a subclass sets them.
        /// </summary>
        private string m_name;
        private Size m_size;
        
        protected Font Font;
        protected Font TitleFont;
        protected StringFormat stringFormat;

        public Size GetSize()
        {
            return m_size;
        }
        
        /// <summary>
        /// Draws nothing; subclasses override this to render the bottle preview.
        /// </summary>
        public virtual void Draw(Graphics graphics, RackItem item)
        {
        }

        public virtual string GetName()
        {
            return m_name;
        }
    }
}
