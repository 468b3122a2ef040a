/*
 * Adds a name and a system-defined flag to BaseObject's record for named reference items. The name
 * fills a fixed 50-character field, padded with spaces on write and trimmed when read through
 * Name, and system-defined items ignore renames.
 */
using System;
using MibeTo.Framework.Manager;
namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Class de base pour l'implémentation des items.
    /// </summary>
    public class BaseItem : BaseObject
    {
        #region Constructeur
        protected BaseItem()
        {
        }
        #endregion
        #region Variables
        string m_name = String.Empty;
        bool m_isSystemDefined = false;
        #endregion
        #region Propriétés
        public string Name
        {
            get
            {
                return m_name.Trim();
            }
            set
            {
                // A rename of a system-defined item is dropped silently, with no error and no
                // state change.
                if(m_isSystemDefined)
                {
                    return;
                }
                m_name = Utils.EnsureString(value,50);
                // The state is set even when the new name equals the old one.
                SetState(ObjectState.Update);
            }
        }
        public string NameWithoutSpace
        {
            get
            {
                return m_name.Trim();
            }
        }

        public bool IsSystemDefined
        {
            get
            {
                return this.m_isSystemDefined;
            }
        }
        public override ushort Length
        {
            get
            {
                // 50 name characters, the base 4-character uid and 1 for the flag: 55 in all.
                return (ushort)(50 + base.Length + 1);
            }
        }
        #endregion
        #region Fonctions
        internal override bool Write(BytesManager manager)
        {
            //Identifiant Unique de la BD.
            base.Write(manager);
            // Padding to 50 keeps every record at the size Length reports.
            manager.Write(m_name.PadRight(50,' '));
            manager.Write(m_isSystemDefined);
            return true;
        }

        internal override bool Load(BytesManager manager)
        {
            //Identifiant Unique de la BD.
            base.Load(manager);
            m_name = manager.GetString(50);
            this.m_isSystemDefined = manager.GetBool();
            return true;
        }
        /// <summary>
        /// Redéfinit la fonction ToString() et retourne le nom.
        /// </summary>
        public override string ToString()
        {
            // Returns the untrimmed name, so BaseObjectComparer, which compares ToString results,
            // may see trailing padding.
            return m_name;
        }
        /// <summary>
        /// Supprime l'item.
        /// </summary>
        public void Delete()
        {
            // The deletion is saved at once, whereas Assembly.SendToDeleteQueue only marks the
            // state.
            SetState(ObjectState.Delete);
            Save();
        }
        #endregion
    }
}
