/*
 * Extends IWindow with a read-only Chart from the Charting namespace, a SaveAs call and an
 * AutoClose flag you can set.
 */
using MibeTo.Application.Charting;
using System.Windows.Forms;

namespace MibeTo.Application
{
    public interface IStatWindow : IWindow 
    {
        Chart Chart
        {
            get;
        }
        void SaveAs();
        bool AutoClose { get; set; }
    }
}
