/*
 * A country list item whose record code is ObjectType.Country (100), with a shared Empty
 * placeholder standing for the blank choice.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Classe représentant les pays.
	/// </summary>
	public class Country : BaseItem
	{
		#region Constructeur
        internal Country() : base()
        {}
		#endregion
		#region Propriétés
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Country;
            }
        }
		#endregion
        #region Shared
        static Country m_empty = new Country();
        static internal MibeTo.Framework.Core.Country Empty
        {
            get
            {
                // Every read restores the no-link uid "0000" and the one-space name on the same
                // shared object, which all callers receive.
                m_empty.SetSystemUID("0000");
                m_empty.Name = " "; //Pour avoir la valeur nulle dans le combos.
                return m_empty;
            }
        }
        #endregion
	}
}
