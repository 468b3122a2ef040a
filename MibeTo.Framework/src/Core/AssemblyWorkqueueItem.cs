/*
 * Pairs an assembly with the operation queued for it in AssemblyWorkqueue. Both values are fixed
 * by the internal constructor and exposed read-only, so changing a queued operation means removing
 * the entry and adding a new one.
 */
namespace MibeTo.Framework.Core
{
   /// <summary>
   /// Summary description for AssemblyWorkqueueItem.
   /// </summary>
   public sealed class AssemblyWorkqueueItem
   {
        #region Variables & Constructeurs
        private WorkqueueItemType m_type = WorkqueueItemType.Add;
        private Assembly m_assembly = null;
        #endregion
        #region Constructeur
        internal AssemblyWorkqueueItem(Assembly assembly, WorkqueueItemType type)
        {
            m_assembly = assembly;
            m_type = type;
        }
        #endregion
        #region Propriétés
        public WorkqueueItemType ItemType
        {
            get
            {
                return m_type;
            }
        }
        public Assembly Item
        {
            get
            {
                return m_assembly;
            }
        }
        #endregion
   }
}
