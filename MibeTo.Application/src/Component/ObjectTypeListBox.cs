/*
 * Shows localized labels for a fixed set of ObjectType values and keeps the list selection and
 * SelectedObjectType in step. Init builds a label-to-type Hashtable and copies its keys into
 * Items. A click looks the item text up in that table and assigns the property. The property's
 * setter then reselects the matching row and raises SelectObjectType.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Summary description for TheListBox.
	/// </summary>
	public class ObjectTypeListBox : ListBox
	{
		#region Héritage de la classe

		/// <summary>
		/// With sorting on, Items shows the labels alphabetically, whatever order the Hashtable
		/// yields them in.
		/// </summary>
		internal ObjectTypeListBox()
		{
			// On trie la liste
			Sorted = true;
		}

		#endregion

		#region Evenement

		public event EventHandler SelectObjectType;

		#endregion

		#region Procédure événementielle

		protected virtual void OnSelectObjectType(EventArgs e)
		{
			if (SelectObjectType != null)
				SelectObjectType(this, e);
		}

		/// <summary>
		/// On a cliqué sur la liste !
		/// </summary>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			// Goes through the property setter, so the event fires only when the mapped type
			// differs from the current one.
			SelectedObjectType = (ObjectType)m_objectType[SelectedItem.ToString()];
		}

		#endregion

		#region Variable privé

		private ObjectType m_selectedType = ObjectType.None;
		/// <summary>
		/// Keys are the localized label strings and values are boxed ObjectType values; labels must
		/// be unique because Hashtable.Add rejects a key already present.
		/// </summary>
		private Hashtable m_objectType = new Hashtable();

		#endregion

		#region Initialisation des objets de la liste

		/// <summary>
		/// Calling this twice on the same instance throws, since the keys added by the first call
		/// are still in the table.
		/// </summary>
		public void Init(IApplication application)
		{
			m_objectType.Add(application.GetResourceString("OBJ_COUNTRY"), ObjectType.Country);
			m_objectType.Add(application.GetResourceString("OBJ_AREA"), ObjectType.Area);
			m_objectType.Add(application.GetResourceString("OBJ_CLASSIFICATION"), ObjectType.Classification);
			m_objectType.Add(application.GetResourceString("OBJ_NAME"), ObjectType.Label);
			m_objectType.Add(application.GetResourceString("OBJ_TYPEOFWINE"), ObjectType.Region);
			m_objectType.Add(application.GetResourceString("OBJ_BOTTLETYPE"), ObjectType.BottleType);
			m_objectType.Add(application.GetResourceString("OBJ_CATEGORY"), ObjectType.Category);
			m_objectType.Add(application.GetResourceString("OBJ_OWNER"), ObjectType.Owner);
			m_objectType.Add(application.GetResourceString("OBJ_PROVIDER"), ObjectType.Provider);

			IDictionaryEnumerator object_type = m_objectType.GetEnumerator();
			Items.Clear();
			while (object_type.MoveNext())
			{
				Items.Add(object_type.Key);
			}
			object_type = null;
		}

		#endregion

		#region Utility method

		public bool Contains(ObjectType type)
		{
			IDictionaryEnumerator object_type = m_objectType.GetEnumerator();
			while (object_type.MoveNext())
			{
				ObjectType r_type = (ObjectType)object_type.Value;
				if (r_type == type) return true;
			}
			return false;
		}

		/// <summary>
		/// The index counts positions in the Hashtable's enumeration order, not positions in the
		/// sorted Items; -1 means the type was never added.
		/// </summary>
		public int GetIndex(ObjectType type)
		{
			int index = 0;
			IDictionaryEnumerator object_type = m_objectType.GetEnumerator();
			while (object_type.MoveNext())
			{
				ObjectType r_type = (ObjectType)object_type.Value;
				if (r_type == type)
				{
					return index;
				}
				index++;
			}
			return -1;
		}
		#endregion

		#region Public property

		public ObjectType SelectedObjectType
		{
			get { return m_selectedType; }
			set 
			{ 
				// Assigning the current value again does nothing, so SetIndex and the event run
				// only on a real change.
				if (value != m_selectedType)
				{
					m_selectedType = value;
					SetIndex();
					OnSelectObjectType(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// If m_selectedType has no label (for example ObjectType.None), resource stays null, no
		/// item matches and the current selection is left as it is.
		/// </summary>
		public void SetIndex()
		{
			string resource = null;

			IDictionaryEnumerator object_type = m_objectType.GetEnumerator();
			while (object_type.MoveNext())
			{
				ObjectType tmpObjectType = (ObjectType)object_type.Value;
				if (tmpObjectType == m_selectedType)
				{
					resource = object_type.Key.ToString();
					break;
				}
			}

			// Select correct index
			for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
			{
				if (Items[itemIndex].ToString() == resource)
				{
					// Assigning only when different avoids raising SelectedIndexChanged again,
					// which would call back into the setter.
					if (SelectedIndex != itemIndex)
						SelectedIndex = itemIndex;
					break;
				}
			}
		}
		#endregion
	}
}
