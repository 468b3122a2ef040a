using System;
using System.Collections;
using System.ComponentModel;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Classe de liaison de données pour le dataGrid
	/// </summary>
	public class BindingList : CollectionBase, IBindingList
	{
		#region Variables internes
		private ListChangedEventHandler	onListChanged	= null;
		private PropertyDescriptor		m_sortProperty		= null;
		private ListSortDirection		m_sortDirection		= ListSortDirection.Ascending;
		private ArrayList				m_originalList		= null;
		private ListChangedEventArgs	resetEvent			= new ListChangedEventArgs(ListChangedType.Reset, -1);
		private bool					m_allowAddNew		= false;
		#endregion

		#region Fonctions publiques
		/// <summary>
		/// Récupère un vin par rapport à son identifiant système
		/// </summary>
		/// <param name="systemUid">Identifiant système du vin</param>
		/// <returns>Une instance Wine</returns>
		public Wine this[ string systemUid ]
		{
			// Linear search on SystemUID; returns null when no wine matches.
			get { for(int i=0; i<Count; i++)	if(this[i].SystemUID == systemUid)	return (Wine)List[i];	return null;	}
		}

		/// <summary>
		/// Récupère l'élément en passant un index sous forme de tableau
		/// </summary>
		public Wine this[ int index ]
		{
			get
			{
				return (Wine)List[index];
			}

			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Copie d'un tableau de valeur
		/// </summary>
		/// <param name="source">Tableau source</param>
		/// <param name="index">index de copie</param>
		public void CopyFrom(ArrayList source, int index)
		{
			// This bypasses List, so CollectionBase hooks do not fire; a single ItemAdded event is
			// sent for the whole range, at its first index.
			InnerList.InsertRange(index, source);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}
	
		/// <summary>
		/// Ajoute un vin dans la liste
		/// </summary>
		/// <param name="value">Vin source</param>
		/// <returns>Index de l'element</returns>
		public int Add(Wine value)
		{
			// OnInsertComplete is empty, so adding, inserting and removing raise no ListChanged;
			// callers call Notify afterwards.
			return List.Add(value);
		}

		/// <summary>
		/// Récupère l'index d'un élément noté dans la liste
		/// </summary>
		/// <param name="value">Vin source</param>
		/// <returns>Index de l'élément source</returns>
		public int IndexOf(Wine value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Insère un élément à une position précise
		/// </summary>
		/// <param name="index">Index de position</param>
		/// <param name="value">Vin source</param>
		public void Insert(int index, Wine value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Supprime un vin de la liste
		/// </summary>
		/// <param name="value">Vin source</param>
		public void Remove (Wine value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Détecte si un élément est noté dans la liste
		/// </summary>
		/// <param name="value">Vin source</param>
		/// <returns>Element présent dans la liste</returns>
		public bool Contains(Wine value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Reachage de la liste
		/// </summary>
		public void Notify()
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		/// <summary>
		/// Reachage de la liste avec un reapply du tri si même
		/// </summary>
		public void NotifyEx()
		{
			// The Reset is raised before the sort is applied again; ApplySort then raises a second
			// Reset with the sorted order.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));

			if(m_sortProperty!=null)
			{
				ApplySort(m_sortProperty, m_sortDirection);
			}
		}
		#endregion

		#region Implémentation de l'interface IBindingList
		/// <summary>
		/// Ajout d'un nouvel élément (non supporté)
		/// </summary>
		public virtual object AddNew()
		{
			return null;
		}

		/// <summary>
		/// Défini si l'on peut rajouter des nouveaux éléments
		/// </summary>
		/// <param name="value">Autorisation d'ajout</param>
		protected virtual void SetAllowAddNew(bool value)
		{
			m_allowAddNew	= value; 
		}

		/// <summary>
		/// Notifie la réinitialisation de la liste après vidage
		/// </summary>
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}

		/// <summary>
		/// Intercepteur
		/// </summary>
		protected override void OnInsertComplete( int index, object value )
		{
			
		}

		/// <summary>
		/// Intercepteur
		/// </summary>
		protected override void OnRemoveComplete( int index, object value )
		{
			
		}

		/// <summary>
		/// Intercepteur
		/// </summary>
		protected override void OnSetComplete( int index, object oldValue, object newValue )
		{
			if (oldValue != newValue)
			{
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
			}
		}

		/// <summary>
		/// Ajoute un index
		/// </summary>
		/// <param name="property">Propriété d'index</param>
		public void AddIndex(PropertyDescriptor property)
		{

		}

		/// <summary>
		/// Applique le tri de la propriétaire
		/// </summary>
		/// <param name="property">Propriété à appliquer</param>
		/// <param name="direction">Direction à appliquer</param>
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			m_sortProperty		= property;
			m_sortDirection		= direction;

			if(m_originalList==null)
				SaveList();

			// The unsorted copy is taken only once, at the first sort; items added after that do
			// not appear in it.
			DoSort();

			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		/// <summary>
		/// Défini si l'on peut ajouter à l'interface
		/// </summary>
		public bool AllowNew
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Défini la propriété de tri actuelle
		/// </summary>
		public PropertyDescriptor SortProperty
		{
			get
			{
				return m_sortProperty;
			}
		}

		/// <summary>
		/// Recherche d'un élément
		/// </summary>
		/// <param name="property">Propriété PropertyDescriptor</param>
		/// <param name="key">Clé de recherche</param>
		/// <returns>Retourne le numéro de l'élément</returns>
		public int Find( PropertyDescriptor property, object key )
		{
			return 0;
		} 

		/// <summary>
		/// Défini si l'on peut trier la liste
		/// </summary>
		public bool SupportsSorting
		{
			get
			{
				return true;
			}
		}
	
		/// <summary>
		/// Défini si la liste de champs est actuellement triée
		/// </summary>
		public bool IsSorted
		{
			get
			{
				return m_sortProperty!=null;
			}
		}
	
		/// <summary>
		/// Défini s'il on peut supprimer des éléments
		/// </summary>
		public bool AllowRemove
		{
			get
			{
				return false;
			}
		}
	
		/// <summary>
		/// Défini si l'on peut faire de la recherche
		/// </summary>
		public bool SupportsSearching
		{
			get
			{
				return false;
			}
		}
	
		/// <summary>
		/// Défini la direction du tri
		/// </summary>
		public ListSortDirection SortDirection
		{
			get
			{
				return m_sortDirection;
			}
		}
		#endregion

		#region Gestion des modifications de liste apporté depuis un vin
		/// <summary>
		/// Notifie la modification d'un vin
		/// </summary>
		/// <param name="sc">Vin source</param>
		internal void DataObjectChanged(Wine sc)
		{
			int index = List.IndexOf(sc);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		/// <summary>
		/// Retire un vin dont la modification a été annulée
		/// </summary>
		/// <param name="sc">Vin source</param>
		internal void DataObjectCancelChanged(Wine sc)
		{
			int index = List.IndexOf(sc);
			// A wine that is not in the list gives index -1, and RemoveAt then throws.
			List.RemoveAt(index);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}
		#endregion

		#region Evènement de liaisons
		/// <summary>
		/// Ajoute un écouteur d'événements
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add
			{
				onListChanged += value;
			}
			remove
			{
				onListChanged -= value;
			}
		}

		/// <summary>
		/// Défini le comportement à adopter
		/// </summary>
		/// <param name="ev">ListChangedEventHandlerArgs Description</param>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged!=null)
				onListChanged(this, ev);
		}

		/// <summary>
		/// Défini si la liste supporte la notification du changement
		/// </summary>
		public bool SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Défini si la liste peut ètre éditée
		/// </summary>
		public bool AllowEdit
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region Rajout des fonctionnalités de IBindingList pour C# .NET
		/// <summary>
		/// Fonction d'élimination du tri
		/// </summary>
		public void RemoveSort()
		{
			// Remplacement par la liste originale, limitée aux vins encore présents, suivie des vins ajoutés depuis
			ArrayList remaining	= new ArrayList(InnerList);
			ArrayList restored	= new ArrayList();
			foreach(object item in m_originalList)
			{
				if(remaining.Contains(item))
				{
					restored.Add(item);
					remaining.Remove(item);
				}
			}
			restored.AddRange(remaining);
			m_originalList		= restored;
			ResetList(m_originalList);
			m_sortProperty		= null;

			// Mise à jour de la liste de données
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}


		/// <summary>
		/// Supprime un index
		/// </summary>
		public void RemoveIndex(PropertyDescriptor property)
		{
			
		}
		#endregion

		#region Fonctions d'application
		/// <summary>
		/// Application du tri de la liste
		/// </summary>
		private void DoSort()
		{			
			InnerList.Sort( new BaseObjectComparer(m_sortProperty, m_sortDirection) );
		}

		/// <summary>
		/// Sauvegarde de la liste originelle
		/// </summary>
		private void SaveList()
		{
			m_originalList	= new ArrayList(List);
		}

		/// <summary>
		/// Remplacement de la liste courante par la liste fournie
		/// </summary>
		/// <param name="newList">Nouvelle liste</param>
		private void ResetList(ArrayList newList)
		{
			// List.Clear fires OnClearComplete, which raises a Reset of its own before the items
			// are added again.
			List.Clear();
			InnerList.AddRange(newList);
		}
		#endregion
	}
}
