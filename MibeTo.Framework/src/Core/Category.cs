using MibeTo.Framework.Core;
using MibeTo.Framework.Interface;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Classe représentant les catégories de vin.
	/// </summary>
	public class Category : BaseItem
	{
        /// <summary>
        /// One shared placeholder whose UID and name are reset on every read of Empty.
        /// </summary>
        static Category m_empty = new Category();
        #region Propriétés
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Category;
            }
        }
        #endregion
        #region Constructeur
        internal Category() : base()
        {}
        #endregion
        #region Shared
        /// <summary>
        /// Renvoie une instance de la classe Category avec les propriétés affectées
        /// à " " (la première valeur apparait dans les combos.
        /// </summary>
        static internal Category Empty
        {
            get
            {
                // UID "0000" makes Save skip it and marks it as the unlinked value.
                m_empty.SetSystemUID("0000");
                // Name reads as empty after trimming, while ToString gives the single space.
                m_empty.Name = " ";//Pour avoir le mot clé null affecté dans le combo
                return m_empty;
            }
        }
        #endregion
	}
}
