/*
 * Extends IWindow for a table view: a read-only TableManager, row selection through RowSelected
 * and GetSelectedRow, a Popup event, export to a file path, a SubType, and BeginUpdate and
 * EndUpdate calls.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace MibeTo.Application
{
    public interface ITableWindow : IWindow 
    {
        TableManager Table
        {
            get;
        }
        void ShowPersonalizeDialog();
        void ExportToExcel(string filePath);
        event EventHandler RowSelected;

        DataRow GetSelectedRow();

        bool AutoOpen{get;set;}
        event ContextMenuEventHandler Popup;

        string SubType {get; set;}
        void BeginUpdate();
        void EndUpdate();
    }
}
