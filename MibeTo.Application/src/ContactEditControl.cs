/*
 * Hosts a ContactControlEditor inside the BaseEditControl frame and turns the editor's four events
 * into changes on the active cellar's collection. The constructor builds the editor hidden and
 * fill-docked, then wires the handlers, and LoadControl passes it to the base. SetObjectType
 * reloads the editor from the collection for the given type, and the create and delete handlers
 * reload from the collection keyed by this.ObjectType. Every successful handler finishes by
 * raising OnSendMessage with a resource string, so the host can report the result.
 */
using System;
using System.Windows.Forms;
using MibeTo.Framework.Core;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	/// <summary>
	/// Summary description for ContactEditControl.
	/// </summary>
	internal class ContactEditControl : BaseEditControl
	{
        private ContactControlEditor m_control;

		public ContactEditControl(IApplication application)
		{
            m_control = new ContactControlEditor(application);
            // The editor starts hidden; only the base control, once it receives the editor through
            // SetControl, decides whether to show it.
            m_control.Visible = false;
            m_control.Dock = DockStyle.Fill;

            m_control.SendMessage += new EventHandler(m_control_SendMessage);
            m_control.Change += new EventHandler(m_control_Change);
            m_control.Create += new EventHandler(m_control_Create);
            m_control.Delete += new EventHandler(m_control_Delete);
		}


        protected override void LoadControl()
        {
            this.SetControl(m_control);
        }

		public override void SetSelectedItem(MibeTo.Framework.Core.BaseObject item)
		{
			m_control.Select(item);				
		}

        public override void SetObjectType(MibeTo.Framework.Core.ObjectType objectType)
        {
            base.SetObjectType(objectType);
            m_control.Clear();
            // GetCollection takes a ushort key, so the ObjectType enum is cast down before the
            // lookup.
            m_control.SetDataSource(this.Application.ActiveCellar.GetCollection((ushort) objectType));
        }

        private void m_control_SendMessage(object sender, EventArgs e)
        {
            this.OnSendMessage(new MessageEventArgs(m_control.Message, m_control.MessageEventType));
        }
        
        private void m_control_Change(object sender, EventArgs e)
        {
            // The editor's field values are copied into the selected item first, so the Save that
            // follows stores the edits; saving before binding would store the old values.
            m_control.BindToObject(m_control.SelectedItem);
            m_control.SelectedItem.Save();
            // The combo is invalidated after the save, so its displayed text reflects the values
            // that were just stored.
            m_control.InvalidateCombo();

            this.OnSendMessage(new MessageEventArgs(this.Application.GetResourceString("LST_UPDATE_OK"), MessageEventType.Information));
        }

        private void m_control_Create(object sender, EventArgs e)
        {
            // The direct cast throws InvalidCastException if the cellar creates something other
            // than a Contact for the current ObjectType.
            Contact restitem = (Contact) this.Application.ActiveCellar.CreateItem(this.ObjectType);
            m_control.BindToObject(restitem);
            restitem.Save();
            restitem = null;
            // The editor is cleared and reloaded so the new item appears in its list, and
            // MoveToLast then moves to the end of the refreshed list.
            m_control.Clear();
            m_control.SetDataSource(this.Application.ActiveCellar.GetCollection((ushort) ObjectType));
            m_control.MoveToLast();
            
            this.OnSendMessage(new MessageEventArgs(this.Application.GetResourceString("LST_INSERT_OK"), MessageEventType.Information));
        }

        private void m_control_Delete(object sender, EventArgs e)
        {
            // The item is deleted and the list reloaded only when the user answers Yes; any other
            // answer leaves everything as it was.
            if (this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("ADM_RACK_CONFIRM_DELETE"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                m_control.SelectedItem.Delete();
                
                m_control.Clear();
                m_control.SetDataSource(this.Application.ActiveCellar.GetCollection((ushort) ObjectType));
                
                this.OnSendMessage(new MessageEventArgs(this.Application.GetResourceString("LST_UPDATE_OK"), MessageEventType.Information));
            }
        }
	}
}
