using System;
using System.Collections;
using MibeTo.Framework.Interface;
using MibeTo.Framework.Filter;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Description résumée de WineQueryParser.
	/// </summary>
	/// <remarks> Utilisation : 
    /// WineQueryParser wqp = new WineQueryParser(txt);
    /// wqp.Parse();
    /// IFilter[] filters = (IFilter[])wqp.Filters.ToArray(typeof(IFilter));
	/// </remarks>
	internal class WineQueryParser
	{
        #region Variables
        private const char WHITE_SPACE = ' ';
        private const char QUOTED_CHAR = '\"';
		private string m_search = null;
		private ArrayList m_filters;
		#endregion		
		
		#region Mots-clés
		/// <summary>
		/// Liste de mots-clés qui permettent de filtrer le plats.
		/// </summary>
		private static Hashtable foodKeys;
		
		static WineQueryParser()
		{
			// Hashtable.Add throws on a duplicate key, so each spelling may appear once; a throw
			// here fails the type's initialization. Every accented, plural and singular form is
			// listed because string keys match exactly.
			foodKeys = new Hashtable();
			foodKeys.Add("aperitifs", FoodType.Aperitifs);
			foodKeys.Add("apéritifs", FoodType.Aperitifs);
			foodKeys.Add("apéritif", FoodType.Aperitifs);
			foodKeys.Add("aperitif", FoodType.Aperitifs);
			foodKeys.Add("fromage", FoodType.Cheese);
			foodKeys.Add("fromages", FoodType.Cheese);
			foodKeys.Add("desserts", FoodType.Dessert);
			foodKeys.Add("dessert", FoodType.Dessert);
			foodKeys.Add("poissons", FoodType.Fish);
			foodKeys.Add("poisson", FoodType.Fish);
			foodKeys.Add("viande rouge", FoodType.RedMeat);
			foodKeys.Add("viandes rouges", FoodType.RedMeat);
			foodKeys.Add("viande rouges", FoodType.RedMeat);
			foodKeys.Add("viandes rouge", FoodType.RedMeat);
			foodKeys.Add("viande blanche", FoodType.WhiteMeat);
			foodKeys.Add("viandes blanches", FoodType.WhiteMeat);
			foodKeys.Add("viande blanches", FoodType.WhiteMeat);
			foodKeys.Add("viandes blanche", FoodType.WhiteMeat);
			foodKeys.Add("crustacés", FoodType.ShellFish);
			foodKeys.Add("crustacé", FoodType.ShellFish);
			foodKeys.Add("crustace", FoodType.ShellFish);
			foodKeys.Add("crustaces", FoodType.ShellFish);
		}
		#endregion
				
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="search">Chaine complete de la recherche</param>
		public WineQueryParser(string search)
		{
			// On ajoute un espace à la fin pour prendre en compte le 
			// dernier mot. (*1)
			m_search = search.Trim();
            // Without the trailing space the last word never reaches a separator and is never
            // turned into a filter.
            m_search += " ";
			m_filters = new ArrayList();
		}

		/// <summary>
		/// Liste de filtre créé à partir de la chaine de recherche
		/// </summary>
		public ArrayList Filters
		{
			get { return m_filters; }
		}

		/// <summary>
		/// Décomposition de la requête en filtre
		/// </summary>
		public void Parse()
		{
			// dec marks where the current word starts. Spaces between double quotes do not split,
			// so "cotes du rhone" stays one word.
			int dec = 0;
			bool isQuote = false;

			for(int i = 0;i < m_search.Length;i++)
			{
                if (m_search[i] == WHITE_SPACE) // un espace
				{
                    if (!isQuote)
                    {
                        IFilter filter = CreateFilterFromString(m_search.Substring(dec, i - dec));
                        if (filter != null)
                        {
                            m_filters.Add(filter);
                        }
                        // dec is left on the space itself, not past it. The next word therefore
                        // starts with that space, which CreateFilterFromString trims off.
                        dec = i;
                    }
				}
                else if (m_search[i] == QUOTED_CHAR)
                {// on vérifie si on n'est pas à l'intérieur d'une chaine de recherche comprise entre des ""
                    isQuote = !isQuote;
                }
			}
		}

		/// <summary>
		/// Création d'un filtre à partir d'une partie de la chaine de recherche
		/// </summary>
		/// <param name="value">Partie de la chaine de recherche</param>
		/// <returns></returns>
		private IFilter CreateFilterFromString(string value)
		{
            string newValue = value.Trim();
            newValue = newValue.Replace("\"", string.Empty);

            // Consecutive spaces or an empty pair of quotes give an empty word, which produces no
            // filter.
            if (newValue.Length == 0) return null;

            IFilter filter = null;

			// On vérifie s'il y a plusieurs valeurs
			if(newValue.IndexOf("+") > -1)
			{
				filter = new MultipleFilter();
				int dec = 0;
				// On ajoute un + pour prendre en compte le dernier mot
				newValue += "+";
				for(int i = 0;i < newValue.Length;i++)
				{
					if(newValue[i] == '+')
					{
                        IFilter f = GetFilter(newValue.Substring(dec, i - dec));
                        ((MultipleFilter)filter).Add(f);
						dec = i + 1;
					}
				}
			}
			else filter = GetFilter(newValue);
			
			return filter;
		}

        private IFilter GetFilter(string value)
        {
            IFilter filter = null;

            // A lone '*' is the query for all wines (the grid's empty search and its "all wines"
            // shortcut): the empty text, which every wine holds.
            if (value == "*") return new StringFilter(string.Empty);

            // si on a mis des '*' pour remplacer les espaces dans un champs de la recherche
            // on les replace par des espaces
            value = value.Replace("*", " ");

            // '-' is tested after '*' is replaced and applies to one alternative only, so
            // "rouge+-blanc" negates just "blanc".
            bool isReverse = value.StartsWith("-");
            if (isReverse)
            {
                value = value.Substring(1);
            }
            IEnumerator enumerator = Factory.CoreFilterFactory.GetEnumerator();
            // Pre-processors are tried most recently registered first. The first non-null result
            // wins, and a plain StringFilter is the fallback.
            while (filter == null && enumerator.MoveNext())
            {
                Search.IPreProcessFilter processFilter = (Search.IPreProcessFilter)enumerator.Current;
                filter = processFilter.Handle(value);
            }

            if (filter == null)
            {
                filter = new StringFilter(value);
            }
            if (isReverse)
            {
                IFilter reverse = new ReverseFilter(filter);
                return reverse;
            }

            return filter;
        }
	}
}
