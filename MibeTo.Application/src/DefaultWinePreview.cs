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
        private string m_name;
        private Size m_size;
        
        protected Font Font;
        protected Font TitleFont;
        protected StringFormat stringFormat;

        /// <summary>
        /// The name shown in the previews menu and the size of the area Draw fills. The fonts are
        /// the windows' Tahoma 8.25, plain and bold; long texts end with an ellipsis.
        /// </summary>
        protected DefaultWinePreview(string name, int width, int height)
        {
            m_name = name;
            m_size = new Size(width, height);
            Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
            TitleFont = new Font("Tahoma", 8.25f, FontStyle.Bold);
            stringFormat = (StringFormat)StringFormat.GenericDefault.Clone();
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
        }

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
