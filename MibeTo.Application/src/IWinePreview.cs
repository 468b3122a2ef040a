/*
 * Lets a preview report its size and name, and draw a RackItem onto a supplied Graphics.
 */
using System.Drawing;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
    public interface IWinePreview
    {
        Size GetSize();
        void Draw(Graphics graphics, RackItem item);
        string GetName();
    }
}
