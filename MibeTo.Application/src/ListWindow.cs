/*
 * Presents an AdministrationListPage modally, creating it lazily so that focus settings made
 * before ShowDialog apply to the page that is then shown.
 */
using System;
using System.Windows.Forms;

using MibeTo.Controls;
using MibeTo.Application.Layer;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	public class ListWindow : DefaultWindow, IListWindow
	{
		internal ListWindow(IApplication application) : base(application, false)
		{

		}

		private AdministrationListPage	m_list = null;

		#region IListWindow implementation
		public ObjectType ObjectType
		{
			get		{ return ObjectType.None;}
			// The setter goes through EnsureFormCreated, so it works before any page exists.
			set		
			{
				EnsureFormCreated();
				m_list.SetFocusObjectType(value);
			}
		}
        /// <summary>
        /// Permet de définir un objet spécifique qui doit être mis en avant
        /// </summary>
		/// <param name="item"></param>
		public void FocusObject(BaseObject item)
		{
			EnsureFormCreated();

			// A null item still creates the page but leaves its focus unchanged.
			if(item != null)
				m_list.SetFocusObject(item);
		}
		#endregion

		#region IDialogWindow implementation
		public DialogResult ShowDialog()
		{
			EnsureFormCreated();
			Application.DisplayingModalDialog = true;

			DialogResult ret = m_list.ShowDialog(((OCApplication)Application).Parent);
			
			Application.DisplayingModalDialog = false;
			// The page is disposed and dropped after each showing, so the next ObjectType or
			// FocusObject call builds a fresh page and earlier focus settings are not kept.
			m_list.Dispose();
			m_list = null;
			return ret;
		}
		#endregion
		
		/// <summary>
		/// Get the enum type of the window
		/// </summary>
		public override WindowType Type
		{
			get { return WindowType.List; }
		}

		private void EnsureFormCreated()
		{
			if(m_list == null)
				m_list = new AdministrationListPage(Application);
		}
	}
}
