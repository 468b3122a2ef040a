using MibeTo.Framework.Interface;
using MibeTo.Framework.Core;
using MibeTo.Framework.Manager;


namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Classe représentant les types de bouteilles.
	/// </summary>
	public class BottleType : BaseItem
	{
		#region Constructeur
        /// <summary>
        /// Constructeur de la classe BottleType.
        /// </summary>
        internal BottleType() : base()
        {}
		#endregion
		#region Propriétés
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.BottleType;
            }
        }
		#endregion
		#region Shared

        /// <summary>
        /// One shared placeholder, reset on every read of Empty. Callers share it.
        /// </summary>
        static BottleType m_empty = new BottleType();
        /// <summary>
        /// Renvoie une instance de la classe BottleType avec les propriétés affectées par défaut.
        /// </summary>
        static internal BottleType Empty
        {
            get
            {
                // UID "0000" keeps the placeholder out of Save.
                m_empty.SetSystemUID("0000");
                // The Name getter trims, so Name reads as empty while ToString returns a single
                // space.
                m_empty.Name = " ";//Pour avoir la valeur nulle dans la listebox
                return m_empty;
            }
        }
        #endregion
    }
}
