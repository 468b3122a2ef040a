using MibeTo.Framework.Core;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Classe représentant les régions.
	/// </summary>
	public class Area : BaseItem
	{
		#region Constructeur
        /// <summary>
        /// Constructeur de la classe Area.
        /// </summary>
        internal Area() : base()
        {}
		#endregion
		#region Propriétés
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.Area;
            }
        }
		#endregion
        #region Shared

        /// <summary>
        /// One shared instance. Each read of Empty resets its UID and name, so every caller gets
        /// the same object and caller changes are overwritten.
        /// </summary>
        static Area m_empty = new Area();

        /// <summary>
        /// Renvoie une instance de la classe Area avec les propriétés affectées par défaut.
        /// </summary>
        static internal MibeTo.Framework.Core.Area Empty
        {
            get
            {
                // UID "0000" keeps this placeholder out of Save.
                m_empty.SetSystemUID("0000");
                m_empty.Name = " "; //Pour avoir la valeur nulle dans le combos.
                return m_empty;
            }
        }
        #endregion
    }
}
