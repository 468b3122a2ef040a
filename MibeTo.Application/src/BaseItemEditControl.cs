/*
 * Adapts a BaseItemControlEditor to the IEditControl shape so the base items of one object type
 * can be listed, renamed, added and deleted. The editor is built hidden in the constructor and
 * handed to the base class only when GetEditControl first calls LoadControl. Each edit handler
 * writes through the item, reloads or redraws the editor, then raises SendMessage with a resource
 * string.
 */
using System;
using MibeTo.Framework.Core;
using MibeTo.Application.Component;

namespace MibeTo.Application
{
	/// <summary>
	/// Gère les listes deroulantes spécicalisée sur des base items
	/// </summary>
	internal class BaseItemEditControl : BaseEditControl
	{
		#region Variables internes
		private BaseItemControlEditor m_control = null;
		#endregion

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="application">Instance de l'application</param>
		public BaseItemEditControl(IApplication application)
		{
			// Crétion du contrôle et association des événement
			m_control = new BaseItemControlEditor(application);
			m_control.Visible = false;
			m_control.Dock = System.Windows.Forms.DockStyle.Fill;

			m_control.SendMessage += new EventHandler(m_control_SendMessage);
			m_control.Change += new EventHandler(m_control_Change);
			m_control.Create += new EventHandler(m_control_Create);
			m_control.Delete += new EventHandler(m_control_Delete);
		}

		#region Implémentation de la classe de base BaseEditControl
		protected override void LoadControl()
		{
			SetControl(m_control);
		}

		public override void SetObjectType(ObjectType objectType)
		{
			// Access à la base
			base.SetObjectType (objectType);
			
			// Mise à jour de l'interface
			m_control.Clear();
			// Application here is the base class field set by SetApplication, not the
			// constructor's argument, so SetApplication must run before this call. The enum value,
			// cast to ushort, is the key passed to GetCollection.
			m_control.SetDataSource(this.Application.ActiveCellar.GetCollection((ushort)objectType));
		}

		public override void SetSelectedItem(BaseObject item)
		{
			m_control.Select(item);
		}
		#endregion

		#region Evènements internes
		private void m_control_SendMessage(object sender, EventArgs e)
		{
			// The editor raises a plain EventHandler and keeps its text and type in properties, so
			// both are read back here and re-raised as MessageEventArgs.
			OnSendMessage(new MessageEventArgs(m_control.Message, m_control.MessageEventType));
		}

		private void m_control_Change(object sender, EventArgs e)
		{
			// Récupération de la base item
			BaseItem item = m_control.SelectedItem;

			item.Name = m_control.Text;
			item.Save();

			// Re-créer
			m_control.InvalidateCombo();

			// Envoi du message
			OnSendMessage(new MessageEventArgs(this.Application.GetResourceString("LST_UPDATE_OK"), MessageEventType.Information));
		}

		private void m_control_Create(object sender, EventArgs e)
		{
			// Créer l'objet et assigné la valeur
			BaseItem item = (BaseItem)this.Application.ActiveCellar.CreateItem(this.ObjectType);
			item.Name = m_control.Text;
			item.Save();
			item = null;

			// Re-créer
			m_control.Clear();
			// Create and Delete reload with ObjectType, which stays Domain until SetObjectType is
			// called.
			m_control.SetDataSource(this.Application.ActiveCellar.GetCollection((ushort)ObjectType));
			m_control.MoveToLast();

			// Envoi du message
			OnSendMessage(new MessageEventArgs(this.Application.GetResourceString("LST_INSERT_OK"), MessageEventType.Information));
		}

		/// <summary>
		/// The item is deleted and the list reloaded only when the user answers Yes; any other
		/// answer leaves everything unchanged.
		/// </summary>
		private void m_control_Delete(object sender, EventArgs e)
		{
			// Demander confirmation
			if( this.Application.ShowMessage(this.Application.GetResourceString("DEFAULT_MSG_CAPTION"), this.Application.GetResourceString("ADM_RACK_CONFIRM_DELETE"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes )
			{
				// Supprimer l'objet
				m_control.SelectedItem.Delete();

				// Re-créer
				m_control.Clear();
				m_control.SetDataSource(this.Application.ActiveCellar.GetCollection((ushort)ObjectType));

				// Envoi du message
				OnSendMessage(new MessageEventArgs(this.Application.GetResourceString("LST_UPDATE_OK"), MessageEventType.Information));
			}
		}
		#endregion
	}
}
