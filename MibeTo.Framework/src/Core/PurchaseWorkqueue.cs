using System;
using System.Collections;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Pending add and remove operations on one wine's purchase records, held until Apply commits
	/// them.
	/// </summary>
	public sealed class PurchaseWorkqueue
    {
        /// <summary>
        /// Liste qui contient des objets de type PurchaseWorkqueueItem.
        /// </summary>
        private ArrayList m_list = new ArrayList();
        /// <summary>
        /// Variable locale qui conserve l'objet Wine lié à la classe.
        /// </summary>
        private Wine m_wine = null;

        internal PurchaseWorkqueue(Wine wine)
        {
            m_wine = wine;
        }

        /// <summary>
        /// Permet d'appliquer les changements.
        /// </summary>
        public void Apply()
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                PurchaseWorkqueueItem workItem = (PurchaseWorkqueueItem)m_list[i];
                if (workItem.ItemType == WorkqueueItemType.Add)
                {
                    // The wine is attached before Save so the saved record carries this wine's
                    // UID.
                    workItem.Item.Wine = m_wine;
                    workItem.Item.Save();
                    // The Contains check keeps a record that is applied twice from being listed
                    // twice.
                    if (!m_wine.Purchases.Contains(workItem.Item))
                        m_wine.Purchases.Add(workItem.Item);
                }
                else if (workItem.ItemType == WorkqueueItemType.Remove)
                {
                    // The link is cleared and the delete state set before Save so the record is
                    // persisted as deleted.
                    workItem.Item.Wine = null;
                    workItem.Item.SendToDeleteQueue();
                    workItem.Item.Save();
                    if (m_wine.Purchases.Contains(workItem.Item))
                        m_wine.Purchases.Remove(workItem.Item);
                }
            }
            // Re-sorting after the changes keeps Purchases newest-first.
            m_wine.Purchases.Sort(new PurchaseSalesComparer());
            m_wine.FirePropertyChange("PurchaseWorkqueue");

            // The queue is emptied only after all items are applied and listeners are notified.
            Clear();
		}

        /// <summary>
        /// Indexer d'un élement de la liste.
        /// </summary>
        public PurchaseWorkqueueItem this[int index]
        {
            get{return (PurchaseWorkqueueItem)m_list[index];}
        }

		/// <summary>
		/// Attache le type d'opération à target.
		/// </summary>
		public void Set(WorkqueueItemType type, PurchaseSales target)
		{
            // Unknown and None are ignored, so only Add and Remove are ever queued.
            if (type == WorkqueueItemType.Unknown) return;
			//On vérifie si l'objet n'existe pas déjà dans la liste.
            if (this.Get(type, target) != null) return;			
			//Il faut rajouter l'objet dans la liste.
            if (type == WorkqueueItemType.Add)
			{
                // Queuing Add cancels a pending Remove of the same record, and Remove cancels Add,
                // so a record holds at most one pending operation.
                this.Remove(WorkqueueItemType.Remove, target);
                m_list.Add(new PurchaseWorkqueueItem(target, type));
            }
			else if (type == WorkqueueItemType.Remove)
			{
                this.Remove(WorkqueueItemType.Add, target);
                m_list.Add(new PurchaseWorkqueueItem(target, type));
            }
            this.Wine.FirePropertyChange("PurchaseWorkqueue");
        }

        /// <summary>
        /// Retire target de la liste.
        /// </summary>
        public void Remove(WorkqueueItemType type, PurchaseSales target)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                PurchaseWorkqueueItem workItem = (PurchaseWorkqueueItem)m_list[i];
                if (workItem.ItemType == type && workItem.Item == target)
                {
                    // Only the first match is removed, which is enough because Set never queues
                    // duplicates.
                    m_list.RemoveAt(i);
                    break;
                }
            }
        }
        
		/// <summary>
		/// Retourne le type d'opération de target.
		/// </summary>
		public WorkqueueItemType GetType(PurchaseSales target)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                PurchaseWorkqueueItem workItem = (PurchaseWorkqueueItem)m_list[i];
                if (workItem.Item == target)
                    return workItem.ItemType;
            }
            // None means the record has no pending operation.
            return WorkqueueItemType.None;
        }

        /// <summary>
        /// Retourne le PurchaseWorkqueueItem du type et target spécifié.
        /// </summary>
        public PurchaseWorkqueueItem Get(WorkqueueItemType type, PurchaseSales target)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                PurchaseWorkqueueItem workItem = (PurchaseWorkqueueItem)m_list[i];
                if (workItem.ItemType == type && workItem.Item == target)
                    return workItem;
            }
            return null;
        }

        /// <summary>
        /// Vide la liste de travail.
        /// </summary>
        public void Clear()
        {
            m_list.Clear();
        }

        /// <summary>
        /// Retourne le nombre d'objets contenu dans la WorkQueue.
        /// </summary>
        public int Count
        {
            get{return m_list.Count;}
        }

        public int ItemAdded
        {
            get{return 0;}
        }

        public int ItemRemoved
        {
            get{return 0;}
        }

        /// <summary>
        /// Retourne le objet Wine lié à la WorkQueue.
        /// </summary>
        public Wine Wine
        {
            get{return m_wine;}
		}
    }

    public sealed class PurchaseWorkqueueItem
    {
		private WorkqueueItemType m_type = WorkqueueItemType.Add;
		private PurchaseSales m_sales = null;

        internal PurchaseWorkqueueItem(PurchaseSales sales, WorkqueueItemType type)
        {
            m_sales = sales;
            m_type = type;
        }
		
		public WorkqueueItemType ItemType
        {
            get{return m_type;}
        }

		public PurchaseSales Item
        {
            get{return m_sales;}
        }
    }
}
