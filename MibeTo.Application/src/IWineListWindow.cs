/*
 * Extends IWindow with a BindingList of wines you can set, Refresh, personalize and export calls,
 * and DataSourceChanged and Popup events.
 */
using System;
using System.Windows.Forms;
using MibeTo.Application;

namespace MibeTo.Application
{
    public interface IWineListWindow : IWindow
    {
        BindingList Wines { get;set;}
        void ShowPersonalizeDialog();
        void ExportToExcel(string filePath);
        void Refresh();
        event EventHandler DataSourceChanged;
        event ContextMenuEventHandler Popup;
    }   
}
