/*
 * Declares drawing one Wine into given bounds on a Graphics, with a LegendCollection passed
 * alongside.
 */
using System.Drawing;

using MibeTo.Framework.Core;

namespace MibeTo.Application
{
    public interface IWineRenderer
    {
        void Draw(Graphics g, Rectangle bounds, Wine wine, LegendCollection legends);
    }   
}
