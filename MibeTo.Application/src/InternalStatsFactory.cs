/*
 * Builds a new collection of six statistics objects on each call, each bound to the given
 * application, in a fixed order: wine, cellar, rack, map, security center, notes center.
 */
using System.Windows.Forms;

using MibeTo.Framework.Core;

using MibeTo.Framework;

using MibeTo.Application.Layer;


namespace MibeTo.Application
{
    internal sealed class InternalStatsFactory
    {        
        public static InternalStatCollection Build(IApplication application)
        {
            InternalStatCollection stats = new InternalStatCollection();
            
            stats.Add(new WineStat(application));
            stats.Add(new CellarStat(application));
            stats.Add(new RackStat(application));
            stats.Add(new MapStat(application));
            stats.Add(new SecurityCenterStat(application));
            stats.Add(new NotesCenterStat(application));

            return stats;
        }
    }
}
