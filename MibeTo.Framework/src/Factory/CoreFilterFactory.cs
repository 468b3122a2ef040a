using System;
using System.Collections;
using MibeTo.Framework.Interface;
using MibeTo.Framework.Search;

namespace MibeTo.Framework.Factory
{
    /// <summary>
    /// Cette factory est utilisée pour la recherche, elle contient les filtre a appelé lorsque l'utilisateur 
    /// fait une recherche.
    /// </summary>
	public class CoreFilterFactory
	{
        /// <summary>
        /// A single static list is shared by every query parse in the process.
        /// </summary>
        private static readonly ArrayList filters = new ArrayList();

        /// <summary>
        /// Enregistre un filtre "pre-recherche"
        /// </summary>
        /// <param name="processFilter">Le filtre a enregistrer.</param>
        public static void Register(IPreProcessFilter processFilter)
        {
            if (processFilter == null)
            {
                throw new ArgumentNullException("processFilter");
            }

            // on les enregistre a l'envers pour que les derniers arriver soient appele le premier.
            filters.Insert(0, processFilter);
        }
        
        /// <summary>
        /// UnRegister le filtre passe en parametre, ne fait plus partie des filtres en utilisation.
        /// </summary>
        /// <param name="processFilter">Le filtre a supprimer.</param>
        public static void UnRegister(IPreProcessFilter processFilter)
        {
            if (processFilter == null)
            {
                throw new ArgumentNullException("processFilter");
            }


            // This removes only the first occurrence. A filter registered twice stays active once,
            // and removing an unknown filter does nothing.
            filters.Remove(processFilter);
        }

        /// <summary>
        /// Supprime  tous les filtres 
        /// </summary>
        public static void Clear()
        {
            filters.Clear();
        }

        /// <summary>
		/// Retourne l'enumerateur de la collection
		/// </summary>
		/// <returns>Un enumerateur</returns>
		public static IEnumerator GetEnumerator()
		{
			// The enumerator walks the live list. Register, UnRegister or Clear during a parse
			// makes the next MoveNext throw InvalidOperationException.
			return filters.GetEnumerator();
		}
	}
}
