/*
 * Extends IDialogWindow rather than IWindow directly, exposing a read-only TrackerBuilder plus
 * Cancel and Save calls.
 */
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
    public interface ITrackerWindow : IDialogWindow 
    {
        Framework.Core.TrackerBuilder Builder
        {
            get;
        }
        void Cancel();
        void Save();
    }
}
