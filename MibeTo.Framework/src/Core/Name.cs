/*
 * Appellation record: it reports ObjectType.Name and keeps one shared placeholder instance, handed
 * out through Empty.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Classe représentant les appellations.
	/// </summary>
	public class Name : BaseItem
	{
		#region Constructeur
        internal Name() : base()
        {}
		#endregion
		#region Propriétés
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Name;
            }
        }
		#endregion
        #region Shared
        static Name m_empty = new Name();
        /// <summary>
        /// Each read resets that same instance to uid "0000" and a one-space name, so any change a
        /// caller made to it is undone.
        /// </summary>
        static internal MibeTo.Framework.Core.Name Empty
        {
            get
            {
                m_empty.SetSystemUID("0000");
                m_empty.Name = " "; //Pour avoir la valeur nulle dans le combos.
                return m_empty;
            }
        }
        #endregion
	}
}
