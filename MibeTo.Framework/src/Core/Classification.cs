/*
 * A classification list item whose record code is ObjectType.Classification (102), with a shared
 * Empty placeholder standing for the blank choice.
 */
using MibeTo.Framework.Core;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Classe représentant les classements.
	/// </summary>
	public class Classification : BaseItem
	{
		#region Constructeur
        internal Classification() : base()
        {}
		#endregion
		#region Propriétés
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Classification;
            }
        }
		#endregion
        #region Shared
        static Classification m_empty = new Classification();
        static internal MibeTo.Framework.Core.Classification Empty
        {
            get
            {
                // Each read puts the no-link uid "0000" and the one-space name back on the one
                // shared instance, so any change made to it before is undone.
                m_empty.SetSystemUID("0000");
                m_empty.Name = " "; //Pour avoir la valeur nulle dans le combos.
                return m_empty;
            }
        }
        #endregion
	}
}
