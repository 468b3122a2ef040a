using MibeTo.Framework.Interface;
using MibeTo.Framework.Core;

namespace MibeTo.Framework.Search
{
	/// <summary>
	/// À implémenter pour faire de la recherche avancée (maximus, in, mots-clés, fonction, score, etc).
    /// Elle s'enregistre grâce à la factory bien sûr.
	/// </summary>
	public interface IPreProcessFilter
	{
        /// <summary>
        /// Méthode appele pour chaque partie du texte entrée par l'utilisateur pour 
        /// effectué une recherche.
        /// </summary>
        /// <param name="text">Un mot de la recherche.</param>
        /// <returns>Un filtre qui sera appele sur chaque vin.</returns>
		IFilter Handle(string text);
	}
}
