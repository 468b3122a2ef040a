/*
 * Extends IWindow with BeginUpdate and EndUpdate calls and a Changed event using the plain
 * EventHandler signature.
 */
using System;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
    public interface ITrackerListWindow : IWindow
    {
        void BeginUpdate();
        void EndUpdate();
        event EventHandler Changed;
    }
}
